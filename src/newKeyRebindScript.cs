/*
 * Rebinds keys stored in the Keybindings asset loaded from Resources. ToggleRebindMode maps an
 * action name to its slot and shows a popup, then enables rebind mode after 0.1 real seconds.
 * While rebind mode is on, Update scans every KeyCode held when input arrives and passes each to
 * RebindKey. RebindKey clears any slot already holding that key, stores the key in the chosen
 * slot, plays a sound and ends rebind mode. DefaultKeys restores the fourteen default bindings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using InControl;
using GameManagement;
using UnityEngine.EventSystems;

public class newKeyRebindScript : MonoBehaviour
{
    InputDevice id;
    [SerializeField]
    public GameObject rebindScreen;
    [SerializeField]
    AudioSource rebindSound;
    [SerializeField]
    AudioSource errorSound;
    public static newKeyRebindScript instance;
    Keybindings keybinds;
    KeyCode lastKeyPressed;
    public bool rebindMode;
    public int keyIndex;
    [SerializeField]
    GameObject rebindBlockerPopup;
    [SerializeField]
    TextMeshProUGUI popupText;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        keybinds = Resources.Load<Keybindings>("Keybindings");
        // These sources keep playing while AudioListener.pause is on.
        rebindSound.ignoreListenerPause = true;
        errorSound.ignoreListenerPause = true;
    }

    IEnumerator RebindModeDelay()
    {
        // Counts real time, so the delay elapses even when the time scale is zero, and input still
        // held from the press that opened the popup is not read as the new key.
        yield return new WaitForSecondsRealtime(0.1f);
        rebindMode = true;
        pauseControllerScript.instance.isRebindindKeys = true;
    }

    public void ToggleRebindMode(string action)
    {
        if(!rebindMode)
        {
            StartCoroutine(RebindModeDelay());
            rebindBlockerPopup.SetActive(true);
            // Slot numbers must match the order of keybindingChecks and of DefaultKeys, from 0 for
            // Jump to 13 for Flashlight; an unmatched name leaves keyIndex at its previous value.
            switch (action)
            {
                case "Jump":
                    keyIndex = 0;
                    popupText.text = "Jump";
                    break;

                case "Crouch":
                    keyIndex = 1;
                    popupText.text = "Crouch";
                    break;

                case "Sprint":
                    keyIndex = 2;
                    popupText.text = "Sprint";
                    break;

                case "Interact":
                    keyIndex = 3;
                    popupText.text = "Interact";
                    break;

                case "Throw":
                    keyIndex = 4;
                    popupText.text = "Throw";
                    break;

                case "Walk Forward":
                    keyIndex = 5;
                    popupText.text = "Walk Forward";
                    break;

                case "Walk Backwards":
                    keyIndex = 6;
                    popupText.text = "Walk Backwards";
                    break;

                case "Strafe Left":
                    keyIndex = 7;
                    popupText.text = "Strafe Left";
                    break;

                case "Strafe Right":
                    keyIndex = 8;
                    popupText.text = "Strafe Right";
                    break;

                case "Rotate":
                    keyIndex = 9;
                    popupText.text = "Rotate";
                    break;

                case "Manual":
                    keyIndex = 10;
                    popupText.text = "Manual";
                    break;

                case "Backpack":
                    keyIndex = 11;
                    popupText.text = "Backpack";
                    break;

                case "Use":
                    keyIndex = 12;
                    popupText.text = "Use";
                    break;

                case "Flashlight":
                    keyIndex = 13;
                    popupText.text = "Flashlight";
                    break;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        id = InputManager.ActiveDevice;
        // Only KeyCodes that Input.GetKey reports as held are bound, so a controller release
        // merely triggers the scan.
        if (Input.anyKeyDown || id.AnyButtonWasReleased)
        {
            if (rebindMode)
            {
                // Every held key is passed in enum order and the loop does not stop after the
                // first bind, so with two keys held the later one in the enum ends up in the slot.
                foreach (KeyCode kcode in System.Enum.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKey(kcode))
                    {
                        lastKeyPressed = kcode;
                        RebindKey(kcode);
                    }
                }
            }
        }
    }

    public void CloseKeyRebindScreen()
    {
        rebindScreen.SetActive(false);
    }

    public void DefaultKeys()
    {
        for(int i = 0; i < keybinds.keybindingChecks.Length; i++)
        {
            // Every slot is cleared first, so any slot past index 13 ends up as None.
            keybinds.keybindingChecks[i].keyCode = KeyCode.None;
        }

        keybinds.keybindingChecks[0].keyCode = KeyCode.Space;
        keybinds.keybindingChecks[1].keyCode = KeyCode.LeftControl;
        keybinds.keybindingChecks[2].keyCode = KeyCode.LeftShift;
        keybinds.keybindingChecks[3].keyCode = KeyCode.Mouse0;
        keybinds.keybindingChecks[4].keyCode = KeyCode.Mouse1;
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

    public void RebindKey(KeyCode lastkey)
    {
        // Escape changes nothing: rebind mode stays on and the popup stays open.
        if (lastkey == KeyCode.Escape)
        {
            return;
        }
        else
        {
            for (int i = 0; i < keybinds.keybindingChecks.Length; i++)
            {
                // A duplicate is cleared wherever it is, including the target slot, which is
                // overwritten below; for example, binding W to Jump leaves Walk Forward in slot 5
                // unbound.
                if (lastkey == keybinds.keybindingChecks[i].keyCode)
                {
                    Debug.LogError("Keybinding already set! Try another one");
                    keybinds.keybindingChecks[i].keyCode = KeyCode.None;
                }
            }
        }

        keybinds.keybindingChecks[keyIndex].keyCode = lastkey;
        print(lastKeyPressed + " was bound to " + keybinds.keybindingChecks[keyIndex].keybindingAction.ToString().ToUpper());
        rebindMode = false;
        //Need to set ignorelistener true here AND in start
        rebindSound.ignoreListenerPause = true;
        rebindSound.Play();
        rebindBlockerPopup.SetActive(false);
        // Clears the pause controller flag that RebindModeDelay set.
        pauseControllerScript.instance.isRebindindKeys = false;
    }
}
