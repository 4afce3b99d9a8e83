/*
 * Plays random video clips on a child VideoPlayer, alternating between a clip from tags and one
 * from content, with a one-second gap after each. The coroutine sets isPlaying for the length of
 * each clip. Update uses that flag to keep the player running, pausing it while game time is
 * slowed and resuming only what that pause stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class televisionScript : MonoBehaviour {

    [SerializeField]
    VideoClip[] content;
    [SerializeField]
    VideoClip[] tags;

    VideoPlayer video;

    /// <summary>
    /// True after a tags clip so the next pick comes from content, and false after a content clip
    /// so the next comes from tags.
    /// </summary>
    bool tagged;
    float vidTime;
    bool isPlaying;
    bool pausedForTime;

    [SerializeField]
    tvInteractionScript tvinter;

	// Use this for initialization
	void Start ()
    {
        video = GetComponentInChildren<VideoPlayer>();
        StartCoroutine(randomizedtelevision());
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Pauses with game time and resumes only what it paused; the next check restarts the
        // current clip while the player is not paused and the TV toggle is off.
        if (Time.timeScale < 1)
        {
            if (video.isPlaying)
            {
                pausedForTime = true;
            }
            video.Pause();
        } else if (pausedForTime)
        {
            pausedForTime = false;
            video.Play();
        }
        if (isPlaying && !playerFunctionHelper.instance.playerIsPaused && !tvinter.tvToggle)
        {
            video.Play();
        }
	}

    private void OnEnable()
    {
        StartCoroutine(randomizedtelevision());
    }

    IEnumerator randomizedtelevision()
    {
        
        while (true)
        {
            // The wait comes before each check, so nothing is shown during the first second after
            // the coroutine starts.
            yield return new WaitForSeconds(1);

            if (!isPlaying)
            {

                if (tagged == false)
                {
                    isPlaying = true;
                    tagged = true;

                    video.clip = tags[Random.Range(0, tags.Length)];

                    // The clip length in seconds sets the wait, plus 0.1 so the clip ends before
                    // Stop; a 30-second clip holds the loop for 30.1 seconds.
                    vidTime = (float)video.clip.length;

                    print(vidTime);
                    video.Play();

                    yield return new WaitForSeconds(vidTime + .1f);
                    video.Stop();
                    isPlaying = false;
                }
                else
                {
                    isPlaying = true;
                    tagged = false;
                    video.clip = content[Random.Range(0, content.Length)];

                    vidTime = (float)video.clip.length;

                    print(vidTime);

                    video.Play();

                    yield return new WaitForSeconds(vidTime + .1f);
                    video.Stop();
                    isPlaying = false;
                }
            }
        }
    }

    IEnumerator sequentialtelevision()
    {

        yield return null;
    }
}
