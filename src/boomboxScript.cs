/*
 * Plays a random radio stream while switched on. Whenever the source falls silent, each frame
 * flips a coin between an ad clip and a talk-show bit. Interact toggles the radio, and starting
 * only sets the flag, so the first clip begins on the next Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class boomboxScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField]
    [Header("Music Settings")]
    public List<AudioClip> radioAds;
    [SerializeField]
    public List<AudioClip> talkshowBits;
    public bool isPlaying;
    float currentSongLength;
    AudioClip currentSongClip;
    [SerializeField]
    private AudioSource radioSoundSource;
    bool hasPlayedSpot;
    public bool startOn;

    // Start is called before the first frame update
    void Start()
    {
        if (startOn == true)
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
        // Nothing new starts while time is scaled below 1.
        if (Time.timeScale >= 1)
        {
            if (isPlaying == true && radioSoundSource.isPlaying == false)
            {
                // Random.Range with integers excludes the upper bound, so this yields 1 or 2. A
                // talk-show bit plays at most once between ads; if one already has, the frame does
                // nothing and the coin is flipped again next frame.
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
                    if (hasPlayedSpot == false)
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



    }

    public void Interact()
    {

        if (isPlaying == true)
        {
            RadioStop();
        }
        else
        {
            RadioStart();
        }
    }
}
