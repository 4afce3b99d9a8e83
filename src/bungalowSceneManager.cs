/*
 * Runs the bungalow scene's timeline. On Start, a saved Sewers pref of 1 skips the intro: it
 * removes the white fade-in and the hotel door blockers and shows only the decades-later set.
 * Otherwise the player is placed at the Start Pos object, the listed ambience sources fade up from
 * silence, and a timed sequence shows the video and triggers the nuke. Weeks swaps in the later
 * set pieces and, after a delay, changes the sky and starts the second vacation phone call; WGO
 * plays a single voice line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class bungalowSceneManager : MonoBehaviour
{
    [SerializeField] AudioSource[] fadeInSources;
    /// <summary>
    /// Filled in Start with each fade source's authored volume, appended so that entry i matches
    /// fadeInSources[i] only when the list starts empty.
    /// </summary>
    [SerializeField] public List<float> fadeInStartVols;
    [SerializeField] KinematicCharacterController.KinematicCharacterMotor motor;
    [SerializeField] GameObject weeksLater;
    [SerializeField] GameObject bungalowClutter;
    public static bungalowSceneManager instance;
    [SerializeField] AudioSource whatsGoingOn;
    [SerializeField] GameObject whiteFadeIn;
    [SerializeField] GameObject video;
    [SerializeField] VideoClip nukeClip;

    [Header("Voice")]
    [SerializeField] AudioSource pictures;

    [SerializeField] GameObject beginning;
    [SerializeField] GameObject yearsLater;
    [SerializeField] GameObject decadesLater;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        if (FileBasedPrefs.GetInt("Sewers", 0) == 1)
        {
            Destroy(whiteFadeIn);
            Destroy(GameObject.Find("HotelDoor"));
            Destroy(GameObject.Find("Door Blocker"));
            beginning.SetActive(false);
            yearsLater.SetActive(false);
            decadesLater.SetActive(true);
        }
        else
        {
            GameObject start = GameObject.Find("Start Pos");
            motor.SetPositionAndRotation(start.transform.position, start.transform.rotation, true);
            for (int i = 0; i < fadeInSources.Length; i++)
            {
                fadeInStartVols.Add(fadeInSources[i].volume);
            }
            StartCoroutine(FadeInSFX());
            StartCoroutine(BungalowScene());
        }
    }

    void Update()
    {
        
    }
    IEnumerator FadeInSFX()
    {
        foreach (AudioSource s in fadeInSources)
        {
            s.volume = 0;
        }
        // Every step of about 0.01 s, each source below its target gains 0.001 volume, so a source
        // authored at 0.5 needs 500 steps, at least 5 s because each wait lasts at least one
        // frame. The loop has no exit and keeps running while the component is alive.
        while(true)
        {
            yield return new WaitForSeconds(0.01f);
            for (int i = 0; i < fadeInSources.Length; i++)
            {
                if(fadeInSources[i].volume < fadeInStartVols[i])
                {
                    fadeInSources[i].volume += (0.001f);
                }
            }
        }
    }

    IEnumerator BungalowScene()
    {
        beginning.SetActive(true);
        yearsLater.SetActive(false);
        decadesLater.SetActive(false);
        
        yield return new WaitForSeconds(14f);
        video.SetActive(true);
        yield return new WaitForSeconds(30f);
        nukeScript.instance.Nuke();
        video.SetActive(false);
        yield return new WaitForSeconds(2f);
        video.SetActive(true);
        video.GetComponent<VideoPlayer>().clip = nukeClip;
    }
    IEnumerator Pictures()
    {
        yield return new WaitForSeconds(10f);
        pictures.Play();
    }

    public void Weeks()
    {
        StartCoroutine(skychange());
        bungalowClutter.SetActive(true);
        weeksLater.SetActive(true);
        yearsLater.SetActive(true);
        decadesLater.SetActive(false);
        beginning.SetActive(false);
    }
    IEnumerator skychange()
    {
        yield return new WaitForSeconds(2.2f);
        nukeScript.instance.ChangeSky();
        yield return new WaitForSeconds(15f);
        vacationPhoneScript.instance.StartSecondCall();
    }
    public void WGO()
    {
        whatsGoingOn.Play();
    }
}
