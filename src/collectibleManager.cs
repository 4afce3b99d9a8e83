using UnityEngine;

/// <summary>
/// Persistent keeper of the collectibles: the CDs picked up (one save key each, such as "cd3") and
/// the big items bought for the apartment (jukebox, camera, flat screen), kept in the save through
/// FileBasedPrefs.
/// </summary>
public class collectibleManager : MonoBehaviour
{
    public static collectibleManager instance;

    public int jukebox;
    public int camera;
    public int flatScreen;

    void Awake()
    {
        // Only the first instance survives scene loads; a copy in a reloaded scene removes itself.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Marks one collectible as collected straight away, so it does not spawn again and shows up
    /// where collected items are displayed.
    /// </summary>
    public void SetData(string key)
    {
        FileBasedPrefs.SetInt(key, 1);
    }

    public void LoadData()
    {
        jukebox = FileBasedPrefs.GetInt("jukebox", 0);
        camera = FileBasedPrefs.GetInt("camera", 0);
        flatScreen = FileBasedPrefs.GetInt("flatScreen", 0);
    }

    public void SaveData()
    {
        FileBasedPrefs.SetInt("jukebox", jukebox);
        FileBasedPrefs.SetInt("camera", camera);
        FileBasedPrefs.SetInt("flatScreen", flatScreen);
    }
}
