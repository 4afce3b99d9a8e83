/*
 * Player-level helper, reachable through a static instance, that fades the audio listener in at
 * start and handles pausing and resuming the character. It resets a player that moves far too
 * fast. Start caches the motor, camera, controller, input and footstep components from the
 * hierarchy, and PausePlayer and ResumePlayer toggle those cached components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KinematicCharacterController;
using KinematicCharacterController.Examples;

public class playerFunctionHelper : MonoBehaviour
{
    ExamplePlayer playerControl;
    KinematicCharacterMotor motor;
    ExampleCharacterCamera cam;
    ExampleCharacterController controller;
    playerFootstepScript footsteps;
    grappleGunScript grapple;

    public bool canPause;
    public bool playerIsPaused;
    antagonistAI antag;
    float pauseDelay = 0.25f;
    public bool tutorial;

    [SerializeField]
    public AudioSource hudSFX;
    Vector3 playerStartPos;

    /// <summary>
    /// Set in Awake, so the most recently awakened helper wins if more than one exists.
    /// </summary>
    public static playerFunctionHelper instance;
    [SerializeField]
    GameObject vehicle;

    private void Awake()
    {
        instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        // Starts the fade before the component lookups; the coroutine runs until its first yield
        // and resumes on later frames.
        StartCoroutine(VolFadeIn());
        playerControl = GetComponentInParent<ExamplePlayer>();
        motor = GetComponentInChildren<KinematicCharacterMotor>();
        cam = GetComponentInChildren<ExampleCharacterCamera>();
        controller = GetComponentInChildren<ExampleCharacterController>();
        footsteps = GetComponentInChildren<playerFootstepScript>();
        canPause = true;
        // Stores the position of the motor's parent, not the motor itself; the speed reset later
        // moves the motor to this point.
        playerStartPos = motor.transform.parent.position;
    }
    private void Update()
    {
        // The speed check runs only while the progress manager reports inVehicle as 0.
        if (progressManager.instance.inVehicle == 0)
        {
            // A squared speed over 25000 is about 158 units per second.
            if (motor.Velocity.sqrMagnitude > 25000)
            {


                // The true argument makes the motor skip interpolation, so the character jumps
                // straight to the start point.
                motor.SetPosition(playerStartPos, true);
                // Picks the popup text by language name; a language not listed still resets the
                // position but shows no popup.
                switch(progressManager.instance.language)
                {
                    case "English":
                        GameManagement.UtilityScript.ContextPopup("You broke it", "Let's pretend that never happened, okay?");
                   
                        break;
                    case "Spanish":
                         GameManagement.UtilityScript.ContextPopup("Destrozo", "Vamos a fingir que esto no ha pasado, ¿vale?");
                        break;
                    case "Portuguese":
                        GameManagement.UtilityScript.ContextPopup("Você quebrou", "Vamos fingir que nunca aconteceu, ok?");
                        break;
                    case "Russian":
                        GameManagement.UtilityScript.ContextPopup("Сломали", "Сделаем вид, что ничего не произошло, ладнодоговорились?");
                        break;
                    case "French":
                        GameManagement.UtilityScript.ContextPopup("Tu l'as cassé", "Faisons comme si ça n'était jamais arrivé, d'accord\u00A0?");
                        break;
                    case "Turkish":
                        GameManagement.UtilityScript.ContextPopup("Onu sen kırdın", "Bu hiç olmamış gibi yapalım, tamam mı ? ");
                        break;
                    case "Simplified Chinese":
                        GameManagement.UtilityScript.ContextPopup("你搞砸了", "就假装什么也没发生过，好吗？");
                        break;
                    case "Traditional Chinese":
                        GameManagement.UtilityScript.ContextPopup("你弄壞它了", "假裝這沒發生過，好嗎？");
                        break;
                    case "Korean":
                        GameManagement.UtilityScript.ContextPopup("망가졌습니다", "그냥 없던 일로 하자고요. 알겠죠?");
                        break;                       
                    case "Japanese":
                        GameManagement.UtilityScript.ContextPopup("壊しましたね", "知らないふりしておきましょう、ね？");
                        break;                    
                    case "Italian":
                        GameManagement.UtilityScript.ContextPopup("L'hai rotto", "Facciamo finta che non sia mai successo, va bene?");
                        break;
                    case "German":
                        GameManagement.UtilityScript.ContextPopup("Kaputt (dank dir)", "Tun wir einfach so, als wäre nichts gewesen.");
                        break;
                   case "Polish":
                        GameManagement.UtilityScript.ContextPopup("To nie działa i to twoja wina", "Uznajmy, że nic się nie stało, dobrze?");
                        break;
                }
            }
        }
    }

    public void PausePlayer()
    {
        //STOP physics related functions so player won't drift while game is paused
        playerControl.enabled = false;
        // Stable move speed is zeroed as well as the controller being disabled.
        controller.MaxStableMoveSpeed = 0;
        motor.enabled = false;
        cam.enabled = false;
        controller.enabled = false;
        footsteps.enabled = false;

        playerIsPaused = true;
    }

    public void ResumePlayer()
    {
        playerControl.enabled = true;
        // Resume writes a fixed 10, not the speed in force before the pause.
        controller.MaxStableMoveSpeed = 10;
        cam.enabled = true;
        controller.enabled = true;
        footsteps.enabled = true;
        motor.enabled = true;
        // Components come back at once, but playerIsPaused stays true for another 0.1 s.
        StartCoroutine(ContinueDelay());

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    /// <summary>
    /// Keeps the paused flag set briefly after resuming, so code that checks it sees the game as
    /// paused for a few more frames.
    /// </summary>
    IEnumerator ContinueDelay()
    {
        yield return new WaitForSeconds(0.1f);
        playerIsPaused = false;
    }

    IEnumerator VolFadeIn()
    {
        // Adds the frame's deltaTime on each pass rather than the 0.01 wait. At 60 frames per
        // second that is about 0.017 per pass, about one second to full volume, and the loop ends
        // at once if volume already starts at 1.
        while (AudioListener.volume < 1)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume += Time.deltaTime;
        }
    }

    public void PlayHudSound(AudioClip sound)
    {
        
        // Swapping the clip and calling Play stops any HUD sound still playing on this source, so
        // only one plays at a time.
        hudSFX.clip = sound;
        
        
        hudSFX.Play();
       
    }
}
