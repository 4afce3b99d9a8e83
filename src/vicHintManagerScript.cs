/*
 * Plays periodic voiced hint lines with subtitles from one persistent object. Update advances
 * quipTimer, and once it reaches timeToQuip, Quip checks the scene and progress and plays a random
 * line. The first instance survives scene loads, and later copies destroy themselves. quipTimer is
 * reloaded from FileBasedPrefs on every scene load but saved only through SetQuipTime, so elapsed
 * time carries across scenes only if a caller saves it first. One chosen index selects both the
 * localized subtitle card and the clip in vicLines, so every array must share the same order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class vicHintManagerScript : MonoBehaviour
{
    /// <summary>
    /// Indexed in parallel with each subtitleCards array. Quip uses indices 0 through 15, so at
    /// least 16 clips are needed.
    /// </summary>
    [SerializeField] AudioClip[] vicLines;

    /// <summary>
    /// One card array per language, each needing at least 16 entries in the same order as vicLines.
    /// Quip picks the array by matching progressManager's language string.
    /// </summary>
    [Header("Subtitles")]
    [SerializeField]public subtitleScript[] subtitleCards_English;
    [SerializeField]public subtitleScript[] subtitleCards_Spanish;
    [SerializeField]public subtitleScript[] subtitleCards_Portuguese;
    [SerializeField]public subtitleScript[] subtitleCards_Russian;
    [SerializeField]public subtitleScript[] subtitleCards_French;
    [SerializeField]public subtitleScript[] subtitleCards_Turkish;
    [SerializeField]public subtitleScript[] subtitleCards_Simplified_Chinese;
    [SerializeField]public subtitleScript[] subtitleCards_Traditional_Chinese;
    [SerializeField]public subtitleScript[] subtitleCards_Korean;
    [SerializeField]public subtitleScript[] subtitleCards_Japanese;
    [SerializeField]public subtitleScript[] subtitleCards_Italian;
    [SerializeField]public subtitleScript[] subtitleCards_German;
    [SerializeField]public subtitleScript[] subtitleCards_Polish;


    /// <summary>
    /// Holds the first instance that woke. Awake destroys any later duplicate, so only one keeps
    /// running across scenes.
    /// </summary>
    public static vicHintManagerScript instance;

    /// <summary>
    /// Seconds since the last quip. It is advanced every frame and reset to zero only once Quip
    /// gets past all its guards.
    /// </summary>
    public float quipTimer;
    /// <summary>
    /// With a value of zero or less, Quip is attempted on every frame.
    /// </summary>
    public float timeToQuip;

    /// <summary>
    /// Quip sets its clip and plays it, so between quips the source keeps whichever clip was chosen
    /// last.
    /// </summary>
    AudioSource vicSoundSource;

    void Start()
    {
        // The AudioSource must be on this same GameObject.
        vicSoundSource = GetComponent<AudioSource>();
    }
    private void Awake()
    {
        // A duplicate is destroyed. The survivor is marked DontDestroyOnLoad so it persists
        // through scene changes.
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
    /// Subscribing here and unsubscribing in OnDisable means a destroyed duplicate does not stay
    /// registered for sceneLoaded.
    /// </summary>
    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    
    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Overwrites the running timer with the saved value, which defaults to 0. Time not saved
        // through SetQuipTime before a scene change is discarded.
        quipTimer = FileBasedPrefs.GetFloat("vicQuipTimer", 0);
    }

    /// <summary>
    /// Stores the current timer so OnSceneLoaded can restore it after the next scene loads.
    /// </summary>
    public void SetQuipTime()
    {
        FileBasedPrefs.SetFloat("vicQuipTimer", quipTimer);
    }
    void Update()
    {
        // Quip is called on every frame while the threshold is exceeded, because its early returns
        // leave the timer untouched.
        quipTimer += Time.deltaTime;

        if (quipTimer >= timeToQuip)
        {
            Quip();
        }
    }

    /// <summary>
    /// Returns without playing in the blocked scenes, while a subtitle is showing, or when progress
    /// does not yet allow hints, and those cases leave quipTimer as it is. Otherwise it resets the
    /// timer and plays one random line from the group that matches the player's progress.
    /// </summary>
    public void Quip()
    {
        // The rec1 value and the iBlakeFirstTime pref decide whether any quip plays. The Flashed
        // pref, rec3 and rec2 choose the group of lines.
        int rec1Status = progressManager.instance.rec1;
        int rec2Status = progressManager.instance.rec2;
        int rec3Status = progressManager.instance.rec3;
        // These FileBasedPrefs reads return 0 for keys that were never set.
        int flashStatus = FileBasedPrefs.GetInt("Flashed", 0);
        int iblakeFirstTime = FileBasedPrefs.GetInt("iBlakeFirstTime", 0);
        int sewerStatus = FileBasedPrefs.GetInt("Sewers", 0);

        // Quips are suppressed in these scenes without resetting the timer, so the check repeats
        // each frame while the threshold stays exceeded.
        if (SceneManager.GetActiveScene().name == "Apartment" || SceneManager.GetActiveScene().name == "OoB_3" || SceneManager.GetActiveScene().name == "Bungalow"
            || SceneManager.GetActiveScene().name == "EndingLaboratory" || SceneManager.GetActiveScene().name == "50s_Diner" || SceneManager.GetActiveScene().name == "OOB_Boss" 
            || SceneManager.GetActiveScene().name == "ParkingGarage" || SceneManager.GetActiveScene().name == "Break_Room"  || SceneManager.GetActiveScene().name == "Sewers")
        {
            return;
        }

        // Avoids cutting into a subtitle already on screen. The unchanged timer makes Quip retry
        // on the next frame.
        if (screenspaceSubtitleSystem.instance.isBeingUsed)
        {
            return;
        }

        // Both rec1 and iBlakeFirstTime must be nonzero before any line can play.
        if (rec1Status == 0 || iblakeFirstTime == 0)
        {
            return;
        }

        // A Sewers pref of 1 turns off quips entirely.
        if (sewerStatus == 1)
        {
            return;
        }

        // Reset only after every guard passes, so the next quip waits a full timeToQuip interval
        // even if a later branch plays nothing.
        quipTimer = 0;

        // Groups are tested from latest progress to earliest: Flashed uses indices 12–15, rec3
        // uses 8–11, rec2 uses 4–7, and otherwise 0–3. Int Random.Range excludes its upper bound,
        // so Range(12, 16) yields 12, 13, 14 or 15.
        if (flashStatus == 1)
        {
            int rngIndex = Random.Range(12, 16);

            // The same index picks the card for the current language and the clip from the shared
            // vicLines. If no case matches the language, no subtitle starts and the source keeps
            // its previous clip.
            switch (progressManager.instance.language)
        {
            case "English":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_English[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Spanish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Spanish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Portuguese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Portuguese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Russian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Russian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "French":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_French[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Turkish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Turkish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Simplified Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Simplified_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Traditional Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Traditional_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Korean":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Korean[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Japanese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Japanese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "German":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_German[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Italian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Italian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Polish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Polish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;
        }

            // Runs after the switch whether or not a language case matched.
            vicSoundSource.Play();
            return;
        }

        else if (rec3Status == 1)
        {
            // Checked only when Flashed is not 1, so rec3 takes priority over rec2 and gives
            // indices 8 to 11.
            int rngIndex = Random.Range(8, 12);

            switch (progressManager.instance.language)
        {
            case "English":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_English[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Spanish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Spanish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Portuguese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Portuguese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Russian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Russian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "French":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_French[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Turkish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Turkish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Simplified Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Simplified_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Traditional Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Traditional_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Korean":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Korean[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Japanese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Japanese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "German":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_German[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Italian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Italian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Polish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Polish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;
        }

            vicSoundSource.Play();
            return;
        }

        else if (rec2Status == 1)
        {
            // Before day 5 this group stays silent. The timer was already reset, so the next try
            // waits a full interval.
            if (progressManager.instance.currentDay < 5)
            {
                return;
            }
            
            // Yields indices 4, 5, 6 or 7.
            int rngIndex = Random.Range(4, 8);

            switch (progressManager.instance.language)
        {
            case "English":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_English[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Spanish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Spanish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Portuguese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Portuguese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Russian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Russian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "French":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_French[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Turkish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Turkish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Simplified Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Simplified_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Traditional Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Traditional_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Korean":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Korean[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Japanese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Japanese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "German":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_German[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Italian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Italian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Polish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Polish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;
        }

            vicSoundSource.Play();
            return;
        }

        else if (rec2Status == 0)
        {
            // Yields indices 0 to 3. A rec2 value other than 0 or 1 matches none of these
            // branches, so nothing plays although the timer was reset.
            int rngIndex = Random.Range(0, 4);

            switch (progressManager.instance.language)
        {
            case "English":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_English[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Spanish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Spanish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Portuguese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Portuguese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Russian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Russian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "French":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_French[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Turkish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Turkish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Simplified Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Simplified_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Traditional Chinese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Traditional_Chinese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Korean":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Korean[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Japanese":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Japanese[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "German":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_German[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Italian":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Italian[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;

            case "Polish":
            screenspaceSubtitleSystem.instance.StartSubtitle(subtitleCards_Polish[rngIndex]);
            vicSoundSource.clip = vicLines[rngIndex];
            break;
        }

            vicSoundSource.Play();
            return;
        }
    }
}
