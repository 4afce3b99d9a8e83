/*
 * CD player. An album object that collides with the empty player is taken in, animated past two
 * insert points, hidden, and its tracks are played on every AudioSource tagged Speaker. Interact
 * ejects the album along another path and drops it back into physics. Start also spawns the CD
 * objects that FileBasedPrefs marks as owned. Update advances track timing, the insert animation
 * and the eject animation each frame. The buttons do nothing while an animation runs, and the song
 * lists are filled on insertion and cleared on ejection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class stereoSystemScript : MonoBehaviour, IInteractive
{
    //Cd Player's Functionality

    [Header("Stereo Functionality")]
    public bool hasAlbum; //Keeps track of whether or not there is an album inside
    public bool isPlaying; //Keeps track of if the album has been started
    [SerializeField] AudioClip[] stereoSounds;
    public int currentSong; //Keeps track of the current song
    public float songLength; //Length of the songs
    public float currentSongTime; //Time it has been playing

    //Songs and the album they are on...

    [SerializeField][Header("Album Info")]
    public List<string> songTitles;
    [SerializeField]
    public List<AudioClip> songs;
    GameObject physicalAlbum;

    /// <summary>
    /// Start adds the AudioSource of every object tagged Speaker to whatever the Inspector already
    /// holds.
    /// </summary>
    [SerializeField] public List<AudioSource> speakers;
    AudioSource source;
    public musicAlbum currentAlbum;

    //Animation Cues

    [SerializeField]
    GameObject[] insertPoints;
    [SerializeField] GameObject cdSpawn;

    bool isInserting; //Keeps track of when its playing the inserting animation
    bool secondLerp; //Checks for second lerp in insert animation
    /// <summary>
    /// These are countdown timers in seconds, not lerp factors. Each animation phase lasts one
    /// second, and Start and the end of each animation reset them to 1.
    /// </summary>
    float lerp1; //1st animation lerp
    float lerp2; //2nd animation lerp

    bool isEjecting;
    bool ejectLerpCheck;
    float elerp1;
    float elerp2;


    //BOILERPLATE 

    void Start()
    {
        foreach (GameObject speaker in GameObject.FindGameObjectsWithTag("Speaker"))
        {
            speakers.Add(speaker.GetComponent<AudioSource>());
        }

        source = GetComponent<AudioSource>();
        lerp1 = 1f;
        lerp2 = 1f;
        elerp2 = 1f;
        elerp1 = 1f;

        //Spawn CDs
        StartCoroutine(GrabCds());
    }

    /// <summary>
    /// Checks keys cd0 to cd9 and waits half a second before each spawn test, so owned CDs appear
    /// staggered over about five seconds. Only a stored value above 0 spawns the prefab with the
    /// same index.
    /// </summary>
    IEnumerator GrabCds()
    {
        for (int i = 0; i < 10; i++)
        {
            int c = FileBasedPrefs.GetInt("cd" + i, 0);
            yield return new WaitForSeconds(0.5f);
            if (c > 0)
            {
                Object.Instantiate(Resources.Load<GameObject>("Collectibles/CD Object/cd" + i), cdSpawn.transform.position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Spawns one CD prefab by index at the same point, without reading or writing ownership.
    /// </summary>
    public void SpawnCD(int cd)
    {
        Object.Instantiate(Resources.Load<GameObject>("Collectibles/CD Object/cd" + cd), cdSpawn.transform.position, Quaternion.identity);
    }

    void Update()
    {

        //PLAYBACK UPDATE
        if (isPlaying)
        {
            currentSongTime += Time.deltaTime;

            // The end of a track is detected from the elapsed counter, not from the AudioSource.
            // The index then wraps: with 3 songs, index 2 goes to 0. Every speaker is restarted on
            // the new clip.
            if (currentSongTime >= songLength)
            {
                if(currentSong >= songs.Count - 1)
                {
                    currentSong = 0;
                }
                else
                {
                    currentSong += 1;
                }
                
                songLength = songs[currentSong].length;
                currentSongTime = 0;

                foreach (AudioSource speaker in speakers)
                {                
                    speaker.clip = songs[currentSong];
                    speaker.Stop();
                    speaker.Play();
                }
            }
        }

        //INSERTION ANIMATION
        if (isInserting)
        {
            // Phase one: for one second the disc eases toward insertPoints[0]. Lerp with
            // deltaTime*5 covers a fraction of the remaining gap each frame, so the disc
            // approaches without a fixed arrival.
            lerp1 -= Time.deltaTime;
            if (!secondLerp)
            {
                physicalAlbum.transform.position = Vector3.Lerp(physicalAlbum.transform.position, insertPoints[0].transform.position, Time.deltaTime * 5f);
                physicalAlbum.transform.rotation = Quaternion.Slerp(physicalAlbum.transform.rotation, insertPoints[0].transform.rotation, Time.deltaTime * 5f);
            }

            if (lerp1 <= 0)
            {
                // Phase two runs for another second toward insertPoints[1], and secondLerp stops
                // phase one from still pulling the disc. When it finishes, the disc is hidden, the
                // timers reset to 1, and ResumeButton runs after isInserting is already false.
                secondLerp = true;
                lerp2 -= Time.deltaTime;
                physicalAlbum.transform.position = Vector3.Lerp(physicalAlbum.transform.position, insertPoints[1].transform.position, Time.deltaTime * 5f);
                physicalAlbum.transform.rotation = Quaternion.Slerp(physicalAlbum.transform.rotation, insertPoints[1].transform.rotation, Time.deltaTime * 5f);

                if (lerp2 <= 0)
                {
                    physicalAlbum.SetActive(false);
                    secondLerp = false;
                    isInserting = false;
                    lerp1 = 1;
                    lerp2 = 1;
                    source.clip = stereoSounds[1];
                    source.Play();
                    ResumeButton();
                }
            }
        }

        //EJECTING ANIMATION
        if (isEjecting)
        {
            elerp1 -= Time.deltaTime;
            if (!ejectLerpCheck)
            {
                physicalAlbum.transform.position = Vector3.Lerp(physicalAlbum.transform.position, insertPoints[0].transform.position, Time.deltaTime * 5f);
                physicalAlbum.transform.rotation = Quaternion.Slerp(physicalAlbum.transform.rotation, insertPoints[0].transform.rotation, Time.deltaTime * 5f);
            }

            if (elerp1 <= 0)
            {
                // Ejection mirrors insertion but ends at insertPoints[2].
                ejectLerpCheck = true;

                elerp2 -= Time.deltaTime;
                physicalAlbum.transform.position = Vector3.Lerp(physicalAlbum.transform.position, insertPoints[2].transform.position, Time.deltaTime * 5f);
                physicalAlbum.transform.rotation = Quaternion.Slerp(physicalAlbum.transform.rotation, insertPoints[2].transform.rotation, Time.deltaTime * 5f);

                if (elerp2 <= 0)
                {
                    ejectLerpCheck = false;
                    isEjecting = false;
                    elerp1 = 1;
                    elerp2 = 1;
                    source.clip = stereoSounds[1];
                    source.Play();

                    // Physics is restored and a new BoxCollider added because insertion destroyed
                    // the disc's collider and made its Rigidbody kinematic. The disc then falls
                    // and can be taken in again by a collision.
                    Rigidbody rb = physicalAlbum.transform.GetComponent<Rigidbody>();
                    rb.isKinematic = false;
                    rb.useGravity = true;

                    physicalAlbum.transform.gameObject.AddComponent<BoxCollider>();
                }
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        // Only an idle, empty player takes a disc, so a second disc or one arriving mid-animation
        // is ignored. So is any object without musicAlbumScript.
        if (!isEjecting && !isInserting && !hasAlbum)
        {
            musicAlbumScript albumScript = col.transform.GetComponent<musicAlbumScript>();
            if (albumScript == null)
            {
                return;
            }

            physicalAlbum = col.transform.gameObject;
            musicAlbum album = albumScript.album;

            if (album != null)
            {
                // Titles and clips are appended to the lists, which Eject clears. songLength comes
                // from the first clip, so the album needs at least one song.
                currentAlbum = album;
                for (int i = 0; i < currentAlbum.songTitles.Length; i++)
                {
                    songTitles.Add(currentAlbum.songTitles[i]);
                }
                for (int i = 0; i < currentAlbum.songs.Length; i++)
                {
                    songs.Add(currentAlbum.songs[i]);
                }
                hasAlbum = true;
                currentSong = 0;
                currentSongTime = 0;
                songLength = currentAlbum.songs[0].length;
                isInserting = true;

                // The disc is made kinematic and its collider removed, so only the animation moves
                // it and it stops colliding with the player.
                Rigidbody rb = physicalAlbum.transform.GetComponent<Rigidbody>();
                rb.isKinematic = true;
                rb.useGravity = false;

                Destroy(physicalAlbum.transform.GetComponent<BoxCollider>());
            }
        }
    }

    public void Interact()
    {
        Eject();
    }


    //BUTTONS 

    public void ResumeButton()
    {

        // Called by the player and at the end of insertion. It starts every speaker on
        // currentAlbum.songs[currentSong] and plays stereoSounds[0], but does not reset
        // currentSongTime.
        if (!isInserting || !isEjecting)
        {
            if (!isPlaying && hasAlbum)
            {
                isPlaying = true;
                foreach (AudioSource speaker in speakers)
                {
                    speaker.clip = currentAlbum.songs[currentSong];
                    speaker.Play();
                }
                songLength = currentAlbum.songs[currentSong].length;
                source.clip = stereoSounds[0];
                source.Stop();
                source.Play();
            }
            else if (!hasAlbum)
            {
                GameManagement.UtilityScript.ContextHint("You need to load a CD first!");
            }
            else if (isPlaying)
            {
                GameManagement.UtilityScript.ContextHint("It's already playing!");
            }
        }
    }

    /// <summary>
    /// Pauses rather than stops and keeps the elapsed counter, so after resuming the next track
    /// begins when the current one finishes.
    /// </summary>
    public void StopButton()
    {
        if (!isEjecting && !isInserting)
        {
            if (isPlaying && hasAlbum)
            {
                isPlaying = false;
                foreach (AudioSource speaker in speakers)
                {
                    speaker.Pause();
                }
                source.clip = stereoSounds[0];
                source.Stop();
                source.Play();
            }
        }
    }


    public void SkipButton()
    {
        if (!isEjecting && !isInserting)
        {
            if (isPlaying && hasAlbum)
            {
                // Wraps from the last track to the first: with 4 songs, index 3 goes to 0. The
                // elapsed counter resets so Update times the new track from zero.
                if (currentSong == currentAlbum.songs.Length - 1)
                {
                    currentSong = 0;
                }
                else
                {
                    currentSong += 1;
                }
                foreach (AudioSource speaker in speakers)
                {
                    speaker.clip = currentAlbum.songs[currentSong];
                    speaker.Stop();
                    speaker.Play();
                }
                songLength = currentAlbum.songs[currentSong].length;
                currentSongTime = 0;
                source.clip = stereoSounds[0];
                source.Play();
            }
        }
    }

    public void BackButton()
    {
        if (!isEjecting && !isInserting)
        {
            if (isPlaying && hasAlbum)
            {
                // More than 2 seconds into a track, Back restarts it. Otherwise it steps to the
                // previous track, wrapping from the first to the last: index 0 of 4 goes to 3.
                if (currentSongTime > 2f)
                {
                    foreach (AudioSource speaker in speakers)
                    {
                        speaker.clip = currentAlbum.songs[currentSong];
                        speaker.Stop();
                        speaker.Play();
                    }
                    songLength = currentAlbum.songs[currentSong].length;
                    currentSongTime = 0;
                    source.clip = stereoSounds[0];
                    source.Stop();
                    source.Play();
                }
                else
                {
                    if (currentSong > 0)
                    {
                        currentSong -= 1;
                    }
                    else
                    {
                        currentSong = currentAlbum.songs.Length - 1;
                    }

                    foreach (AudioSource speaker in speakers)
                    {
                        speaker.clip = currentAlbum.songs[currentSong];
                        speaker.Stop();
                        speaker.Play();
                    }
                    songLength = currentAlbum.songs[currentSong].length;
                    currentSongTime = 0;
                    source.clip = stereoSounds[0];
                    source.Stop();
                    source.Play();
                }
            }
        }
    }

    /// <summary>
    /// Stops the speakers and clears all playback state before the animation starts. physicalAlbum
    /// is shown again because insertion hid it, and it stays referenced until the next insertion
    /// replaces it.
    /// </summary>
    void Eject()
    {
        if (!isEjecting && !isInserting && hasAlbum)
        {
            foreach (AudioSource speaker in speakers)
            {
                speaker.Stop();
            }

            physicalAlbum.SetActive(true);
            isPlaying = false;
            songLength = 0;
            currentSongTime = 0;
            currentSong = 0;
            hasAlbum = false;
            currentAlbum = null;
            songs.Clear();
            songTitles.Clear();

            isEjecting = true;
        }
    }
}
