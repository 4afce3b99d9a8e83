/*
 * Switches the player's view between a simulation look and normal reality when the player
 * character enters this trigger, using scene objects looked up by name in Start.
 */
using UnityEngine;

public class simFXTriggerScript : MonoBehaviour
{
    GameObject simProfile;
    AudioSource gasp;
    Camera cam;
    public bool toSim;
    public bool toReality;
    public bool shouldGasp;
    weaponSway sway;
    public bool onlyHappensOnce;
    bool hashap;
    PSXEffects psx;
    // Start is called before the first frame update
    void Start()
    {
        simProfile = GameObject.Find("Simulation Profile");
        gasp = GameObject.Find("gasp").GetComponent<AudioSource>();
        cam = Camera.main;
        sway = GameObject.Find("Player Flashlight").GetComponent<weaponSway>();
        psx = GameObject.Find("Camera").GetComponent<PSXEffects>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character" && !hashap)
        {
            // Exactly one direction must be set; with both or neither the trigger does nothing and
            // stays usable.
            if (toSim && toReality || !toSim && !toReality) 
            {
                return;
            }
            if (!hashap) 
            {
                // Entering the simulation shows the profile object and gives the flashlight slow,
                // weak sway; returning to reality hides it, turns off the PSX effect, optionally
                // plays the gasp and sets faster, stronger sway.
                if (toSim)
                {
                    simProfile.SetActive(true);
                    sway.adjustmentSpeed = 0.2f;
                    sway.intensity = 1;
                }

                if (toReality)
                {
                    simProfile.SetActive(false);
                    psx.enabled = false;
                    if(shouldGasp) gasp.Play();
                    sway.adjustmentSpeed = 5;
                    sway.intensity = 5;
                    Debug.Log("Went to reality");
                }
            }

            // Without this flag the trigger fires again on every entry.
            if (onlyHappensOnce)
            {
               hashap = true;
            }
        }
    }




}
