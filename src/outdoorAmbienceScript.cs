/*
 * Fades ambient audio sources for indoor and outdoor areas. Indoors lowers each source by 0.004
 * every 0.07 seconds until it reaches minVol, and Outdoors raises each by 0.002 until it reaches
 * maxVol.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class outdoorAmbienceScript : MonoBehaviour
{
    [SerializeField] AudioSource[] ambience;

    [SerializeField] float maxVol;

    [SerializeField] float minVol;

    public void Indoors()
    {
        StartCoroutine(IndoorToggle());
    }

    public void Outdoors()
    {
        StartCoroutine(OutdoorToggle());
    }

    IEnumerator IndoorToggle()
    {
        // Sources fade one after another: going from 0.5 to 0.1, one source needs 100 steps, about
        // 7 seconds, before the next one starts.
        foreach (AudioSource a in ambience)
        {
            while (a.volume > minVol)
            {
                yield return new WaitForSeconds(.07f);
                a.volume = a.volume - 0.004f;
            }
        }
    }

    IEnumerator OutdoorToggle()
    {
        foreach (AudioSource a in ambience)
        {
            while (a.volume < maxVol)
            {
                yield return new WaitForSeconds(.07f);
                a.volume = a.volume + 0.002f;
            }
        }
    }
}
