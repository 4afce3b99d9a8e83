/*
 * Runs the language choice screen: it shows the cursor, fades the menu music up, and stores the
 * chosen language in FileBasedPrefs and progressManager. Language only records the choice; Proceed
 * marks it as made, saves progress, fades all audio out and loads the next scene in the build
 * order after 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class languageSelectorScript : MonoBehaviour
{
    [SerializeField] public AudioClip clip;

    [SerializeField] public AudioSource music;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Raises the volume 0.001 per frame until it reaches 0.191, so the fade speed depends on
        // frame rate.
        if(music.volume < 0.191f)
        {
            music.volume += 0.001f;
        }

    }

    public void SwitchSound()
    {
        AudioSource.PlayClipAtPoint(clip, transform.position);
    }

    public void Proceed()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        FileBasedPrefs.SetInt("ChoseLanguage", 1);
        // Started as its own coroutine, so the fade runs alongside the save and the 3 second wait.
        StartCoroutine(VolFade());
        Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
        progressManager.instance.SaveData();
        // Written again from progressManager, so the saved value is whatever the last Language
        // call set.
        FileBasedPrefs.SetString("language", progressManager.instance.language);

        FileBasedPrefs.ManualySave();

        yield return new WaitForSeconds(3f);
        // Loads the scene whose build index is one after the current scene's.
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }

    IEnumerator VolFade()
    {
        // AudioListener.volume is a global setting, so this fades out every sound, not only the
        // menu music.
        while (AudioListener.volume > 0)
        {
            // At 60 fps a 0.01 second wait lasts about one frame, so each step takes off about
            // 0.017 and the fade from 1 takes about a second.
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume -= Time.deltaTime;

        }
    }
    public void Language(string lang)
    {
        // Matching is exact and case-sensitive; a name not in these 13 cases changes nothing.
        switch(lang)
        {
            case "English":
                FileBasedPrefs.SetString("language", "English");
                progressManager.instance.language = "English";
                break;

            case "Spanish":
                FileBasedPrefs.SetString("language", "Spanish");
                progressManager.instance.language = "Spanish";
                break;

            case "Portuguese":
                FileBasedPrefs.SetString("language", "Portuguese");
                progressManager.instance.language = "Portuguese";
                break;

            case "Russian":
                FileBasedPrefs.SetString("language", "Russian");
                progressManager.instance.language = "Russian";
                break;

            case "French":
                FileBasedPrefs.SetString("language", "French");
                progressManager.instance.language = "French";
                break;

            case "Turkish":
                FileBasedPrefs.SetString("language", "Turkish");
                progressManager.instance.language = "Turkish";
                break;

            case "Simplified Chinese":
                FileBasedPrefs.SetString("language", "Simplified Chinese");
                progressManager.instance.language = "Simplified Chinese";
                break;

            case "Traditional Chinese":
                FileBasedPrefs.SetString("language", "Traditional Chinese");
                progressManager.instance.language = "Traditional Chinese";
                break;

            case "Korean":
                FileBasedPrefs.SetString("language", "Korean");
                progressManager.instance.language = "Korean";
                break;

            case "Japanese":
                FileBasedPrefs.SetString("language", "Japanese");
                progressManager.instance.language = "Japanese";
                break;

            case "Italian":
                FileBasedPrefs.SetString("language", "Italian");
                progressManager.instance.language = "Italian";
                break;

            case "German":
                FileBasedPrefs.SetString("language", "German");
                progressManager.instance.language = "German";
                break;

                case "Polish":
                FileBasedPrefs.SetString("language", "Polish");
                progressManager.instance.language = "Polish";
                break;
        }
    }
}
