/*
 * Caches the player's Kinematic Character Controller parts and switches them off or on together
 * for pausing. At start it fades audio in and records where the player rig began. Every frame it
 * checks for runaway speed and, if it finds it, snaps the player back to that spot with a
 * localized popup. Other code reaches it through the static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using KinematicCharacterController.Examples;
using KinematicCharacterController;

public class moddedPlayerFunctionHelper : MonoBehaviour
{

    private ExamplePlayer playerControl;
    private KinematicCharacterMotor motor;
    private ExampleCharacterCamera cam;
    private ExampleCharacterController controller;
    private playerFootstepScript footsteps;
    private grappleGunScript grapple;

    public bool canPause;
    public bool playerIsPaused;

    private antagonistAI antag;

    public bool tutorial;

    [SerializeField]
    public AudioSource hudSFX;

    private Vector3 playerStartPos;

    [SerializeField]
    private GameObject vehicle;

    public static moddedPlayerFunctionHelper instance;

    private void Awake()
    {
        // Each Awake overwrites this, so if several helpers exist, the last one awakened is the
        // one other code reaches.
        instance = this;

    }
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(VolFadeIn());
        playerControl = GetComponentInParent<ExamplePlayer>();
        motor = GetComponentInChildren<KinematicCharacterMotor>();
        cam = GetComponentInChildren<ExampleCharacterCamera>();
        controller = GetComponentInChildren<ExampleCharacterController>();
        footsteps = GetComponentInChildren<playerFootstepScript>();
        canPause = true;
        // The motor's parent position becomes the reset point that Update teleports back to.
        playerStartPos = motor.transform.parent.position;
    }

    // Update is called once per frame
    void Update()
    {
        // A squared speed over 25000 means moving faster than about 158 units per second (158.1
        // squared is about 25000), and comparing squares skips a square root.
        if (motor.Velocity.sqrMagnitude > 25000f)
        {
            // Passing true skips interpolation, so the motor jumps straight back. The teleport
            // still happens when the language matches no case below, and then no popup is shown.
            motor.SetPosition(playerStartPos, true);
            switch(progressManager.instance.language)
            {
                case "English": GameManagement.UtilityScript.ContextPopup("You broke it", "Let's pretend that never happened, okay?"); break;
                case "Spanish": GameManagement.UtilityScript.ContextPopup("Destrozo", "Vamos a fingir que esto no ha pasado, ¿vale?"); break;
                case "Portuguese": GameManagement.UtilityScript.ContextPopup("Você quebrou", "Vamos fingir que nunca aconteceu, ok?"); break;
                case "Russian": GameManagement.UtilityScript.ContextPopup("Сломали", "Сделаем вид, что ничего не произошло, ладнодоговорились?"); break;
                case "French": GameManagement.UtilityScript.ContextPopup("Tu l'as cassé", "Faisons comme si ça n'était jamais arrivé, d'accord\u00A0?"); break;
                case "Turkish": GameManagement.UtilityScript.ContextPopup("Onu sen kırdın", "Bu hiç olmamış gibi yapalım, tamam mı ? "); break;
                case "Simplified Chinese": GameManagement.UtilityScript.ContextPopup("你搞砸了", "就假装什么也没发生过，好吗？"); break;
                case "Traditional Chinese": GameManagement.UtilityScript.ContextPopup("你弄壞它了", "假裝這沒發生過，好嗎？"); break;
                case "Korean": GameManagement.UtilityScript.ContextPopup("망가졌습니다", "그냥 없던 일로 하자고요. 알겠죠?"); break;
                case "Japanese": GameManagement.UtilityScript.ContextPopup("壊しましたね", "知らないふりしておきましょう、ね？"); break;
                case "Italian": GameManagement.UtilityScript.ContextPopup("L'hai rotto", "Facciamo finta che non sia mai successo, va bene?"); break;
                case "German": GameManagement.UtilityScript.ContextPopup("Kaputt (dank dir)", "Tun wir einfach so, als wäre nichts gewesen."); break;
                case "Polish": GameManagement.UtilityScript.ContextPopup("To nie działa i to twoja wina", "Uznajmy, że nic się nie stało, dobrze?"); break;
            }
        }
    }

    public void PausePlayer()
    {
        playerControl.enabled = false;
        // Speed is zeroed as well as the controller being disabled, and ResumePlayer sets it back
        // to a fixed 10 rather than to any earlier value.
        controller.MaxStableMoveSpeed = 0f;
        motor.enabled = false;
        cam.enabled = false;
        controller.enabled = false;
        footsteps.enabled = false;
        playerIsPaused = true;
    }

    public void ResumePlayer()
    {
        playerControl.enabled = true;
        controller.MaxStableMoveSpeed = 10f;
        cam.enabled = true;
        controller.enabled = true;
        footsteps.enabled = true;
        motor.enabled = true;
        playerIsPaused = false;
        // Resuming hides and locks the cursor, but PausePlayer never unlocks it.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    IEnumerator VolFadeIn()
    {
        // Each pass waits about 0.01 seconds and then adds the frame time, so from volume 0 the
        // ramp takes roughly one second. At 1 or above, nothing changes.
        while (AudioListener.volume < 1)
        {
            yield return new WaitForSeconds(0.01f);
            AudioListener.volume += Time.deltaTime;
        }
    }

    public void PlayHudSound(AudioClip sound)
    {
        // Swapping the clip on this one shared source stops any HUD sound still playing.
        hudSFX.clip = sound;
        hudSFX.Play();
    }
}
