/*
 * Controls reality-switching screen effects and exposes the last awakened copy through a static
 * instance. Both transition methods fire the animator's Warp trigger and start a coroutine that
 * plays the transition sound, waits one second, then sets the brainwashed flag on the character
 * controller's static instance. While the transition flag is set, Update eases the camera's field
 * of view toward 60 when this script's own flag is false, or toward 80 when it is true. Other
 * methods switch on the drunk and sick effect objects and show or hide the evil farm.
 */
using System.Collections;
using System.Collections.Generic;
using KinematicCharacterController.Examples;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class postProcessingControlScript : MonoBehaviour
{
    public static postProcessingControlScript instance;

    //add animator to canvas ui to change between realities
    private Animator anim;

    // Update the bool to switch between true reality and fake
    public bool isBrainwashed;

    //Gasp anim
    private AudioSource gasp;

    private Camera cam;
    private bool transition;

    [SerializeField] private GameObject drunkPP;
    [SerializeField] private GameObject sickPP;
    [SerializeField] private GameObject evilFarm;

    [SerializeField] public GameObject simulationProfile;
    [SerializeField] private AudioSource transitionSound;

    private PSXEffects psx;

    [SerializeField] public PostProcessProfile[] profiles;
    [SerializeField] public PostProcessVolume volume;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        anim = GetComponent<Animator>();
        isBrainwashed = true;
        gasp = GetComponentInChildren<AudioSource>();
        cam = Camera.main;
        // When no object is named Camera, Find returns null, the GetComponent call throws, and the
        // catch leaves psx null after logging a warning.
        try {
            psx = GameObject.Find("Camera").GetComponent<PSXEffects>();
        }
        catch { Debug.LogWarning("Can't find player camera, skipping..."); }
    }

    private void Update()
    {
        if (transition)
        {
            if (!isBrainwashed)
            {
                // At 16 degrees per second, going from 80 to 60 takes 1.25 seconds, and the last
                // step may overshoot slightly below 60.
                if (cam.fieldOfView > 60) cam.fieldOfView -= Time.deltaTime * 16;
                if (cam.fieldOfView <= 60) transition = false;
            }
            if (isBrainwashed)
            {
                if (cam.fieldOfView < 80) cam.fieldOfView += Time.deltaTime * 16;
                if (cam.fieldOfView >= 80) transition = false;
            }
            
        }
    }

    public void Drunk()
    {
        drunkPP.SetActive(true);
    }

    public void TransitionToReality()
    {
        anim.SetTrigger("Warp");
        StartCoroutine(ToggleSimulationProfile(false));
    }

    public void TransitionToSimulation()
    {
        anim.SetTrigger("Warp");
        StartCoroutine(ToggleSimulationProfile(true));
    }

    IEnumerator ToggleSimulationProfile(bool enbld)
    {
        transitionSound.Play() ;
        yield return new WaitForSeconds(1f);
        if (enbld)
        {
            ExampleCharacterController.instance.isBrainwashed = true;
        }
        else
        {
            ExampleCharacterController.instance.isBrainwashed = false;
        }
        yield return null;
    }

    public void Sick()
    {
        sickPP.SetActive(true);
    }

    public void ToggleEvilFarm(bool on)
    {
        if (on) evilFarm.SetActive(true);
        else evilFarm.SetActive(false);
    }
}
