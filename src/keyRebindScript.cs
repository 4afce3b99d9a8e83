/*
 * Walks the player through binding a key for each of 14 actions in a Keybindings asset loaded from
 * Resources. RebindFunction clears every binding and shows the rebind screen after a short
 * real-time wait; then each key press that Update sees while the screen is active goes through
 * RebindKey, which refuses Escape and keys already in use and otherwise binds the action at
 * keyIndex and moves on. After the 14th binding it leaves rebindMode and hides the screen. While
 * rebindMode is on, the pause controller's isRebindindKeys flag is kept true every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using InControl;
public class keyRebindScript : MonoBehaviour
{
    public static keyRebindScript instance;
    Keybindings keybinds;
    public bool rebindMode;
    /// <summary>
    /// Index of the action being bound; values 0 to 13 cover the 14 actions, so keybindingChecks
    /// needs at least 14 entries.
    /// </summary>
    public int keyIndex;
    public KeyCode lastKeyPressed;
    [SerializeField] TextMeshProUGUI descripText;
    [SerializeField] TextMeshProUGUI actionBindingText;
    public bool isBinding;
    [SerializeField]
    AudioSource rebindNoise;
    [SerializeField]
    AudioSource errorNoise;
    [SerializeField]
    GameObject rebindScreen;
    [SerializeField]
    Animator oneButtonWarningAnim;


    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        keybinds = Resources.Load<Keybindings>("Keybindings");

        rebindMode = true;
    }

    void Update()
    {

        if (rebindMode)
        {
            pauseControllerScript.instance.isRebindindKeys = true;

            // The active-screen check keeps stray presses from binding while the screen is hidden,
            // even though rebindMode starts true.
            if (Input.anyKeyDown && rebindScreen.activeSelf)
            {
                // Input.GetKey reports every key currently held, not only the new one, so each
                // held key goes through RebindKey in KeyCode order in the same frame.
                foreach (KeyCode kcode in KeyCode.GetValues(typeof(KeyCode)))
                {
                    if (Input.GetKey(kcode))
                    {
                        lastKeyPressed = kcode;
                        RebindKey(kcode);
                    }
                }
            }
        }

        else
        {
            pauseControllerScript.instance.isRebindindKeys = false;
        }

        // Guards the array index, since keyIndex reaches 14 after the last binding.
        if (keyIndex <= 13)
        {
            descripText.text = "Please press the Button you'd like to use for \n";
            actionBindingText.text = keybinds.keybindingChecks[keyIndex].keybindingAction.ToString().ToUpper();
            // Enum names upper-case without spaces, so these four compound action names are spaced
            // by hand, e.g. WALKFORWARD shows as WALK FORWARD.
            if (actionBindingText.text == "WALKFORWARD")
            {
                actionBindingText.text = "WALK FORWARD";
            }

            if (actionBindingText.text == "WALKBACKWARDS")
            {
                actionBindingText.text = "WALK BACKWARDS";
            }

            if (actionBindingText.text == "STRAFELEFT")
            {
                actionBindingText.text = "STRAFE LEFT";
            }

            if (actionBindingText.text == "STRAFERIGHT")
            {
                actionBindingText.text = "STRAFE RIGHT";
            }
        }


    }

    public void SelectKey(string keyTag)
    {

    }
    public void RebindKey(KeyCode lastkey)
    {
        if(lastkey == KeyCode.Escape)
        {
            return;
        }
        // Checks against all bindings, but Delay sets them all to KeyCode.None first, so in a
        // fresh pass only keys bound earlier in that pass count as taken.
        for (int x = 0; x < keybinds.keybindingChecks.Length; x++)
        {
            if (lastkey == keybinds.keybindingChecks[x].keyCode)
            {
                Debug.LogError("Keybinding already set! Try another one");
                oneButtonWarningAnim.SetTrigger("Flash Error");
                // Lets the error sound play even while the AudioListener is paused.
                errorNoise.ignoreListenerPause = true;
                errorNoise.Play();
                return;
            }
        }
        keybinds.keybindingChecks[keyIndex].keyCode = lastkey;
        print(lastKeyPressed + " was bound to " + keybinds.keybindingChecks[keyIndex].keybindingAction.ToString().ToUpper());
        keyIndex += 1;
        // Fires once the 14th action (index 13) has been bound.
        if(keyIndex == 14)
        {
            rebindNoise.Play();
            rebindMode = false;
            rebindScreen.SetActive(false);
        }
        isBinding = false;
        rebindNoise.ignoreListenerPause = true;
        rebindNoise.Play();
    }

    public void RebindFunction()
    {
        if (!rebindScreen.activeSelf)
        {
            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
    {
        // Real-time wait, so it still runs while timeScale is 0 in the pause menu.
        yield return new WaitForSecondsRealtime(0.1f);

        for (int i = 0; i < keybinds.keybindingChecks.Length; i++)
        {
            keybinds.keybindingChecks[i].keyCode = KeyCode.None;
        }
        keyIndex = 0;
        rebindMode = true;
        rebindScreen.SetActive(true);
    }
}
