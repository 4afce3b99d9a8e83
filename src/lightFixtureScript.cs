/*
 * Shows a light fixture as on or off by swapping two GameObjects and a Light component. Turning on
 * runs a coroutine that flickers with a buzz before settling lit. Turning off stops that coroutine
 * first so a pending flicker cannot relight the fixture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class lightFixtureScript : MonoBehaviour
{
    public bool isOn;

    [SerializeField] private GameObject lightsOn, lightsOff;
    [SerializeField] private Light light;
    [SerializeField] private AudioSource buzz;
    

    // Start is called before the first frame update
    void Start()
    {
        // Set true so the following toggle flips it to false, which leaves the fixture dark at
        // start.
        isOn = true;
        ToggleLight();
    }

    public void ToggleLight()
    {
        isOn = !isOn;
        if (isOn)
        {
            StartCoroutine(LightDelayToggle());
        }
        if(!isOn)
        {
            StopAllCoroutines();
            lightsOn.SetActive(false);
            lightsOff.SetActive(true);
            light.enabled = false;
        }
    }

    private IEnumerator LightDelayToggle()
    {
        yield return new WaitForEndOfFrame();

        // The int overload of Random.Range excludes its maximum, so this yields 1 and flickers is
        // 2.
        int flickers = Random.Range(1, 2) * 2 % 100;
        for (int i = 0; i < flickers; i++)
        {
            lightsOn.SetActive(true);
            lightsOff.SetActive(false);
            light.enabled = true;
            buzz.Play();
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            buzz.Stop();
            lightsOn.SetActive(false);
            lightsOff.SetActive(true);
            light.enabled = false;
            yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            buzz.Play();
            lightsOn.SetActive(true);
            lightsOff.SetActive(false);
            // Each pass ends lit with the buzz playing, so the fixture stays on after the loop.
            light.enabled = true;
        }
    }

    public void KillLighting()
    {
        isOn = false;
        StopAllCoroutines();
        lightsOn.SetActive(false);
        lightsOff.SetActive(true);
        light.enabled = false;
    }

    public void EnableLights()
    {
        // Starts the flicker without changing isOn.
        StartCoroutine(LightDelayToggle());
    }

    public lightOcclusionScript loS;

}
