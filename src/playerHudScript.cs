/*
 * Runs the player's heads-up display and the player-state values behind it: health and energy
 * pips, inventory slots, money, objective and location text, glitch overlays, audio recordings and
 * damage sounds. Health, energy, currency and objective text live on progressManager.instance. The
 * methods here change those values and then mirror them onto the icon arrays by setting each
 * icon's alpha and its Animator "Enabled" bool. Start reads progressManager.instance straight
 * away, so that object must already exist. Update drains a separate float stamina meter while the
 * player moves on the ground, and it spawns the game-over canvas once health reaches zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Steamworks;
using UnityEngine.Rendering.PostProcessing;
using TMPro;
using UnityEngine.UI;
using InControl;

public class playerHudScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. Other scripts call HUD methods through it, so it refers to the most
    /// recently woken HUD.
    /// </summary>
    public static playerHudScript instance;

    #region Variables
    [SerializeField]
    public Image[] inventoryIcons;
    [SerializeField]
    public Image[] energyIcons;
    [SerializeField]
    public Image[] healthIcons;
    [SerializeField]
    AudioClip[] hudSFX;
    [SerializeField]
    public GameObject clockIcon;
    /// <summary>
    /// Looked up by name in Start. UpdateMoney, AddMoney and RemoveMoney depend on that lookup
    /// having run first.
    /// </summary>
    TextMeshProUGUI currencyText;
    [SerializeField]
    public Image flashlightIcon;
    [SerializeField]
    public Animator eyeBlink;
    /// <summary>
    /// Index of the next inventory slot to light. AddInventory uses it and then increments it, and
    /// RemoveInventory decrements it, so it stays valid only between 0 and inventoryIcons.Length.
    /// </summary>
    public int inventoryCount;
    GameObject glitch;
    GameObject badGlitch;
    TextMeshProUGUI objectiveText;
    public float healingMultiplier;
    Animator objectiveFlash;
    public float breatheMultiplier;
    public bool isSwimming;
    private bool isTakingDamage;
    public bool dead;

    //INVINCIBILITY
    public bool invincible;
    /// <summary>
    /// Update counts this down by deltaTime while invincible is set, and clears the flag when it
    /// reaches zero. RemoveHealth ignores all damage while the flag is set.
    /// </summary>
    [HideInInspector]
    public float invTimer;

    [SerializeField]
    public GameObject backPackIcon;
    [SerializeField]
    public Image backpackTrueIcon;

    [SerializeField]
    AudioMixer mixer;

    /// <summary>
    /// True from the start of AudioRecording until StopAudioRecording runs or RecordingTimer
    /// finishes. While it is true, a second AudioRecording call stops playback instead of starting
    /// a new clip.
    /// </summary>
    public bool isPlayingRecording;

    #endregion

    #region PlayerStatus

    /// <summary>
    /// Float stamina meter, separate from the 0–7 pip count in progressManager.instance.energy.
    /// Movement drains it, and each time it reaches zero it refills to 100 and removes one energy
    /// pip.
    /// </summary>
    public float energy;

    #endregion

    #region Audio

    [SerializeField]
    Animator healthAnim;
    [SerializeField]
    Animator energyAnim;

    [SerializeField]
    AudioSource lowHealth;
    [SerializeField]
    AudioSource lowEnergy;

    [SerializeField]
    AudioClip[] painSounds;
    [SerializeField]
    AudioClip electrocute;
    [SerializeField]
    AudioClip burn;
    [SerializeField]
    AudioClip[] fallSounds;
    [SerializeField]
    public AudioClip[] yawnSounds;

    [SerializeField]
    AudioSource horrorSource;
    [SerializeField]
    AudioClip[] horrorCues;

    [SerializeField]
    AudioSource gagSource;
    [SerializeField]
    AudioClip[] gagSounds;

    //Money Hud SFX
    [SerializeField]
    AudioSource moneyLost;
    [SerializeField]
    AudioSource moneyGained;

    #endregion

    //INPUT SYSTEM
    private InputDevice id;

    #region MonoBehaviors
    /// <summary>
    /// Awake runs before any Start in the scene, so other scripts can rely on instance being set
    /// inside their own Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // Resets the exposed mixer parameters WaterLowPass and Echo to fixed values whenever a
        // scene starts with this HUD.
        mixer.SetFloat("WaterLowPass", 22000);
        mixer.SetFloat("Echo", 0f);

        invTimer = 0;
        energy = 100;
        healingMultiplier = 1;
        breatheMultiplier = 1;
        // GameObject.Find only returns active objects, so both glitch objects must be active in
        // the scene when Start runs. They are hidden right after the lookup and only shown again
        // by Glitch and BadGlitch.
        glitch = GameObject.Find("Glitch Effect Profile");
        badGlitch = GameObject.Find("Super Glitch Effect");
        currencyText = GameObject.Find("Money Text").GetComponent<TextMeshProUGUI>();
        glitch.SetActive(false);
        badGlitch.SetActive(false);
        // Both coroutines light pips from the saved FileBasedPrefs values, 0.2 s apart. They run
        // alongside the rest of Start, so the pips fill in after the scene has begun.
        StartCoroutine(FillHealth());
        StartCoroutine(FillEnergy());
        objectiveText = GameObject.Find("Objective Text").GetComponent<TextMeshProUGUI>();
        objectiveFlash = GameObject.Find("Objective Panel").GetComponent<Animator>();
        // Restores the saved objective text. This also fires the panel's Flash trigger.
        SetObjective(progressManager.instance.objectivetext);

        UpdateMoney();

        // The backpack icon shows only when hasBackpack equals 1. Its inner icon becomes fully
        // opaque only when the saved contents are non-empty, and otherwise it keeps the alpha set
        // in the scene.
        if (progressManager.instance.hasBackpack == 1)
        {
            backPackIcon.SetActive(true);
            if (progressManager.instance.backpackContents.Count > 0)
            {
                var tempColor = backpackTrueIcon.color;
                tempColor.a = 1f;
                backpackTrueIcon.color = tempColor;
            }
        }
        else
        {
            backPackIcon.SetActive(false);
        }

        // Gives the player one health pip when they arrive at zero. Without it, the first Update
        // would see health <= 0 and open the game-over canvas immediately.
        if (progressManager.instance.health <= 0f)
        {
            AddHealth();
        }
        // AddEnergy and AddHealth act only below 7, so seven calls always fill both bars to the
        // cap. For example, with health 3 the first four calls light pips 3–6 and the last three
        // do nothing.
        if (SceneManager.GetActiveScene().name == "Dream Scene")
        {
            for (int i = 0; i < 7; i++)
            {
                AddEnergy();
            }
            for (int x = 0; x < 7; x++)
            {
                AddHealth();
            }
        }
        // Sets the low-health and low-energy warnings to match the values just loaded.
        EnergyAnimation();
        // FindObjectsOfType only returns active objects, so inactive loc_textElement objects are
        // not refreshed here.
        loc_textElement[] textElements = FindObjectsOfType(typeof(loc_textElement)) as loc_textElement[];
        foreach (loc_textElement t in textElements)
        {
            t.ForceRefresh();
        }
        // Delayed to the end of the frame so the location label is found and set after the scene's
        // objects have finished starting.
        StartCoroutine(GetLocationForHud());
    }

    /// <summary>
    /// Shows or hides the icon through its alpha only; the GameObject stays active.
    /// </summary>
    public void ToggleFlashlightIcon(bool state)
    {
        if (state == true)
        {
            var tempColor = flashlightIcon.color;
            tempColor.a = 1f;
            flashlightIcon.color = tempColor;
        }
        else if (state == false)
        {
            var tempColor = flashlightIcon.color;
            tempColor.a = 0f;
            flashlightIcon.color = tempColor;
        }
    }

    /// <summary>
    /// Toggles playback: if a recording is already playing, the new clip is ignored and the current
    /// one is stopped. The notification's description follows the current language, and an unlisted
    /// language leaves the previous description in place.
    /// </summary>
    public void AudioRecording(AudioClip clip, string title)
    {
        if (isPlayingRecording == false)
        {
            isPlayingRecording = true;
            Michsky.UI.ModernUIPack.NotificationManager not = GameObject.Find("Audio Recording Box").GetComponent<Michsky.UI.ModernUIPack.NotificationManager>();
            not.title = title;

            switch (progressManager.instance.language)
            {
                case "English":
                    not.description = "Press the manual button to stop listening to the recording";
                    break;
                case "Spanish":
                    not.description = "Pulsa el botón del manual para detener la grabación.";
                    break;
                case "Portuguese":
                    not.description = "Aperte o botão manual para parar de ouvir a gravação";
                    break;
                case "Russian":
                    not.description = "Нажмите кнопку на плеере, чтобы остановить прослушивание записи.";
                    break;
                case "French":
                    not.description = "Appuie sur la touche du manuel pour cesser d'écouter l'enregistrement";
                    break;
                case "Turkish":
                    not.description = "Manuel düğmeye kayıdı dinlemeyi durdurmak için bas";
                    break;
                case "Simplified Chinese":
                    not.description = "按下手动按钮可不再聆听录音"; 
                    break;
                case "Traditional Chinese":
                    not.description = "按下手動按鈕，即可停止收聽錄音檔";
                    break;
                case "Korean":
                    not.description = "녹음 파일을 그만 들으려면 교육 자료 버튼을 누르세요";
                    break;
                case "Japanese":
                    not.description = "ボタンを押して音楽を止められます";
                    break;
                case "German":
                    not.description = "Drücke die Handbuch-Taste, um das Abspielen der Aufnahme zu beenden";
                    break;
                case "Italian":
                    not.description = "Premi il pulsante manuale per interrompere l'ascolto della registrazione";
                    break;
                case "Polish":
                    not.description = "Naciśnij przycisk podręcznika, aby przestać słuchać nagrania.";
                    break;
                default:
                    break;
            }

            // The notification timer is set to the clip length so the box and the audio run for
            // the same time.
            not.timer = clip.length;
            not.UpdateUI();
            not.OpenNotification();
            // Cached in a field because StopAudioRecording needs this same source to stop it.
            recordingSource = GameObject.Find("Audio Recording Source").GetComponent<AudioSource>();
            recordingSource.clip = clip;
            recordingSource.Play();
            // The handle is kept so StopAudioRecording can cancel the timer. If it were not
            // cancelled, a stale timer could clear the flag during a later recording.
            recordingTimer = StartCoroutine(RecordingTimer(clip.length));
        }
        else
        {
            StopAudioRecording();
        }
    }

    private AudioSource recordingSource;
    private Coroutine recordingTimer;

    /// <summary>
    /// Does nothing unless a recording is flagged as playing. It depends on recordingSource and
    /// recordingTimer having been set by an earlier AudioRecording call. It also stops any
    /// subtitles and blanks their text.
    /// </summary>
    public void StopAudioRecording()
    {
        if (isPlayingRecording == true)
        {
            Michsky.UI.ModernUIPack.NotificationManager not = GameObject.Find("Audio Recording Box").GetComponent<Michsky.UI.ModernUIPack.NotificationManager>();
            recordingSource.Stop();
            not.timer = 0;
            not.CloseNotification();
            isPlayingRecording = false;
            StopCoroutine(recordingTimer);

            screenspaceSubtitleSystem system = screenspaceSubtitleSystem.instance;
            if (system != null)
            {
                system.StopSubtitles();
                system.subtitleText.text = "";
            }
        }
    }

    /// <summary>
    /// Only clears the flag after the clip length. It neither stops the source nor closes the
    /// notification, and once it has run, StopAudioRecording returns early.
    /// </summary>
    IEnumerator RecordingTimer(float audioTime)
    {
        yield return new WaitForSeconds(audioTime);
        isPlayingRecording = false;
    }

    private void Update()
    {
        id = InputManager.ActiveDevice;

        // Stamina drains only after day 0, and only while the motor is moving and grounded. The
        // drain per frame is squared speed / 3000. At a speed of 3, that is 9 / 3000 = 0.003 per
        // frame, about 0.18 per second at 60 fps, so roughly 555 s per pip. The drain is not
        // scaled by deltaTime, so its real-time rate follows the frame rate.
        if (progressManager.instance.currentDay > 0)
        {
            if (KinematicCharacterController.KinematicCharacterMotor.instance.Velocity.sqrMagnitude > 0f && KinematicCharacterController.KinematicCharacterMotor.instance.GroundingStatus.FoundAnyGround)
            {
                energy -= KinematicCharacterController.KinematicCharacterMotor.instance.Velocity.sqrMagnitude / 3000f;

                if (energy <= 0f)
                {
                    // The meter refills before the pip is removed, so one empty meter costs
                    // exactly one pip.
                    energy = 100;
                    TakeEnergyDamage(1);
                }
            }
        }

        if (invincible == true)
        {
            invTimer -= Time.deltaTime;
            if (invTimer <= 0f)
            {
                invincible = false;
                invTimer = 10f;
            }
        }

        // Manual-stop input is read only when timeScale is at least 1, so it is ignored while time
        // is slowed or stopped.
        if (Time.timeScale >= 1f)
        {
            if (isPlayingRecording == true)
            {
                if (inputManager.instance.GetKeyDown(KeybindingActions.Manual) || id.Action4.WasPressed)
                {
                    StopAudioRecording();
                }
            }
        }

        // The dead flag makes this run once, so one death spawns one game-over canvas and adds one
        // to the saved deathcount. From the tenth death on, every death sets the achievement
        // again. The try/catch only logs when the Steamworks calls throw.
        if (progressManager.instance.health <= 0 && dead == false)
        {
            dead = true;
            GameObject gameOver = Instantiate(Resources.Load<GameObject>("UI/Game Over Canvas"), transform.position, Quaternion.identity);
            int deaths = FileBasedPrefs.GetInt("deathcount", 0);
            deaths += 1;
            FileBasedPrefs.SetInt("deathcount", deaths);

            if (deaths >= 10)
            {
                try
                {
                    SteamUserStats.SetAchievement("ACH_DejaVue");
                    SteamUserStats.StoreStats();
                }
                catch
                {
                    Debug.LogError("Could not find steamworks");
                }
            }
        }
    }
    #endregion

    #region Under/Over Max Check
    /// <summary>
    /// Clamps both pip counts into 0–7 and then refreshes the warning animations and sounds. For
    /// example, energy -2 becomes 0 and health 9 becomes 7. Every method that changes a count calls
    /// it last.
    /// </summary>
    private void OverUnderCheck()
    {
        int theEnergy = progressManager.instance.energy;
        if (theEnergy > 7)
        {
            theEnergy = 7;
        }
        if (theEnergy < 0)
        {
            theEnergy = 0;
        }
        progressManager.instance.energy = theEnergy;

        int theHealth = progressManager.instance.health;
        if (theHealth > 7)
        {
            theHealth = 7;
        }
        if (theHealth <= 0)
        {
            theHealth = 0;
        }
        progressManager.instance.health = theHealth;

        EnergyAnimation();
    }
    #endregion

    #region Functions

    /// <summary>
    /// Finds the motor and the camera by name on every call. It keeps the motor's position and sets
    /// its rotation to the camera's rotation plus a random offset per axis. The int overload of
    /// Random.Range excludes its maximum, so each offset is between -5 and 4 degrees.
    /// </summary>
    public void CameraJerk()
    {
        KinematicCharacterController.KinematicCharacterMotor motor = GameObject.Find("Main Character").GetComponent<KinematicCharacterController.KinematicCharacterMotor>();
        motor.SetPositionAndRotation(motor.transform.position, GameObject.Find("Camera").transform.rotation * Quaternion.Euler(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5)), true);
    }

    /// <summary>
    /// Runs all the jerks back to back within one call, with no delay between them.
    /// </summary>
    public void CameraShake(int times)
    {
        for (int i = 0; i < times; i++)
        {
            CameraJerk();
        }
    }

    /// <summary>
    /// Energy below 3 sets healthAnim's Low bool and loops lowEnergy, and health below 3 sets
    /// energyAnim's Low bool and loops lowHealth. Play is called only when the source is not
    /// already playing, so repeated calls do not restart the loop. Energy below 2 raises
    /// lowHealth's pitch to 1.5. Once dead is set, both loops are stopped.
    /// </summary>
    void EnergyAnimation()
    {
        if (progressManager.instance.energy < 3)
        {
            healthAnim.SetBool("Low", true);
            if (!lowEnergy.isPlaying)
            {
                lowEnergy.Play();
            }
        }
        else
        {
            healthAnim.SetBool("Low", false);
            lowEnergy.Stop();
        }

        if (progressManager.instance.health < 3)
        {
            energyAnim.SetBool("Low", true);
            if (!lowHealth.isPlaying)
            {
                lowHealth.Play();
            }
        }
        else
        {
            energyAnim.SetBool("Low", false);
            lowHealth.Stop();
        }

        if (progressManager.instance.energy < 2)
        {
            lowHealth.pitch = 1.5f;
        }
        else
        {
            lowHealth.pitch = 1f;
        }

        if (dead == true)
        {
            lowHealth.Stop();
            lowEnergy.Stop();
        }
    }

    /// <summary>
    /// Waits for the end of the frame, then sets the label from the scene name and the language. A
    /// scene or language with no case leaves the label as it was placed in the scene, and the empty
    /// and out-of-bounds scene names show ???.
    /// </summary>
    IEnumerator GetLocationForHud()
    {
        yield return new WaitForEndOfFrame();
        TextMeshProUGUI leveltext = GameObject.Find("Location Text").GetComponent<TextMeshProUGUI>();
        string currentScene = SceneManager.GetActiveScene().name;
        string lang = progressManager.instance.language;

        switch (currentScene)
        {
            case "Apartment":
                switch (lang)
                {
                    case "English":
                        leveltext.text = "APARTMENT";
                        break;
                    case "Spanish":
                        leveltext.text = "Apartamento";
                        break;
                    case "Portuguese":
                        leveltext.text = "Apartamento";
                        break;
                    case "Russian":
                        leveltext.text = "Квартира";
                        break;
                    case "French":
                        leveltext.text = "Appartement";
                        break;
                    case "Turkish":
                        leveltext.text = "Daire";
                        break;
                    case "Simplified Chinese":
                        leveltext.text = "公寓";
                        break;
                    case "Traditional Chinese":
                        leveltext.text = "公寓";
                        break;
                    case "Korean":
                        leveltext.text = "아파트";
                        break;
                    case "Japanese":
                        leveltext.text = "アパート";
                        break;
                    case "German":
                        leveltext.text = "Wohnung";
                        break;
                    case "Italian":
                        leveltext.text = "Appartamento";
                        break;
                    case "Polish":
                        leveltext.text = "Mieszkanie";
                        break;
                    default:
                        break;
                }
                break;
            case "City":
                switch (lang)
                {
                    case "English":
                        leveltext.text = "CITY";
                        break;
                    case "Spanish":
                        leveltext.text = "Ciudad";
                        break;
                    case "Portuguese":
                        leveltext.text = "Cidade";
                        break;
                    case "Russian":
                        leveltext.text = "Город";
                        break;
                    case "French":
                        leveltext.text = "Ville";
                        break;
                    case "Turkish":
                        leveltext.text = "Şehir";
                        break;
                    case "Simplified Chinese":
                        leveltext.text = "城市";
                        break;
                    case "Traditional Chinese":
                        leveltext.text = "城市";
                        break;
                    case "Korean":
                        leveltext.text = "도시";
                        break;
                    case "Japanese":
                        leveltext.text = "街";
                        break;
                    case "German":
                        leveltext.text = "Stadt";
                        break;
                    case "Italian":
                        leveltext.text = "Città";
                        break;
                    case "Polish":
                        leveltext.text = "Miasto";
                        break;
                    default:
                        break;
                }
                break;
            case "BurgerFarm":
                switch (lang)
                {
                    case "English":
                        leveltext.text = "BURGER FARM";
                        break;
                    case "Spanish":
                        leveltext.text = "Hamburguesería";
                        break;
                    case "Portuguese":
                        leveltext.text = "Burger Farm";
                        break;
                    case "Russian":
                        leveltext.text = "Бургерная";
                        break;
                    case "French":
                        leveltext.text = "Burger Farm";
                        break;
                    case "Turkish":
                        leveltext.text = "Burger Farm";
                        break;
                    case "Simplified Chinese":
                        leveltext.text = "汉堡庄";
                        break;
                    case "Traditional Chinese":
                        leveltext.text = "漢堡農家";
                        break;
                    case "Korean":
                        leveltext.text = "버거 농장";
                        break;
                    case "Japanese":
                        leveltext.text = "バーガーファーム";
                        break;
                    case "German":
                        leveltext.text = "Burger Farm";
                        break;
                    case "Italian":
                        leveltext.text = "Burger Farm";
                        break;
                    case "Polish":
                        leveltext.text = "Burger Farm";
                        break;
                    default:
                        break;
                }
                break;
            case "MuseumInterior":
                switch (lang)
                {
                    case "English":
                        leveltext.text = "Museum";
                        break;
                    case "Spanish":
                        leveltext.text = "Museo";
                        break;
                    case "Portuguese":
                        leveltext.text = "Museu";
                        break;
                    case "Russian":
                        leveltext.text = "Музей";
                        break;
                    case "French":
                        leveltext.text = "Musée";
                        break;
                    case "Turkish":
                        leveltext.text = "Müze";
                        break;
                    case "Simplified Chinese":
                        leveltext.text = "博物馆";
                        break;
                    case "Traditional Chinese":
                        leveltext.text = "博物館";
                        break;
                    case "Korean":
                        leveltext.text = "박물관";
                        break;
                    case "Japanese":
                        leveltext.text = "博物館";
                        break;
                    case "German":
                        leveltext.text = "Museum";
                        break;
                    case "Italian":
                        leveltext.text = "Museo";
                        break;
                    case "Polish":
                        leveltext.text = "Muzeum";
                        break;
                    default:
                        break;
                }
                break;
            case "":
                leveltext.text = "???";
                break;
            case "OoB_3":
                leveltext.text = "???";
                break;
            case "OOB_Boss":
                leveltext.text = "???";
                break;
        }

        yield return new WaitForSeconds(0.5f);
        if (SceneManager.GetActiveScene().name != "Apartment" && leveltext.text == "Apartment")
        {
            leveltext.text = "???";
        }
    }

    #region Inventory Functs
    /// <summary>
    /// Requires inventoryCount &lt; inventoryIcons.Length; when every slot is full, the index is
    /// out of range and the array access throws.
    /// </summary>
    public void AddInventory()
    {
        var tempColor = inventoryIcons[inventoryCount].color;
        tempColor.a = 1f;
        inventoryIcons[inventoryCount].color = tempColor;
        inventoryIcons[inventoryCount].GetComponent<Animator>().SetBool("Enabled", true);
        inventoryCount += 1;
    }

    /// <summary>
    /// Requires inventoryCount &gt; 0. It dims the last lit slot to 0.25 alpha and then steps the
    /// count back.
    /// </summary>
    public void RemoveInventory()
    {
        var tempColor = inventoryIcons[inventoryCount - 1].color;
        tempColor.a = 0.25f;
        inventoryIcons[inventoryCount - 1].color = tempColor;
        inventoryIcons[inventoryCount - 1].GetComponent<Animator>().SetBool("Enabled", false);
        inventoryCount -= 1;
    }
    #endregion

    /// <summary>
    /// Handles damage one unit at a time. After each decrement, the icon at the new count is
    /// dimmed; for example, energy 5 becomes 4 and icon 4, the fifth pip, fades. When the count
    /// reaches zero or below, every icon is dimmed and the count is held at 0. An amount of zero or
    /// less changes nothing except the final clamp.
    /// </summary>
    public void TakeEnergyDamage(int amount)
    {
        int theEnergy;

        for (int x = 0; x < amount; x++)
        {
            progressManager.instance.energy -= 1;
            theEnergy = progressManager.instance.energy;

            if (theEnergy <= 0)
            {
                for (int i = 0; i < energyIcons.Length; i++)
                {
                    progressManager.instance.energy = 0;

                    energyIcons[i].GetComponent<Animator>().SetBool("Enabled", false);
                    var tempColor = energyIcons[i].color;
                    tempColor.a = 0.25f;
                    energyIcons[i].color = tempColor;
                }
            }
            else
            {
                energyIcons[theEnergy].GetComponent<Animator>().SetBool("Enabled", false);
                var tempColor = energyIcons[theEnergy].color;
                tempColor.a = 0.25f;
                energyIcons[theEnergy].color = tempColor;
            }
        }

        OverUnderCheck();
    }

    /// <summary>
    /// Picks a random cue only when the source is idle, so cues never overlap or cut each other
    /// off.
    /// </summary>
    public void HorrorCue()
    {
        if (!horrorSource.isPlaying)
        {
            horrorSource.clip = horrorCues[Random.Range(0, horrorCues.Length)];
            horrorSource.Play();
        }
    }

    /// <summary>
    /// Unlike HorrorCue, this replaces and restarts the clip even if a gag sound is already
    /// playing.
    /// </summary>
    public void Gag()
    {
        gagSource.clip = gagSounds[Random.Range(0, gagSounds.Length)];
        gagSource.Play();
    }

    /// <summary>
    /// Skipped entirely while invincible, after death, or when godmode is non-zero; in those cases
    /// there is no glitch, damage canvas or sound. The pip logic matches TakeEnergyDamage. Any type
    /// string other than the four listed plays a random pain sound.
    /// </summary>
    public void RemoveHealth(int amount, string type)
    {
        if (!invincible && !dead)
        {
            if (progressManager.instance.godmode == 0)
            {
                int theHealth;
                for (int x = 0; x < amount; x++)
                {
                    progressManager.instance.health -= 1;
                    theHealth = progressManager.instance.health;

                    if (theHealth <= 0)
                    {
                        for (int i = 0; i < healthIcons.Length; i++)
                        {
                            progressManager.instance.health = 0;

                            healthIcons[i].GetComponent<Animator>().SetBool("Enabled", false);
                            var tempColor = healthIcons[i].color;
                            tempColor.a = 0.25f;
                            healthIcons[i].color = tempColor;
                        }
                    }
                    else
                    {
                        healthIcons[theHealth].GetComponent<Animator>().SetBool("Enabled", false);
                        var tempColor = healthIcons[theHealth].color;
                        tempColor.a = 0.25f;
                        healthIcons[theHealth].color = tempColor;
                    }
                }
                GlitchNow();
                Instantiate(Resources.Load<GameObject>("UI/Damage Canvas"));
                OverUnderCheck();

                switch (type)
                {
                    case "normal":
                        playerFunctionHelper.instance.PlayHudSound(painSounds[Random.Range(0, painSounds.Length)]);
                        break;
                    case "shock":
                        playerFunctionHelper.instance.PlayHudSound(electrocute);
                        break;
                    case "burn":
                        playerFunctionHelper.instance.PlayHudSound(burn);
                        break;
                    case "fall":
                        playerFunctionHelper.instance.PlayHudSound(fallSounds[Random.Range(0, fallSounds.Length)]);
                        break;
                    default:
                        playerFunctionHelper.instance.PlayHudSound(painSounds[Random.Range(0, painSounds.Length)]);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The saved objective is written first, so it updates even if the UI references are not yet
    /// found, for example when this is called before Start. Exceptions from the UI lines are
    /// swallowed.
    /// </summary>
    public void SetObjective(string s)
    {
        try
        {
            progressManager.instance.objectivetext = s;
            objectiveText.text = s;
            objectiveFlash.SetTrigger("Flash");
        }
        catch
        {
        }
    }

    #region Gameplay Functs
    //Energy
    public void AddEnergy()
    {
        // Only acts below 7. It lights the icon at the current count and then increments the
        // count; for example, energy 3 lights icon 3 and becomes 4.
        int theEnergy;

        if (progressManager.instance.energy < 7)
        {
            theEnergy = progressManager.instance.energy;
            print("current energy is: " + theEnergy);
            energyIcons[theEnergy].GetComponent<Animator>().SetBool("Enabled", true);
            var tempColor = energyIcons[theEnergy].color;
            tempColor.a = 1f;
            energyIcons[theEnergy].color = tempColor;

            progressManager.instance.energy += 1;
            print("now energy is: " + progressManager.instance.energy);
            OverUnderCheck();
        }
    }
    //Health
    public void AddHealth()
    {
        // Mirrors AddEnergy for health: it lights the icon at the current count and then
        // increments, and does nothing at 7.
        int theHealth;

        if (progressManager.instance.health < 7)
        {
            theHealth = progressManager.instance.health;
            print("current health is: " + theHealth);
            healthIcons[theHealth].GetComponent<Animator>().SetBool("Enabled", true);
            var tempColor = healthIcons[theHealth].color;
            tempColor.a = 1f;
            healthIcons[theHealth].color = tempColor;

            progressManager.instance.health += 1;
            print("now health is: " + progressManager.instance.health);
            OverUnderCheck();
        }
    }
    #endregion

    #region SaveManagement
    /// <summary>
    /// Reads the saved "Health" value from FileBasedPrefs, defaulting to 7, not
    /// progressManager.instance.health. It lights that many pips from index 0, one every 0.2 s; for
    /// example, 5 pips finish after 1 s. A saved value above healthIcons.Length would index past
    /// the array.
    /// </summary>
    IEnumerator FillHealth()
    {
        int theHealth = FileBasedPrefs.GetInt("Health", 7);

        for (int i = 0; i < theHealth; i++)
        {
            yield return new WaitForSeconds(0.2f);
            healthIcons[i].GetComponent<Animator>().SetBool("Enabled", true);
            var tempColor = healthIcons[i].color;
            tempColor.a = 1f;
            healthIcons[i].color = tempColor;
        }
    }

    /// <summary>
    /// Same as FillHealth but for the saved "Energy" value and the energy icons.
    /// </summary>
    IEnumerator FillEnergy()
    {
        int theEnergy = FileBasedPrefs.GetInt("Energy", 7);

        for (int i = 0; i < theEnergy; i++)
        {
            yield return new WaitForSeconds(0.2f);
            energyIcons[i].GetComponent<Animator>().SetBool("Enabled", true);
            var tempColor = energyIcons[i].color;
            tempColor.a = 1f;
            energyIcons[i].color = tempColor;
        }
    }
    #endregion

    #region Glitch Effects

    /// <summary>
    /// Each call starts its own coroutine. If calls overlap, an earlier coroutine can hide the
    /// overlay before a later one's second has passed.
    /// </summary>
    public void GlitchNow()
    {
        StartCoroutine(Glitch());
    }

    public IEnumerator Glitch()
    {
        glitch.SetActive(true);
        yield return new WaitForSeconds(1f);
        glitch.SetActive(false);
    }

    public void BadGlitchNow()
    {
        StartCoroutine(BadGlitch());
    }

    /// <summary>
    /// Same pattern as Glitch, with the stronger overlay shown for 4.5 s.
    /// </summary>
    public IEnumerator BadGlitch()
    {
        badGlitch.SetActive(true);
        yield return new WaitForSeconds(4.5f);
        badGlitch.SetActive(false);
    }
    #endregion

    #region Money Management

    /// <summary>
    /// Adds the amount to both the current balance and the lifetime totalIncome, then refreshes the
    /// label and plays the gain feedback.
    /// </summary>
    public void AddMoney(int amount)
    {
        progressManager.instance.currency += amount;
        UpdateMoney();
        currencyText.GetComponent<Animator>().SetTrigger("Add");
        moneyGained.Play();
        progressManager.instance.totalIncome += amount;
    }

    public void UpdateMoney()
    {
        // Currency is an int, so the cents are always shown as .00; for example, 12 is shown as
        // "$12.00".
        currencyText.text = "$" + progressManager.instance.currency + ".00";
    }

    /// <summary>
    /// The balance never goes below zero; an amount equal to or greater than the balance leaves 0.
    /// totalSpent still grows by the full amount, so removing 8 from a balance of 5 leaves 0 and
    /// adds 8 to totalSpent.
    /// </summary>
    public void RemoveMoney(int amount)
    {
        int money = progressManager.instance.currency;
        if (money > amount)
        {
            money -= amount;
            progressManager.instance.currency = money;
        }
        else
        {
            progressManager.instance.currency = 0;
        }
        UpdateMoney();
        currencyText.GetComponent<Animator>().SetTrigger("Remove");
        moneyLost.Play();
        progressManager.instance.totalSpent += amount;
    }

    #endregion

    #region Player SFX

    /// <summary>
    /// Each of these methods loads its clip from Resources by path on every call and plays it
    /// through playerFunctionHelper.
    /// </summary>
    public void Caffeinate()
    {
        playerFunctionHelper.instance.PlayHudSound(Resources.Load<AudioClip>("Hud Sounds/Coffee Power Up"));
    }

    public void ConsumeFood()
    {
        playerFunctionHelper.instance.PlayHudSound(Resources.Load<AudioClip>("Hud Sounds/Power Up - Food"));
    }

    public void ConsumeBeverage()
    {
        playerFunctionHelper.instance.PlayHudSound(Resources.Load<AudioClip>("Hud Sounds/Alcohol"));
    }

    public void DeCaffeinate()
    {
        playerFunctionHelper.instance.PlayHudSound(Resources.Load<AudioClip>("Hud Sounds/Coffee Power Down"));
    }
    #endregion
    #endregion
}
