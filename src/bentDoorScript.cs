/*
 * Runs a one-time scripted escape sequence when the object named "Main Character" enters the
 * trigger. It plays an escape sound, then swaps through three door models with impact sounds and
 * smoke, and finally launches the lab rigidbody. The static instance lets other code call
 * BeginDoorSequence directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bentDoorScript : MonoBehaviour
{
    AudioSource source;
    [SerializeField] AudioSource escape;
    [SerializeField] AudioClip[] deathSounds;
    [SerializeField] GameObject[] bentDoors;
    [SerializeField] Rigidbody labRb;
    [SerializeField] AudioSource smashSound;
    /// <summary>
    /// Set in Awake, so with several instances the last one to wake wins.
    /// </summary>
    public static bentDoorScript instance;
    [SerializeField] ParticleSystem smoke;
    [SerializeField] ParticleSystem bigSmoke;
    [SerializeField] AudioSource individualMetalImpact;
    /// <summary>
    /// Only guards the trigger; calling BeginDoorSequence directly can start the sequence again.
    /// </summary>
    bool hashap;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        source = GetComponentInChildren<AudioSource>();
    }


    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name=="Main Character"&&hashap==false)
        {
            hashap=true;
            BeginDoorSequence();
        }
    }

    public void BeginDoorSequence()
    {
        StartCoroutine(DoorSequence());
    }

    IEnumerator DoorSequence()
    {
        escape.Play();
        // Door model 1 replaces model 0 after 13.1 seconds, a second impact follows 4.8 seconds
        // later, and model 2 appears 12 seconds after that, 29.9 seconds in all.
        yield return new WaitForSeconds(13.1f);
        bentDoors[0].SetActive(false);
        bentDoors[1].SetActive(true);
        individualMetalImpact.Play();
        smoke.Play();
        yield return new WaitForSeconds(4.8f);
        individualMetalImpact.Play();
        smoke.Play();
        yield return new WaitForSeconds(12);
        bentDoors[1].SetActive(false);
        bentDoors[2].SetActive(true);
        individualMetalImpact.Play();
        bigSmoke.Play();
        // VelocityChange ignores mass, adding a velocity of (1000, 0, 1000) in one step.
        labRb.AddForce(new Vector3(50,0,50)*20, ForceMode.VelocityChange);
        smashSound.Play();
    }
}
