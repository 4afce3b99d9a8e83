/*
 * Shows a tutorial popup that pauses the game. On start it plays a pop sound, pauses the player,
 * sets tutorial mode and sets the time scale to zero. Each frame it waits for a dismiss input
 * chosen by two flags: tabInstead listens for the Manual binding or gamepad Action4, eInstead for
 * the Interact binding or Action1, and otherwise it takes a left click, Action1 or Command.
 * Dismissing saves the tutorial as seen, resumes the player, sets the time scale back to one,
 * plays a closing sound, clears tutorial mode and destroys this object. The Tab path also equips
 * the manual.
 */
using UnityEngine;
using InControl;

public class tutorialScript : MonoBehaviour
{
    public int tutorialNumber;

    private float touchTimer;
    private bool canGo;
    InputDevice d;

    public bool tabInstead;
    public bool eInstead;

    void Start()
    {
        AudioSource.PlayClipAtPoint(Instantiate(Resources.Load<AudioClip>("Hud Sounds/Tutorial_pop")), Camera.main.transform.position, 0.35f);
        touchTimer = 0.1f;
        playerFunctionHelper.instance.PausePlayer();
        playerFunctionHelper.instance.tutorial = true;
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // Read every frame so the gamepad checks follow whichever device is currently active.
        d = InputManager.ActiveDevice;

        // Pauses the player again if anything resumed them while the popup is still open.
        if (!playerFunctionHelper.instance.playerIsPaused) 
        {
            playerFunctionHelper.instance.PausePlayer();
        }
        if (tabInstead == true)
        {
            //TAB CASE
            if (inputManager.instance.GetKeyDown(KeybindingActions.Manual) || d.Action4.WasPressed)
            {
                // The key is "Tutorial" plus the number, for example Tutorial3;
                // tutorialTriggerScript reads this key and destroys its trigger so the tutorial is
                // not shown again.
                FileBasedPrefs.SetInt("Tutorial" + tutorialNumber, 1);
 


                playerFunctionHelper.instance.ResumePlayer();
                Time.timeScale = 1;
                AudioSource.PlayClipAtPoint(Instantiate(Resources.Load<AudioClip>("Hud Sounds/Tutorial_pop_out")), Camera.main.transform.position, 0.35f);
                playerFunctionHelper.instance.tutorial = false;
                newPlayerInteraction.instance.EquipManual();
                Destroy(gameObject);
            }
        }
        else
        {
            //E CASE
            if (eInstead == true)
            {
                if (inputManager.instance.GetKeyDown(KeybindingActions.Interact) || d.Action1.WasPressed)
                {
                    FileBasedPrefs.SetInt("Tutorial" + tutorialNumber, 1);



                    playerFunctionHelper.instance.ResumePlayer();
                    Time.timeScale = 1;
                    AudioSource.PlayClipAtPoint(Instantiate(Resources.Load<AudioClip>("Hud Sounds/Tutorial_pop_out")), Camera.main.transform.position, 0.35f);
                    playerFunctionHelper.instance.tutorial = false;
                    Destroy(gameObject);
                }
            }
            //BASE CASE
            else
            {
                // Action1 and Command are tested as plain values here, not through WasPressed as
                // in the other branches.
                if (Input.GetMouseButtonDown(0) || d.Action1 || d.Command)
                {
                    FileBasedPrefs.SetInt("Tutorial"  + tutorialNumber, 1);


                    playerFunctionHelper.instance.ResumePlayer();
                    Time.timeScale = 1;
                    AudioSource.PlayClipAtPoint(Instantiate(Resources.Load<AudioClip>("Hud Sounds/Tutorial_pop_out")), Camera.main.transform.position, 0.35f);
                    playerFunctionHelper.instance.tutorial = false;
                    Destroy(gameObject);
                }
            }
        }
    }
}
