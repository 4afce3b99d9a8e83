/*
 * Keeps this object facing the main camera and makes it blink at random. LateUpdate turns it after
 * the camera has moved for the frame, and a never-ending coroutine moves the blink object to
 * blinkpos for 0.2 seconds, then back to noblinkpos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lookAtPlayerScript : MonoBehaviour
{
    private GameObject player;
    [SerializeField]
    private GameObject blink;
    [SerializeField]
    private GameObject noblinkpos;
    [SerializeField]
    private GameObject blinkpos;
    // Start is called before the first frame update
    void Start()
    {
        player = Camera.main.transform.gameObject;
        StartCoroutine(Blinking());
    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.LookAt(player.transform.position);
    }

    private IEnumerator Blinking()
    {
        while (true){
            // The integer Random.Range excludes 4, so each gap between blinks is 2 or 3 whole
            // seconds.
            yield return new WaitForSeconds(Random.Range(2,4));
            blink.transform.position = blinkpos.transform.position;
            yield return new WaitForSeconds(0.2f);
            blink.transform.position = noblinkpos.transform.position;
        }
    }
}
