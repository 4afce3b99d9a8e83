/*
 * Runs a chase in which sammy moves toward the player until the player reaches this trigger.
 * StartSequence starts the music, the explosion and a looping roar coroutine, and locates the
 * player. FixedUpdate then moves sammy while awake is set, and the player's first entry into the
 * trigger stops everything and activates the cave-in object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class caveSceneScript : MonoBehaviour
{
    [SerializeField]
    private GameObject sammy;
    public bool awake;
    [SerializeField]
    private AudioSource chasemusic;
    [SerializeField]
    private AudioSource roar;
    [SerializeField]
    private GameObject explosion;
    [SerializeField]
    private AudioSource swimmingSound;
    [SerializeField]
    private AudioSource roarSource;
    [SerializeField]
    private AudioClip[] roars;
    private Coroutine roaring;

    [SerializeField]
    private GameObject cavein;
    private bool hashap;
    public static caveSceneScript instance;
    private GameObject player;
    private void Awake()
    {
        instance = this;
    }
    public void StartSequence()
    {
        awake = true;
        chasemusic.Play();
        roar.Play();
        explosion.SetActive(true);
        roaring = StartCoroutine(Roaring());
        player = GameObject.Find("Main Character");
    }
    IEnumerator Roaring()
    {
        while (true)
        {
            // Integer Random.Range excludes its upper bound, so the index stays inside roars. Each
            // chosen clip waits its own length before it plays.
            roarSource.clip = roars[(Random.Range(0, roars.Length))];
            yield return new WaitForSeconds(roarSource.clip.length);
            roarSource.Play();
        }
    }
    private void FixedUpdate()
    {
        // Movement halts while timeScale is below 1. The speed is 4 units per second, so a 0.02 s
        // fixed step moves sammy 0.08 units.
        if (awake && Time.timeScale >= 1)
        {
            sammy.transform.localPosition = Vector3.MoveTowards(sammy.transform.position, player.transform.position, Time.deltaTime * 4);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            hashap = true;
            awake = false;
            if (roaring != null)
            {
                StopCoroutine(roaring);
            }
            Destroy(sammy);
            cavein.SetActive(true);
            chasemusic.Stop();
            roar.Stop();
            swimmingSound.Stop();
            roarSource.Stop();
        }
    }
}
