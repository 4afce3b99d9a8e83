using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Starts the video at a random time between 0.1 and 5000 seconds.
/// </summary>
public class testTvScript : MonoBehaviour {

    VideoPlayer video;

	// Use this for initialization
	void Start ()
    {
        video = GetComponent<VideoPlayer>();
        video.time = Random.Range(.1f, 5000);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
