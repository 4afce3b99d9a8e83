/*
 * Runs the main menu: a scripted terminal-login intro plays on start, then the menu buttons
 * appear, and each button handler either opens a panel or wipes or writes saved values and hands
 * off to a delayed scene load. Start resets keybindings and prefs where needed and launches the
 * intro coroutine. Update calls SkipIntro every frame, which uses the saved coroutine handle to
 * cut the intro short on any key press. The end of the intro and the skip path run the same reveal
 * steps, so changes to one must be copied to the other. CONTINUE, NEWGAME and the endless-mode
 * handlers destroy the menu buttons and start DelayedStart, which loads the chosen scene after a
 * loading screen and a five-second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using InControl;
using System;
using UnityEngine.Rendering.PostProcessing;
using Steamworks;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Refreshed from InControl every frame in Update; its IsActive state decides whether the mouse
    /// cursor is shown.
    /// </summary>
    InputDevice id;
    Keybindings keybinds;
    [SerializeField] GameObject[] cameras;
    [SerializeField] GameObject startingCamera;
    [SerializeField] AudioSource tick;

    [SerializeField] AudioClip[] typeSounds;
    [SerializeField] AudioSource typeSource;
    [SerializeField] AudioSource login;
    [SerializeField] AudioSource errorNoise;

    [SerializeField] Image cameraBG;
    [SerializeField] GameObject cameraBG2;
    [SerializeField] TextMeshProUGUI loginText;

    [SerializeField] AudioSource menuSong;

    /// <summary>
    /// Hidden until the intro ends. ClearMenu activates them, and every scene-starting handler
    /// destroys them so nothing can be pressed again during the loading wait.
    /// </summary>
    [SerializeField] GameObject[] mainMenuSelections;

    [SerializeField] GameObject continueButton;
    [SerializeField] public GameObject newgameButton;
    [SerializeField] GameObject newGameConfirmation;  
    [SerializeField] GameObject newGameCancelButton;   
    int currentDay;

    [SerializeField] Button endlessModeButton;
    [SerializeField] TextMeshProUGUI test;
    [SerializeField] GameObject endlessModePanel;
    [SerializeField] GameObject endlessModeFirstSel;
    [SerializeField] GameObject endlessModeImage;

    /// <summary>
    /// Set in Awake with no check, so if more than one of these exists, the last one to wake is the
    /// one kept.
    /// </summary>
    public static MainMenuScript instance; 

    /// <summary>
    /// Handle kept so SkipIntro can stop this exact coroutine.
    /// </summary>
    Coroutine intro;
    /// <summary>
    /// True only while StartIntro is between its first line and its end; SkipIntro does nothing
    /// when this is false.
    /// </summary>
    bool introRunning = false;

    void Awake()
    {
        instance = this; 
    }

    void Start()
    {
        // The default keys are written only once per prefs file. Both this block and NEWGAME set
        // entries 0 to 13 by index, so the keybinding asset must hold at least 14 checks; any
        // entries beyond those are left unbound.
        if (FileBasedPrefs.GetInt("firstrebind", 0) == 0)
        {
            keybinds = Resources.Load<Keybindings>("Keybindings");

            for (int i = 0; i < keybinds.keybindingChecks.Length; i++)
            {
                keybinds.keybindingChecks[i].keyCode = KeyCode.None;
            }

            keybinds.keybindingChecks[0].keyCode = KeyCode.Space;
            keybinds.keybindingChecks[1].keyCode = KeyCode.LeftControl;
            keybinds.keybindingChecks[2].keyCode = KeyCode.LeftShift;
            keybinds.keybindingChecks[3].keyCode = KeyCode.Keypad3;
            keybinds.keybindingChecks[4].keyCode = KeyCode.Keypad6;
            keybinds.keybindingChecks[5].keyCode = KeyCode.W;
            keybinds.keybindingChecks[6].keyCode = KeyCode.S;
            keybinds.keybindingChecks[7].keyCode = KeyCode.A;
            keybinds.keybindingChecks[8].keyCode = KeyCode.D;
            keybinds.keybindingChecks[9].keyCode = KeyCode.Q;
            keybinds.keybindingChecks[10].keyCode = KeyCode.Tab;
            keybinds.keybindingChecks[11].keyCode = KeyCode.B;
            keybinds.keybindingChecks[12].keyCode = KeyCode.E;
            keybinds.keybindingChecks[13].keyCode = KeyCode.F;

            FileBasedPrefs.SetInt("firstrebind", 1);
        }

        // A missing FirstPlay key reads as 0, so on a first launch both PlayerPrefs and the
        // file-based prefs are wiped before the flag is set to 1.
        if (PlayerPrefs.GetInt("FirstPlay") == 0)
        {
            PlayerPrefs.DeleteAll();
            FileBasedPrefs.DeleteAll();
            PlayerPrefs.SetInt("FirstPlay", 1);
        }

        FileBasedPrefs.SetInt("Woke", 0);

        // Undo any pause state left over from a scene that returned to the menu while paused or
        // muted.
        AudioListener.pause = false;
        Time.timeScale = 1;
        AudioListener.volume = 1;
        loginText.text = "";
        // Reads progressManager in Start, so that object must already exist when this runs.
        currentDay = progressManager.instance.currentDay;
        intro = StartCoroutine(StartIntro());
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

        // Cleared on every visit to the menu. Only the two endless-mode handlers set it to 1.
        FileBasedPrefs.SetInt("EndlessMode", 0);
    }

    // Update is called once per frame
    void Update()
    {
        id = InputManager.ActiveDevice;

        // If the mouse deselects everything, selection goes back to New Game so controller
        // navigation keeps working.
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            EventSystem.current.SetSelectedGameObject(newgameButton);
        }


        // Hides and locks the cursor while the InControl device is in use, and frees it again
        // otherwise. This runs every frame, so it overrides the cursor setup done in Start.
        if (id.IsActive)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        // Polled every frame. It returns at once after the intro has finished.
        SkipIntro();
    }


    public void Wishlist()
    {
        SteamFriends.ActivateGameOverlayToWebPage("https://store.steampowered.com/app/STEAM_APP_ID/Happys_Humble_Burger_Farm/");
    }
    public void SurveyLink()
    {
        Application.OpenURL("https://survey.example/feedback");
    }

    /// <summary>
    /// Types out a fake login one character at a time. Username keys wait 0.2 to 0.45 s each,
    /// password stars wait 0.15 to 0.25 s, and status lines wait 0.02 to 0.05 s. Everything after
    /// the status lines is the same reveal that SkipIntro runs.
    /// </summary>
    IEnumerator StartIntro()
    {
        introRunning = true;
        yield return new WaitForSeconds(1);
        loginText.text = "Obscura | Lucidas Terminal 34 \n \n";
        tick.Play();


        yield return new WaitForSeconds(1);
        loginText.text += "Username: ";
        tick.Play();

        yield return new WaitForSeconds(1);
        loginText.text += "E";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "4";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "2";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "_";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "H";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "H";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "B";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "F";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "N";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "E";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "3 \n";
        TypeSound();

        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.45f));
        loginText.text += "Password: ";
        yield return new WaitForSeconds(1);
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        loginText.text += "*";
        TypeSound();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.15f, 0.25f));
        yield return new WaitForSeconds(1);
        TypeSound();
        // Clears the typed login before the status lines are appended.
        loginText.text = "";
        yield return new WaitForSeconds(0.25f);
        login.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "X:/OBSCURA/BurgerFarm/Patients/8X-17/Classified/Reports \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Yield Return New WaitForSubjectConnection() \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Waiting for brain link \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "group_info->ngroups = gidsetsize; \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Allocating simulation pods \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Powering up Asset Containment Mode \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Locating Fabrication Units \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Rendering Lucidas Geometry \n";
        tick.Play();
        yield return new WaitForSeconds(1);
        loginText.text += "\n \n";


        yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f, 0.05f));
        loginText.text += "Loading Simulation \n";
        tick.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.2f));
        loginText.text += ".";
        yield return new WaitForSeconds(2);

        // From here on the menu is revealed. ClearMenu empties the text and shows the buttons, and
        // the camera background image is made fully transparent while the second background is
        // switched off.
        ClearMenu();
        Color cameraAlpha = cameraBG.color;
        cameraAlpha.a = 0.0f;

        cameraBG.color = cameraAlpha;
        cameraBG2.SetActive(false);

        tick.Play();

        // BeatGame is read from PlayerPrefs, not the file-based prefs, so NEWGAME's wipe of the
        // file-based prefs leaves endless mode unlocked.
        if (PlayerPrefs.GetInt("BeatGame", 0) == 1)
        {
            endlessModeImage.SetActive(false);
        }

        // Continue is kept and selected only after the newelysiancityintro flag has been saved as
        // 1. Otherwise it is hidden and New Game gets focus. Selection is cleared first so the
        // target gets a fresh select even if it was already selected.
        if (FileBasedPrefs.GetInt("newelysiancityintro", 0) == 1)
        {
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(continueButton);
        }
        else
        {
            continueButton.SetActive(false);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(newgameButton);
        }

        // Cleared last, so a key press during any earlier wait can still skip.
        introRunning = false;
    }

    /// <summary>
    /// Uses the legacy Input system, so any key, mouse or mapped button press counts. It stops the
    /// coroutine and repeats the intro's final steps in the same order.
    /// </summary>
    public void SkipIntro()
    {
        if (Input.anyKeyDown)
        {
            if (!introRunning)
            {
                return;
            }
            // intro was assigned in Start, which runs before the first Update, so the handle
            // exists here.
            StopCoroutine(intro);
            introRunning = false;
            ClearMenu();
            Color cameraAlpha = cameraBG.color;
            cameraAlpha.a = 0.0f;

            cameraBG.color = cameraAlpha;
            cameraBG2.SetActive(false);
            tick.Play();

            if (PlayerPrefs.GetInt("BeatGame", 0) == 1)
            {
                endlessModeImage.SetActive(false);
            }

            if (FileBasedPrefs.GetInt("newelysiancityintro", 0) == 1)
            {
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(continueButton);
            }
            else
            {
                continueButton.SetActive(false);
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(newgameButton);
            }
        }
    }

    /// <summary>
    /// Shows the menu buttons at once. The localization refresh is pushed to the end of the frame
    /// by Delay2.
    /// </summary>
    public void ClearMenu()
    {
        loginText.text = "";

        for (int i = 0; i < mainMenuSelections.Length; i++)
        {
            mainMenuSelections[i].SetActive(true);
        }

        StartCoroutine(Delay2());
    }

    /// <summary>
    /// Waits for the end of the frame so the buttons activated by ClearMenu are found, because
    /// FindObjectsOfType returns only active objects. It then forces each localized text element to
    /// redraw.
    /// </summary>
    IEnumerator Delay2()
    {
        yield return new WaitForEndOfFrame();

        var elements = FindObjectsOfType(typeof(loc_textElement)) as loc_textElement[];

        loc_textElement element;

        for (int i = 0; i < elements.Length; i++)
        {
            element = elements[i];
            element.ForceRefresh();
        }
    }

    /// <summary>
    /// Picks a random clip from typeSounds, since Random.Range with ints excludes its upper bound,
    /// and a pitch between 0.8 and 1.2 so repeated keystrokes do not sound the same.
    /// </summary>
    void TypeSound()
    {
        typeSource.clip = typeSounds[UnityEngine.Random.Range(0, typeSounds.Length)];
        typeSource.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        typeSource.Play();
    }

    /// <summary>
    /// Resumes from progressManager.lastScene. Only the four named scenes reload themselves; any
    /// other value, including Apartment, leads to the Apartment scene. Example: lastScene
    /// "Break_Room" leads to DelayedStart("Break_Room"), which five seconds later writes lastScene
    /// "OoB_3" and loads Break_Room.
    /// </summary>
    public void CONTINUE()
    {
        if (progressManager.instance.lastScene == "Apartment")
        {
            progressManager.instance.lastScene = "Dream";
        }

        for (int i = 0; i < mainMenuSelections.Length; i++)
        {
            Destroy(mainMenuSelections[i]);
        }

        FileBasedPrefs.SetInt("EndlessMode", 0);

        if (progressManager.instance.lastScene == "50s_Diner")
        {
            StartCoroutine(DelayedStart("50s_Diner"));
        }
        else if (progressManager.instance.lastScene == "OoB_3")
        {
            StartCoroutine(DelayedStart("OoB_3"));
        }
        else if (progressManager.instance.lastScene == "Break_Room")
        {
            StartCoroutine(DelayedStart("Break_Room"));
        }
        else if (progressManager.instance.lastScene == "EndingLaboratory")
        {
            StartCoroutine(DelayedStart("EndingLaboratory"));
        }
        else
        {
            progressManager.instance.lastScene = "Dream";
            StartCoroutine(DelayedStart("Apartment"));
        }
    }

    /// <summary>
    /// Asks for confirmation only if a day has been reached. On day 0 there is nothing to lose, so
    /// a new game starts straight away.
    /// </summary>
    public void NEWGAMECONFIRMATION()
    {
        if (progressManager.instance.currentDay >= 1)
        {
            newGameConfirmation.SetActive(true);
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(newGameCancelButton);
        }
        else
        {
            NEWGAME();
        }
    }
    /// <summary>
    /// Starts over from the Apartment. The settings to keep are read before the file-based prefs
    /// are wiped and written back afterwards, save files are deleted, and the keybindings are reset
    /// to their defaults.
    /// </summary>
    public void NEWGAME()
    {
        int subtitleValue = FileBasedPrefs.GetInt("Subtitles");
        string language = FileBasedPrefs.GetString("language", "English");
        int hSelector = FileBasedPrefs.GetInt("subtitle_tagHSelectorValue");

        // The options cache is taken before DeleteAll and restored right after it, so options
        // outlive the wipe.
        pauseControllerScript.OptionsCache cache = pauseControllerScript.CacheOptions();

        FileBasedPrefs.DeleteAll();

        pauseControllerScript.RestoreCache(cache);

        // Written after the wipe so this flag is present in the fresh prefs.
        FileBasedPrefs.SetInt("checker", 1);

        // Destroy takes effect at the end of the frame, so the old and new Progress Manager exist
        // together until then. The new one is loaded from Resources so that progress in memory
        // matches the wiped prefs, and takes the instance the old one still holds.
        Destroy(GameObject.Find("Progress Manager"));
        progressManager.instance = null;

        FileBasedPrefs.SetInt("EndlessMode", 0);

        GameObject clone = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Progress Manager"));

        // DelayedStart does not load the scene until five seconds have passed, so the prefs
        // written after this call are in place before Apartment loads.
        StartCoroutine(DelayedStart("Apartment"));

        FileBasedPrefs.SetString("language", language);

        // Subtitles are written back only when they were on. In that case the selector value is
        // stored as 1 whatever it was before.
        if (subtitleValue == 1)
        {
            FileBasedPrefs.SetInt("Subtitles", subtitleValue);
            FileBasedPrefs.SetInt("subtitle_tagHSelectorValue", 1);
        }

        for (int i = 0; i < mainMenuSelections.Length; i++)
        {
            Destroy(mainMenuSelections[i]);
        }

        // Errors from deleting the save file are swallowed so the directory delete and the
        // keybinding reset still run.
        try
        {
            ES3.DeleteFile("SaveFile.es3");
        }
        catch
        {

        }

        ES3.DeleteDirectory(Application.persistentDataPath);


        keybinds = Resources.Load<Keybindings>("Keybindings");

        for (int i = 0; i < keybinds.keybindingChecks.Length; i++)
        {
            keybinds.keybindingChecks[i].keyCode = KeyCode.None;
        }

        keybinds.keybindingChecks[0].keyCode = KeyCode.Space;
        keybinds.keybindingChecks[1].keyCode = KeyCode.LeftControl;
        keybinds.keybindingChecks[2].keyCode = KeyCode.LeftShift;
        keybinds.keybindingChecks[3].keyCode = KeyCode.Keypad3;
        keybinds.keybindingChecks[4].keyCode = KeyCode.Keypad6;
        keybinds.keybindingChecks[5].keyCode = KeyCode.W;
        keybinds.keybindingChecks[6].keyCode = KeyCode.S;
        keybinds.keybindingChecks[7].keyCode = KeyCode.A;
        keybinds.keybindingChecks[8].keyCode = KeyCode.D;
        keybinds.keybindingChecks[9].keyCode = KeyCode.Q;
        keybinds.keybindingChecks[10].keyCode = KeyCode.Tab;
        keybinds.keybindingChecks[11].keyCode = KeyCode.B;
        keybinds.keybindingChecks[12].keyCode = KeyCode.E;
        keybinds.keybindingChecks[13].keyCode = KeyCode.F;
    }

    /// <summary>
    /// Saves progress before shutting down the Steam API and quitting.
    /// </summary>
    public void QUITGAME()
    {

        progressManager.instance.SaveData();

        print("Made it this far");
        SteamAPI.Shutdown();

        Application.Quit();
    }
    /// <summary>
    /// Opens the endless-mode panel only after the game has been beaten. Otherwise it plays an
    /// error sound, without restarting it if it is already playing, so repeated presses do not
    /// stack.
    /// </summary>
    public void ENDLESSMODE()
    {
        if (PlayerPrefs.GetInt("BeatGame", 0) == 1)
        {
            endlessModePanel.SetActive(true);

            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(endlessModeFirstSel);
        }
        else
        {
            if (!errorNoise.isPlaying)
            {
                errorNoise.Play();
            }
        }

    }

    /// <summary>
    /// Seeds a fresh endless run: day 8, health and energy of 7, HasWorked cleared, then BurgerFarm
    /// loads. Clearing the selection stops a held button from activating anything else during the
    /// wait.
    /// </summary>
    public void ENDLESSMODEBURGERBARN()
    {
        FileBasedPrefs.SetInt("EndlessMode", 1);
        FileBasedPrefs.SetInt("CurrentDay", 8);
        FileBasedPrefs.SetString("lastScene", "City");
        StartCoroutine(DelayedStart("BurgerFarm"));

        FileBasedPrefs.SetInt("Health", 7);
        FileBasedPrefs.SetInt("Energy", 7);

        for (int i = 0; i < mainMenuSelections.Length; i++)
        {
            Destroy(mainMenuSelections[i]);
        }
        FileBasedPrefs.SetInt("HasWorked", 0);
        EventSystem.current.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Same seed values as the other endless option, but it records Sewers as the last scene and
    /// loads 50s_Diner.
    /// </summary>
    public void ENDLESSMODEHAPPYBURGER()
    {
        FileBasedPrefs.SetInt("EndlessMode", 1);
        FileBasedPrefs.SetInt("CurrentDay", 8);
        FileBasedPrefs.SetString("lastScene", "Sewers");
        StartCoroutine(DelayedStart("50s_Diner"));

        FileBasedPrefs.SetInt("Health", 7);
        FileBasedPrefs.SetInt("Energy", 7);

        for (int i = 0; i < mainMenuSelections.Length; i++)
        {
            Destroy(mainMenuSelections[i]);
        }

        FileBasedPrefs.SetInt("HasWorked", 0);
        EventSystem.current.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Hides the panel and returns focus to Continue.
    /// </summary>
    public void EXITENDLESSMODE()
    {
        endlessModePanel.SetActive(false);

        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(continueButton);
    }

    /// <summary>
    /// Spawns the loading screen prefab and waits five seconds of scaled time; Start sets the time
    /// scale to 1. It then records which scene to return to and loads the level asynchronously.
    /// Surgery and EndingLaboratory leave lastScene as it was, and an unknown name loads nothing.
    /// </summary>
    IEnumerator DelayedStart(string level)
    {
        GameObject clone = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("UI/Loading Screen"));

        yield return new WaitForSeconds(5);

        switch (level)
        {
            case "Apartment":
                // The lastScene written here is where the next CONTINUE resumes. Example:
                // Apartment writes Dream, and CONTINUE sends Dream to its default branch, which
                // opens the Apartment again.
                FileBasedPrefs.SetString("lastScene", "Dream");
                SceneManager.LoadSceneAsync("Apartment");
                break;
            case "Surgery":
                SceneManager.LoadSceneAsync("Surgery");
                break;
            case "EndingLaboratory":
                SceneManager.LoadSceneAsync("EndingLaboratory");
                break;
            case "BurgerFarm":
                FileBasedPrefs.SetString("lastScene", "City");
                SceneManager.LoadSceneAsync("BurgerFarm");
                break;
            case "50s_Diner":
                FileBasedPrefs.SetString("lastScene", "Sewers");
                SceneManager.LoadSceneAsync("50s_Diner");
                break;
            case "Break_Room":
                FileBasedPrefs.SetString("lastScene", "OoB_3");
                SceneManager.LoadSceneAsync("Break_Room");
                break;
            case "OoB_3":
                FileBasedPrefs.SetString("lastScene", "ParkingGarage");
                SceneManager.LoadSceneAsync("OoB_3");
                break;
            default:
                break;
        }

    }
}
