/*
 * Lets the player drive a vehicle. Interacting calls EnterVehicle, which disables the character
 * motor and player camera, enables the vehicle camera, and starts the RCC engine, the lights and
 * the radio. Each frame, pressing E while inside exits only if speed is under 15 and the door
 * check reports no block; exiting reverses those steps and places the player at getOutPos. Speed
 * is derived from the rigidbody velocity every frame. Above 1000 the vehicle is reset to a respawn
 * point taken five seconds after start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using KinematicCharacterController;
using Aura2API;

public class vehicleScript : MonoBehaviour, ICrosshair, IInteractive
{
    public bool isWorking;
    public bool isUsable;

    public bool engineEnabled;
    public bool playerInVehicle;
    public float speed;
    Rigidbody rb;

    [SerializeField]
    KinematicCharacterMotor player;
    public GameObject playerCamera;
    [SerializeField]
    GameObject vehicleCamera;
    [SerializeField]
    GameObject getOutPos;

    RCC_CarControllerV3 rcc;
    [SerializeField]
    Light[] lights;

    public AudioClip[] doorSounds;
    AudioSource doorSound;

    vehicleDoorCheckScript doorCheck;

    [Header("Aura stuff")]
    [SerializeField]
    AuraCamera playerAura;
    [SerializeField]
    AuraCamera truckAura;

    [SerializeField]
    AudioSource truckRadio;
    [SerializeField]
    AudioClip[] truckRadioSongs;
    [SerializeField]
    AudioClip[] djSpots;

    Vector3 respawnPoint;

    Coroutine radio;

    void Start()
    {
        // Until this fires after 5 seconds, respawnPoint is the starting position.
        respawnPoint = transform.position;
        StartCoroutine(grabrespawnpoint());

        engineEnabled = false;
        isUsable = true;
        rb = GetComponent<Rigidbody>();
        rcc = GetComponent<RCC_CarControllerV3>();

        foreach (Light light in lights)
        {
            light.enabled = false;
        }

        doorSound = GetComponent<AudioSource>();
        doorCheck = GetComponentInChildren<vehicleDoorCheckScript>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && playerInVehicle)
        {
            // This hint shows whenever the door is blocked, whatever the speed.
            if(doorCheck.isBlocked && playerInVehicle)
            {
                GameManagement.UtilityScript.ContextHint("The door is blocked! Try parking elsewhere");
            }
            // speed still holds the previous frame's value here, because it is recomputed further
            // down.
            if (playerInVehicle && speed < 15 && !doorCheck.isBlocked)
            {
                playerInVehicle = false;

                playerCamera.SetActive(true);
                player.enabled = true;
                player.SetPosition(getOutPos.transform.position, true);

                vehicleCamera.SetActive(false);

                rcc.KillEngine();
                rcc.canControl = false;

                // The radio handle is set in EnterVehicle, so entry must have run before an exit.
                StopCoroutine(radio);

                truckRadio.Stop();

                foreach (Light light in lights)
                {
                    light.enabled = false;
                }

                doorSound.clip = doorSounds[1];
                doorSound.Play();
            }

            // Runs on every E press inside the vehicle, whether or not the exit went through.
            playerAura.enabled = false;
            playerAura.enabled = true;
        }

        // Half the squared velocity, rounded. At 10 m/s this gives 100 / 2 = 50. The exit limit of
        // 15 matches about 5.5 m/s.
        speed = Mathf.Round(rb.velocity.sqrMagnitude / 2f);

        // Above 1000, which is over about 44.7 m/s, the position is reset and both velocities are
        // cleared.
        if(speed > 1000)
        {
            transform.position = respawnPoint;
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }
    }

    public void EnterVehicle()
    {
        // With isWorking true, or isUsable false, the player only gets the shift hint.
        if (isUsable && !isWorking)
        {
            // Cleared on entry; the door check's own Update recomputes it every frame anyway.
            doorCheck.isBlocked = false;

            playerInVehicle = true;

            player.enabled = false;
            playerCamera.SetActive(false);

            vehicleCamera.SetActive(true);

            rcc.StartEngine();
            rcc.canControl = true;

            // This song is replaced at once, because startRadio, launched below, immediately
            // switches the clip to a DJ spot.
            truckRadio.clip = truckRadioSongs[UnityEngine.Random.Range(0, truckRadioSongs.Length)];
            truckRadio.Play();

            foreach (Light light in lights)
            {
                light.enabled = true;
            }

            doorSound.clip = doorSounds[0];
            doorSound.Play();

            radio = StartCoroutine(startRadio());
        }
        else
        {
            GameManagement.UtilityScript.ContextHint("Finish your shift first!");
        }
    }

    public void Interact()
    {
        EnterVehicle();
    }

    /// <summary>
    /// Replaces the start position with wherever the vehicle is five seconds after Start.
    /// </summary>
    IEnumerator grabrespawnpoint()
    {
        yield return new WaitForSeconds(5f);

        respawnPoint = transform.position;
    }

    /// <summary>
    /// Plays one random DJ spot, waits for its length plus half a second, then plays one random
    /// song and ends.
    /// </summary>
    IEnumerator startRadio()
    {
        truckRadio.clip = djSpots[UnityEngine.Random.Range(0, djSpots.Length)];
        float length = truckRadio.clip.length;
        truckRadio.Play();
        yield return new WaitForSeconds(length + 0.5f);
        truckRadio.Stop();
        truckRadio.clip = truckRadioSongs[UnityEngine.Random.Range(0, truckRadioSongs.Length)];
        truckRadio.Play();
    }
}
