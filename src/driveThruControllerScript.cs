/*
 * Drive-thru switch that flips between on and off on each Toggle call: it swaps which of two light
 * objects is shown, sets the animator's "Activate" flag, tells burgerFarmManager whether
 * drive-thru orders are enabled, plays the matching sound and shows or hides the lane lights. The
 * static instance is set in Awake; in Start the whole object is destroyed unless progressManager
 * reports day 5 or later.
 */
using UnityEngine;
public class driveThruControllerScript : MonoBehaviour
{
    public static driveThruControllerScript instance;
    [SerializeField] GameObject[] lights;
    Animator anim;
    public bool isActivated;
    AudioSource source;
    [SerializeField] AudioClip[] sounds;
    [SerializeField] GameObject driveThruLights;
    public bool isUnlocked;

    private void Awake()
    {
        instance = this;
    }

    public void Toggle()
    {
        // Flipped first, so the two blocks below test the new state and exactly one of them runs
        // per call; index 1 of lights and sounds belongs to the on state, index 0 to off.
        isActivated = !isActivated;

        if(isActivated)
        {
            lights[0].SetActive(false);
            lights[1].SetActive(true);
            anim.SetBool("Activate", true);
            burgerFarmManager.instance.enableDriveThru = true;
            source.clip = sounds[1];
            source.Play();
            driveThruLights.SetActive(true);
        }

        if(isActivated == false)
        {
            lights[0].SetActive(true);
            lights[1].SetActive(false);
            anim.SetBool("Activate", false);
            burgerFarmManager.instance.enableDriveThru = false;
            source.clip = sounds[0];
            source.Play();
            driveThruLights.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        source = GetComponentInChildren<AudioSource>();

        if (progressManager.instance.currentDay >= 5)
        {
            isUnlocked = true;
        }
        else
        {
            // Before day 5 the whole object is removed and isUnlocked stays false.
            Destroy(this.gameObject);
        }
    }
}
