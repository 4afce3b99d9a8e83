/*
 * Switches the underwater presentation on when this trigger enters a collider tagged Water, and
 * off when it leaves. Entering shows the effect object, lowers the mixer's WaterLowPass cutoff,
 * marks the swim script as submerged and tells the HUD the player is swimming. Leaving, or calling
 * KillWaterSFX, reverses each of those steps and plays the emerge sound. The static instance is
 * set in Awake so other scripts can reach KillWaterSFX.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class swimmingEffectsScript : MonoBehaviour {

    [SerializeField]
    private GameObject swimmingEffect;
    [SerializeField]
    private AudioMixer mixer;
    [SerializeField]
    private swimmingScript swimScript;

    public static swimmingEffectsScript instance;

    void Awake()
    {
        instance = this;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Water") {

            swimmingEffect.SetActive(true);
            mixer.SetFloat("WaterLowPass", 714); // added this to ensure the low pass effect is exact on sub
            swimScript.submerged = true;
            swimScript.PlaySubmerge();
            playerHudScript.instance.isSwimming = true;

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Water")
        {
            swimmingEffect.SetActive(false);
            mixer.SetFloat("WaterLowPass", 22000);
            swimScript.submerged = false;
            swimScript.PlayEmerge();
            playerHudScript.instance.isSwimming = false;

        }
    }

    public void KillWaterSFX()
    {
        swimmingEffect.SetActive(false);
        mixer.SetFloat("WaterLowPass", 22000);
        swimScript.submerged = false;
        swimScript.PlayEmerge();
        playerHudScript.instance.isSwimming = false;
    }
}
