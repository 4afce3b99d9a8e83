/*
 * Runs once at launch to check the save file and choose the next scene. If the save file is empty,
 * it falls back to the backup copy in the Backup folder. If the backup is missing or also empty,
 * it wipes the prefs instead. Each of these recovery paths reloads the current scene. A
 * ChoseLanguage value of 1 sends the player to the scene two build indices ahead, and anything
 * else goes to the next one. Any exception wipes the prefs and goes to the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class startGame : MonoBehaviour
{
    void Start()
    {
        // Puts time back to normal speed, since timeScale is static and a paused scene could
        // otherwise leave the game frozen.
        Time.timeScale = 1f;

        try
        {
            // A length of zero counts as corrupt; FileInfo.Length throws when the file does not
            // exist, which sends that case to the catch below.
            if (new FileInfo(Application.persistentDataPath + "/saveData.txt").Length <= 0)
            {
                Debug.LogError("Save file is corrupt");
                Debug.LogError("Checking for backup save...");

                if (File.Exists(Application.persistentDataPath + "/Backup/savebackup.txt"))
                {
                    Debug.LogError("Found backup save, checking validity...");

                    if (new FileInfo(Application.persistentDataPath + "/Backup/savebackup.txt").Length <= 0)
                    {
                        Debug.LogError("Backup save is also corrupt... Starting new game");
                        FileBasedPrefs.DeleteAll();
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

                    }
                    else
                    {
                        Debug.LogError("Backup is valid, overwriting files...");
                        FileBasedPrefs.OverwriteLocalSaveFile(System.IO.File.ReadAllText(Application.persistentDataPath + "/Backup/savebackup.txt"));
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    }
                }
                else
                {
                    Debug.LogError("No backup save found... starting new game");
                    FileBasedPrefs.DeleteAll();
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                }
            }

            // Only a stored value of exactly 1 skips a scene; a missing key reads as 0 and goes to
            // the next one.
            if (FileBasedPrefs.GetInt("ChoseLanguage", 0) == 1)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
            }
            else
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        catch
        {
            Debug.LogError("Save data issues.. Starting game anyways");
            FileBasedPrefs.DeleteAll();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
