/*
 * Drives one level's objective chain: power, then pipes, then containing Charlie, plus a magma
 * flood and a final exit door. FinishObjective, which is public and also used by Start, records
 * progress. Update polls the powerOn and pipesFinished flags each frame and opens doors, lights
 * and the grill the first time each condition holds. Start restores saved progress from
 * FileBasedPrefs, refreshes the status screens and, one second later, assigns the localized
 * objective text that matches the flags. The static instance is set in Awake, so callers can reach
 * it from Start onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class oob3Manager : MonoBehaviour
{
    public bool playtest;

    [SerializeField]
    private GameObject endCamera;

    /// <summary>
    /// Assigned in Awake with no check for an existing value, so the manager that wakes last
    /// becomes the instance.
    /// </summary>
    public static oob3Manager instance;
    public bool powerOn;
    public bool pipesFinished;
    public bool magmaRise;
    /// <summary>
    /// Found by name in Start and used by MagmaUpdate as the point the player is moved to.
    /// </summary>
    GameObject magmaSpawn;
    [SerializeField]
    private GameObject magma;
    public bool charlieContained;

    [SerializeField]
    private GameObject[] offlights;
    [SerializeField]
    private GameObject[] onlights;
    [SerializeField]
    private GameObject interactionBlocker;

    /// <summary>
    /// Save key read in Start; a value of 1 opens the last door immediately, with the condition
    /// check skipped.
    /// </summary>
    public string lastDoorPlayerPref;

    [SerializeField]
    private Animator assetDoorAnim;
    [SerializeField]
    private Animator pipeDoorAnim;

    /// <summary>
    /// These two flags make the door opening in Update run once each, even though the conditions
    /// stay true on every later frame.
    /// </summary>
    private bool blastDoorOpen;
    private bool pipeDoorOpen;

    [SerializeField]
    private AudioSource blastDoorSound;
    [SerializeField]
    private AudioSource pipeDoorSound;

    [SerializeField]
    private grilltopScript grill;
    [SerializeField]
    private GameObject grillLight;

    [SerializeField]
    private GameObject offGrillLight;

    [SerializeField]
    private Animator storageRoomDoor;
    [SerializeField]
    private Animator surgeryRoomDoor;

    [SerializeField]
    private AudioSource announcer;
    [SerializeField]
    private AudioClip[] announcerClips;
    public enum Clips
    {
        power,
        pipes,
        not_contained,
        contained
    }

    [SerializeField]
    private AudioSource warning;

    [SerializeField]
    private GameObject charlie;

    [SerializeField]
    [Header("QUIPS")]
    private GameObject powerQuip;
    [Header("QUIPS")]
    [SerializeField]
    private GameObject containmentQuip;
    public Clips clips;

    [SerializeField]
    private levelStatusScreenScript[] statusScreens;

    void Update()
    {

        // The blast door needs both objectives, while the pipe door below needs power alone.
        if (powerOn && pipesFinished)
        {
            if (!blastDoorOpen)
            {
                blastDoorOpen = true;
                assetDoorAnim.SetTrigger("Open");
                storageRoomDoor.SetTrigger("Open");
                surgeryRoomDoor.SetTrigger("Open");
                // The isPlaying check keeps a sound that is already playing from being restarted.
                if (!blastDoorSound.isPlaying)
                {
                    blastDoorSound.Play();
                }
            }
        }
        if (powerOn)
        {

            // Runs every frame while power is on; SetActive(true) on an already active object has
            // no further effect.
            charlie.SetActive(true);
            if (!pipeDoorOpen)
            {
                pipeDoorOpen = true;
                pipeDoorAnim.SetTrigger("Open");
                // The storage and surgery doors are triggered here too, so they open on power
                // alone; the blast-door branch triggers them again once the pipes are finished.
                storageRoomDoor.SetTrigger("Open");
                surgeryRoomDoor.SetTrigger("Open");
                if (!pipeDoorSound.isPlaying)
                {
                    pipeDoorSound.Play();
                }
                grillLight.SetActive(true);
                // Turning on the grill is tied to the pipe door opening, so it happens once, on
                // the first frame that power is on.
                grill.grillOn = true;
            }
        }
    }
    public void SayClip(Clips clip)
    {

    }
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Only pipe progress is read here; within Start, powerOn becomes true only through the
        // MagmaFlood branch below.
        if (FileBasedPrefs.GetInt("pipepuzzle", 0) == 1)
        {
            pipesFinished = true;
        }
        if (FileBasedPrefs.GetInt("MagmaFlood", 0) == 1)
        {
            // After a saved flood, the player is moved to the Magma Trigger object's position;
            // both objects are looked up by name, so renaming either one makes this line throw.
            GameObject.Find("Main Character").GetComponent<KinematicCharacterController.KinematicCharacterMotor>().SetPosition(GameObject.Find("Magma Trigger").transform.position, true);

        }
        if (FileBasedPrefs.GetInt(lastDoorPlayerPref, 0) == 1)
        {
            // Passing true skips the power, pipes and Charlie checks, restoring a door that the
            // save marks as opened.
            OpenLastDoor(true);
        }
        // This must be assigned before MagmaUpdate starts a few lines below, because that
        // coroutine reads magmaSpawn's position.
        magmaSpawn = GameObject.Find("Magma Spawn");
        if (FileBasedPrefs.GetInt("MagmaFlood", 0) == 1)
        {
            // Replaying a saved flood raises the magma again, restarts its eight-second timer and
            // marks both pipes and power finished; FloodMagma writes the MagmaFlood key again,
            // which leaves it at 1.
            FloodMagma();
            FinishObjective(2);
            FinishObjective(1);
        }
        // MagmaUpdate checks magmaRise only once, at the moment it starts here, so it acts only if
        // magmaRise is already true at this point.
        StartCoroutine(MagmaUpdate());

        if (playtest)
        {
            // GameObject.Find only returns active objects, so PlayerCanvas must be active when
            // this runs in playtest mode.
            GameObject.Find("PlayerCanvas").SetActive(false);
        }

        foreach (levelStatusScreenScript script in statusScreens)
        {
            script.CheckProgress();
        }
        ObjectiveCheck();
    }
    void ObjectiveCheck()
    {
        StartCoroutine(ObjectiveCheckDelay());
    }
    IEnumerator ObjectiveCheckDelay()
    {
        // Because of the one-second wait, the flags read below include any change made during that
        // second, such as a FinishObjective call.
        yield return new WaitForSeconds(1f);
        // The first two branches exclude each other, but the pipesFinished check further down is
        // separate: with the pipes done and the power off, the power text and then the Charlie
        // text are both assigned, in that order.
        if (!powerOn)
        {
            var curLang = progressManager.instance.language;
            switch (curLang)
            {
                //English
                case "English":

                    GameManagement.UtilityScript.AssignObjective("TURN ON POWER");
                    break;
                //Spanish
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Conecta la corriente eléctrica");
                    break;
                //Portuguese
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Ligue a energia");
                    break;
                //Russian
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Включите электричество");
                    break;
                //French
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Allumer le courant");
                    break;
                //Turkish
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Gücü aç");
                    break;
                //Simplified Chinese
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("打开电源");
                    break;
                //Traditional Chinese
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("開啟電源");
                    break;
                //Korean
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("전력 켜기");
                    break;
                //Japanese
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("主電源を入れろ");
                    break;
                //Italian
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Accendi la corrente");
                    break;
                //German
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Schalte den Strom ein");
                    break;
                //Polish
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Włącz zasilanie");
                    break;
            }
            // Yielding one frame here does not skip the rest; the coroutine resumes and still
            // reaches the pipesFinished test below.
            yield return null;
        }
        else if (!pipesFinished)
        {
            var curLang = progressManager.instance.language;
            switch (curLang)
            {
                //English
                case "English":

                    GameManagement.UtilityScript.AssignObjective("FIX PIPE ASSEMBLY");
                    break;
                //Spanish
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Arregla las tuberías");
                    break;
                //Portuguese
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Conserte o cano de montagem");
                    break;
                //Russian
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Почините трубы");
                    break;
                //French
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Réparer les canalisations");
                    break;
                //Turkish
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Boru montajını düzelt");
                    break;
                //Simplified Chinese
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("修理管道组件");
                    break;
                //Traditional Chinese
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("修理管道組件");
                    break;
                //Korean
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("파이프 수리하기");
                    break;
                //Japanese
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("パイプの組立を修理しろ");
                    break;
                //Italian
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Aggiusta il tubo di preparazione");
                    break;
                //German
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Repariere die Rohre");
                    break;
                //Polish
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Napraw instalację rurową");
                    break;
            }
        }
        if(pipesFinished)
        {
            switch (progressManager.instance.language)
            {
                //English
                case "English":

                    GameManagement.UtilityScript.AssignObjective("CONTAIN CHARLIE");
                    break;
                //Spanish
                case "Spanish":
                    GameManagement.UtilityScript.AssignObjective("Retén a Charlie");
                    break;
                //Portuguese
                case "Portuguese":
                    GameManagement.UtilityScript.AssignObjective("Contenha Charlie");
                    break;
                //Russian
                case "Russian":
                    GameManagement.UtilityScript.AssignObjective("Изолируйте Чарли");
                    break;
                //French
                case "French":
                    GameManagement.UtilityScript.AssignObjective("Contenir Charlie");
                    break;
                //Turkish
                case "Turkish":
                    GameManagement.UtilityScript.AssignObjective("Charlie'yi içer");
                    break;
                //Simplified Chinese
                case "Simplified Chinese":
                    GameManagement.UtilityScript.AssignObjective("控制Charlie");
                    break;
                //Traditional Chinese
                case "Traditional Chinese":
                    GameManagement.UtilityScript.AssignObjective("關住查理(Charlie)");
                    break;
                //Korean
                case "Korean":
                    GameManagement.UtilityScript.AssignObjective("찰리 격리하기");
                    break;
                //Japanese
                case "Japanese":
                    GameManagement.UtilityScript.AssignObjective("チャーリーを捕獲せよ");
                    break;
                //Italian
                case "Italian":
                    GameManagement.UtilityScript.AssignObjective("Rinchiudi Charlie");
                    break;
                //German
                case "German":
                    GameManagement.UtilityScript.AssignObjective("Sperre Charlie ein");
                    break;
                //Polish
                case "Polish":
                    GameManagement.UtilityScript.AssignObjective("Odizoluj Charliego");
                    break;
            }
        }
    }
    /// <summary>
    /// Records an objective: 1 is power and 2 is pipes. Each is saved under its own key and set in
    /// memory for Update to act on next frame, and the status screens are refreshed. Any other
    /// number does nothing.
    /// </summary>
    public void FinishObjective(int obj)
    {
        switch (obj)
        {
            case 1:
                FileBasedPrefs.SetInt("OOB3Power", 1);
                powerOn = true;
                foreach (levelStatusScreenScript script in statusScreens)
                {
                    script.CheckProgress();
                }
                break;
            case 2:
                FileBasedPrefs.SetInt("OOB3Pipes", 1);
                pipesFinished = true;
                foreach (levelStatusScreenScript script in statusScreens)
                {
                    script.CheckProgress();
                }
                break;
        }
    }

    /// <summary>
    /// Saves the flood at once and starts the rise animation; MagmaTimer turns magmaRise true eight
    /// seconds later.
    /// </summary>
    public void FloodMagma()
    {
        FileBasedPrefs.SetInt("MagmaFlood", 1);
        StartCoroutine(MagmaTimer());
        magma.GetComponent<Animator>().SetTrigger("Rise");
    }
    /// <summary>
    /// If magmaRise is set, waits until the end of the frame and then moves the player to Magma
    /// Spawn through the character motor; otherwise it ends at once.
    /// </summary>
    IEnumerator MagmaUpdate()
    {
        if (magmaRise)
        {
            yield return new WaitForEndOfFrame();
            GameObject.Find("Main Character").GetComponent<KinematicCharacterController.KinematicCharacterMotor>().SetPosition(magmaSpawn.transform.position, true);
        }
    }
    private IEnumerator MagmaTimer()
    {
        yield return new WaitForSeconds(8f);
        magmaRise = true;
    }

    /// <summary>
    /// With ovrd false, the door opens only when power, pipes and Charlie's death all hold, and
    /// otherwise nothing happens; with ovrd true, it opens unconditionally. Opening swaps the off
    /// lights for the on lights, hides the interaction blocker and refreshes the status screens.
    /// </summary>
    public void OpenLastDoor(bool ovrd)
    {
        if (!ovrd)
        {
            // Short-circuit evaluation means evilCharlieAI.instance is read only after power and
            // pipes are both done, and it must exist at that point.
            if (powerOn && pipesFinished && evilCharlieAI.instance.dead)
            {
                foreach (GameObject g in offlights)
                {
                    g.SetActive(false);
                }
                foreach (GameObject g in onlights)
                {
                    g.SetActive(true);
                }
                interactionBlocker.SetActive(false);
                foreach (levelStatusScreenScript script in statusScreens)
                {
                    script.CheckProgress();
                }
            }
        }
        else
        {
            foreach (GameObject g in offlights)
            {
                g.SetActive(false);
            }
            foreach (GameObject g in onlights)
            {
                g.SetActive(true);
            }
            interactionBlocker.SetActive(false);
            foreach (levelStatusScreenScript script in statusScreens)
            {
                script.CheckProgress();
            }
        }
    }
}
