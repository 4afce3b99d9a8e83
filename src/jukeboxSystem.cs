/*
 * Runs a jukebox reached through the static instance: the player browses albums with a cursor,
 * selects one, and plays, stops or steps through its tracks on one AudioSource, with album, song
 * and time text on screen. albumIndex is the browsing cursor, and lastAlbumIndex remembers which
 * index was selected, so the playback methods snap the cursor and album text back to the selected
 * album. SelectAlbum sets isSwitching and fires the Switch animation, and every playback method
 * and SelectAlbum do nothing until ReadyForNewAlbum clears it. While acm is true the same methods
 * are blocked too, and ACM(true) also stops the audio.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class jukeboxSystem : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it's ready for the buttons' Interact calls and other Start methods.
    /// </summary>
    public static jukeboxSystem instance;
    [SerializeField]
    public List<musicAlbum> albumsUnlocked;
    [SerializeField]
    public List<musicAlbum> albumsToUnlock;
    [SerializeField]
    musicAlbum selectedAlbum;
    public float currentSongTime;
    [SerializeField] TextMeshProUGUI albumText;
    [SerializeField] TextMeshProUGUI songText;
    [SerializeField] TextMeshProUGUI trackTime;


    public bool isSwitching;
    public bool isPlaying;


    Animator anim;

    [SerializeField]
    GameObject cd;
    [SerializeField]
    GameObject cdHook;
    [SerializeField]
    AudioSource restaurantAudio;

    public bool acm;

    public int ambush;
    public int Arthfightus;
    public int blakeyBear;
    public int departingFlight;
    public int graceBailey;
    public int happyHeiferOST;
    public int hypnosystemic;
    public int landingGear;
    public int mutualDecline;
    public int rockTheWarehouse;
    public int seacoastRow;
    public int superBarnyardBuds;

    [Header("References")]

    int lastAlbumIndex;
    /// <summary>
    /// Browsing cursor into albumsUnlocked, moved by NextAlbum and PreviousAlbum; each playback
    /// method resets it to lastAlbumIndex.
    /// </summary>
    public int albumIndex;
    public int songIndex;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        LoadMusicData();
    }

    public void ACM(bool mode)
    {
        if (mode)
        {
            acm = true;
            // Clearing isPlaying here also stops Update from skipping tracks while the audio is
            // stopped.
            isPlaying = false;
            restaurantAudio.Stop();
        }

        if (!mode)
        {
            acm = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        currentSongTime = restaurantAudio.time;
        trackTime.text = GetTrackTime();

        if (isPlaying)
        {
            // Runs on a stopped source as well as at the end of a clip, so any stop that leaves
            // isPlaying true moves on to the next track.
            if (currentSongTime >= restaurantAudio.clip.length || !restaurantAudio.isPlaying)
            {
                SkipTrack();
            }
        }
    }

    string GetTrackTime()
    {
        // Example: 125.7 seconds casts to 125, giving 2 minutes and 125 - 120 = 5 seconds, shown
        // as "02:05".
        int minutes = ((int)currentSongTime) / 60;
        int seconds = ((int)currentSongTime) - (60 * minutes);

        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void LoadMusicData()
    {
        // Copies every album into albumsUnlocked, adding to whatever that list already holds.
        foreach (musicAlbum album in albumsToUnlock)
        {
            albumsUnlocked.Add(album);
        }

        albumText.text = "please choose an album";
        songText.text = "";

        // NextAlbum moves the cursor before showing a title, so from albumIndex 0 with three
        // albums the first title shown is album 1, and it replaces the prompt text written just
        // above. It needs at least one album; an empty list makes its index access throw.
        NextAlbum();
    }

    public void LoadAlbum()
    {

    }

    public void PlayMusic()
    {
        if (!acm)
        {
            if (!isSwitching)
            {
                if (!isPlaying)
                {
                    if (selectedAlbum != null)
                    {
                        // Plays whatever clip the source holds, which SelectAlbum set to the
                        // album's first song.
                        restaurantAudio.Play();

                        isPlaying = true;
                        albumText.text = selectedAlbum.albumTitle;

                        albumIndex = lastAlbumIndex;
                    }
                }
            }

        }
    }

    public void StopMusic()
    {
        if (!acm)
        {
            if (!isSwitching)
            {
                if (selectedAlbum != null)
                {
                    restaurantAudio.Stop();

                    isPlaying = false;
                    albumText.text = selectedAlbum.albumTitle;

                    albumIndex = lastAlbumIndex;
                }

            }

        }
    }


    public void SkipTrack()
    {
        if (!acm)
        {
            if (!isSwitching)
            {
                if (selectedAlbum != null)
                {
                    songIndex += 1;

                    // Wraps past the last song: with 5 songs, index 4 becomes 5 and then 0.
                    // songTitles is read with the same index, so it needs at least as many entries
                    // as songs.
                    if (songIndex > (selectedAlbum.songs.Length - 1))
                    {
                        songIndex = 0;
                    }
                    songText.text = selectedAlbum.songTitles[songIndex];

                    restaurantAudio.clip = selectedAlbum.songs[songIndex];
                    restaurantAudio.Play();

                    albumText.text = selectedAlbum.albumTitle;
                    albumIndex = lastAlbumIndex;
                }
            }
        }
    }
    public void RevertTrack()
    {
        if (!acm)
        {
            if (!isSwitching)
            {
                if (selectedAlbum != null)
                {
                    songIndex -= 1;
                    // Wraps below the first song: index 0 becomes -1 and then songs.Length - 1.
                    if (songIndex < 0)
                    {
                        songIndex = (selectedAlbum.songs.Length - 1);
                    }
                    songText.text = selectedAlbum.songTitles[songIndex];

                    restaurantAudio.clip = selectedAlbum.songs[songIndex];
                    restaurantAudio.Play();

                    albumText.text = selectedAlbum.albumTitle;
                    albumIndex = lastAlbumIndex;
                }

            }

        }
    }

    public void SelectAlbum()
    {
        if (!acm)
        {
            if (!isSwitching)
            {
                // Choosing the album already selected does nothing, so it doesn't restart the load
                // animation.
                if (selectedAlbum != albumsUnlocked[albumIndex])
                {
                    songIndex = 0;
                    isPlaying = false;
                    restaurantAudio.Stop();
                    anim.SetTrigger("Switch");
                    isSwitching = true;
                    selectedAlbum = albumsUnlocked[albumIndex];
                    restaurantAudio.clip = selectedAlbum.songs[songIndex];
                    songText.text = "Please wait, loading album";
                    // Records the chosen index so later playback calls can put the browsing cursor
                    // back on it.
                    lastAlbumIndex = albumIndex;
                }

            }

        }
    }

    public void AttachCD()
    {
        cd.transform.parent = cdHook.transform;
    }


    public void DeAttachCD()
    {
        cd.transform.parent = null;
    }

    /// <summary>
    /// Ends the switching state begun in SelectAlbum and starts the new album; isSwitching must be
    /// false before PlayMusic, or that call would do nothing.
    /// </summary>
    public void ReadyForNewAlbum()
    {
        isSwitching = false;
        songText.text = selectedAlbum.songTitles[0];
        PlayMusic();
    }

    public void AppearCD()
    {
        cd.SetActive(true);
    }
    public void DisappearCD()
    {
        cd.SetActive(false);
    }

    /// <summary>
    /// Wraps to 0 after the last album and only changes the cursor and album text; SelectAlbum must
    /// be called to load it.
    /// </summary>
    public void NextAlbum()
    {
        albumIndex += 1;
        if (albumIndex > (albumsUnlocked.Count - 1))
        {
            albumIndex = 0;
        }
        albumText.text = albumsUnlocked[albumIndex].albumTitle;
    }
    public void PreviousAlbum()
    {
        albumIndex -= 1;
        if (albumIndex < 0)
        {
            albumIndex = (albumsUnlocked.Count - 1);
        }
        albumText.text = albumsUnlocked[albumIndex].albumTitle;
    }
}
