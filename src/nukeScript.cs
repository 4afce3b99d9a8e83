/*
 * Runs a timed nuke sequence. Nuke fires the Nuke animation trigger, then the coroutine plays five
 * particle systems, removes the door blocker, starts every alarm and requests a Steam achievement,
 * logging if the Steam call throws. ChangeSky fires the SkyChange trigger, and ExplodeShake jerks
 * the player camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class nukeScript : MonoBehaviour
{
    [SerializeField]
    ParticleSystem[] nukeParts;

    public static nukeScript instance;

    [SerializeField]
    Material newSkybox;

    [SerializeField]
    Material prenukeSkybox;

    [SerializeField]
    AudioSource[] alarms;

    [SerializeField]
    GameObject doorBlocker;
    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        instance = this;
    }

    public void Nuke()
    {
        StartCoroutine(StartNuke()); //Nuke starting...
    }

    public void ChangeSky()
    {
        GetComponent<Animator>().SetTrigger("SkyChange");
    }

    void Start()
    {
    }

    IEnumerator StartNuke()
    {
        GetComponent<Animator>().SetTrigger("Nuke");
        // Cumulative timing after Nuke is: part 0 at 5 s, parts 3 and 1 with the blocker removed
        // at 6.5 s, parts 2 and 4 at 9 s, and alarms at 17 s; nukeParts needs at least five
        // entries.
        yield return new WaitForSeconds(5);
        nukeParts[0].Play();
        yield return new WaitForSeconds(1.5f);
        nukeParts[3].Play();
        doorBlocker.SetActive(false);
        nukeParts[1].Play();
        yield return new WaitForSeconds(2.5f);
        nukeParts[2].Play();
        nukeParts[4].Play();
        yield return new WaitForSeconds(8);
        foreach (AudioSource i in alarms)
        {
            i.Play();
        }
        try
        {
            SteamUserStats.SetAchievement("ACH_Nuke");
            SteamUserStats.StoreStats();
        }
        catch
        {
            Debug.Log("Could not find Steam API, skipping...");
        }

    }

    public void ExplodeShake()
    {
        playerHudScript.instance.CameraJerk();
    }
}
