/*
 * Crossfades two music sources when the object named Main Character enters the trigger. A
 * coroutine lowers music[0] and raises music[1] by 0.001 per step until the first is silent and
 * the second reaches maxVolume1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class soundTransitionTrigger : MonoBehaviour
{
    public float maxVolume1;

    [SerializeField] private AudioSource[] music;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            StartCoroutine(Transition());
        }
    }
    IEnumerator Transition()
    {

        do
        {
            // WaitForSeconds resumes no sooner than the next frame, so each step takes about one
            // frame; at 60 frames per second a fade from 1 to 0 takes about 17 seconds.
            yield return new WaitForSeconds(0.001f);
            if(music[0].volume>0)
            music[0].volume -= 0.001f;

            if (music[1].volume < maxVolume1)
               music[1].volume += 0.001f;

        } while (music[0].volume > 0 || music[1].volume < maxVolume1);

    }
}
