/*
 * Plays a random run of radio clips on a carried radio that the player can switch on and off.
 * OnEquip and OnThrow set usable, Usage checks it and toggles between RadioStart and RadioStop,
 * and Update polls the Use input and gives the AudioSource a new clip whenever it has gone quiet.
 * RadioStart only raises isPlaying, so sound begins on the next Update that finds the source idle.
 */
using System.Collections.Generic;
using UnityEngine;
using InControl;
public class jogDudeScript : MonoBehaviour, ICrosshair, IUsable
{
    private InputDevice id;

    [Header("Music Settings")]
    [SerializeField]
    public List<AudioClip> radioAds;
    [SerializeField] public List<AudioClip> talkshowBits;
    [SerializeField] AudioClip startStopSound;
    public bool isPlaying;


    float currentSongLength;
    AudioClip currentSongClip;
    [SerializeField]
    AudioSource radioSoundSource;

    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    /// <summary>
    /// Set when a talkshow bit starts and cleared when an ad starts, so two talkshow bits never
    /// play back to back.
    /// </summary>
    bool hasPlayedSpot;
    public bool startOn;

    void Start()
    {
        if(startOn)
        {
            RadioStart();
        }
    }

    public void RadioStart()
    {
         isPlaying = true;
    }
    public void RadioStop()
    {
        radioSoundSource.Stop();
        isPlaying = false;
    }

    // Update is called once per frame
    void Update()
    {

        // No new clip is queued while timeScale is below 1, so a paused or slowed game stays
        // quiet.
        if (Time.timeScale >= 1 && isPlaying)
        {
            if (!radioSoundSource.isPlaying)
            {
                // Integer Random.Range leaves out the upper bound, so this yields 1 or 2: a
                // roughly even pick between an ad and a talkshow bit.
                if (Random.Range(1, 3) == 1)
                {
                    currentSongClip = radioAds[Random.Range(0, radioAds.Count)];
                    currentSongLength = currentSongClip.length;

                    radioSoundSource.clip = currentSongClip;
                    radioSoundSource.Play();

                    hasPlayedSpot = false;
                }

                else
                {
                   // If the last clip was a talkshow bit, nothing starts this frame and the pick
                   // is rolled again next frame until it lands on an ad.
                   if(!hasPlayedSpot)
                    {
                        hasPlayedSpot = true;
                        currentSongClip = talkshowBits[Random.Range(0, talkshowBits.Count)];
                        currentSongLength = currentSongClip.length;

                        radioSoundSource.clip = currentSongClip;
                        radioSoundSource.Play();
                    }

                }

            }
        }

        id = InputManager.ActiveDevice;
        if (inputManager.instance.GetKeyDown(KeybindingActions.Use) || id.Action3.WasReleased)
        {
            Usage();
        }
    }

    public void Usage()
    {
        if (usable)
        {
            AudioSource.PlayClipAtPoint(startStopSound, transform.position, 0.5f);
            // The toggle goes by whether the source is sounding right now, not by isPlaying.
            if (!radioSoundSource.isPlaying)
            {
               RadioStart();
            }
            else
            {
                RadioStop();
            }

        }

    }

    public void OnEquip()
    {
        usable = true;
    }
    public void OnThrow()
    {
        usable = false;
    }
}
