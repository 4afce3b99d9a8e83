/*
 * Moves a sewer creature forward at a fixed speed, plays its screams at random intervals and plays
 * a random footstep clip when KaijUStep is called. Start finds the "Main Character" object, starts
 * the scream loop and hides the gate object. FixedUpdate advances the creature, and its trigger
 * hurts the player on contact.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sewerHappyScript : MonoBehaviour
{
    GameObject player;

    [SerializeField]
    AudioClip[] kaijuClips;
    [SerializeField]
    AudioSource kaijuSource;
    [SerializeField]
    AudioSource kaijuStepSource;
    [SerializeField]
    AudioClip[] kaijuSteps;
    [SerializeField]
    GameObject gate;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Main Character");
        StartCoroutine(KaijuScreams());
        gate.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // Movement stops whenever timeScale is below 1, so pausing or slowing time halts the
        // creature.
        if(Time.timeScale >= 1)
        {
            // Moves 0.16 units per physics step. At Unity's default 0.02 s fixed step, that is 8
            // units per second.
            transform.localPosition += transform.forward * 0.16f;
        }
    }

    IEnumerator KaijuScreams()
    {
        while (true)
        {
            // The integer Random.Range excludes 15, so the gap between screams is a whole number
            // of seconds from 5 to 14.
            yield return new WaitForSeconds(Random.Range(5, 15));
            kaijuSource.clip = kaijuClips[Random.Range(0, kaijuClips.Length)];
            kaijuSource.Play();
        }
    }

    public void KaijUStep()
    {
        kaijuStepSource.clip = kaijuSteps[Random.Range(0, kaijuSteps.Length)];
        kaijuStepSource.Play();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            // Applies 7 damage each time the player enters the trigger. Staying inside does no
            // further damage until the player leaves and enters again.
            playerHudScript.instance.RemoveHealth(7, "normal");
        }
    }
}
