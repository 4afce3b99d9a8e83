/*
 * Runs a power-outage event on the parent restaurant. StartPanic turns the sign off, marks the box
 * active and switches off a random selection of the toggled switches. While the box is active,
 * Update ends the event on any frame where toggledSwitches is 6 or more. Ending it restores the
 * sign, resets the count, reports completion and plays the power-on sound.
 */
using UnityEngine;

public class switchboxScript : MonoBehaviour {

    public bool isActive;

    public int toggledSwitches;

    [SerializeField]
    private electricSwitchScript[] eSwitch;

    private restaurantEventSystem res;

    [SerializeField]
    private AudioSource powerOnSource;

    [SerializeField]
    private Material signOn;
    [SerializeField]
    private Material signOff;

    [SerializeField]
    private MeshRenderer renderer;

	// Use this for initialization
	void Start ()
    {
        res = GetComponentInParent<restaurantEventSystem>();

        toggledSwitches = 6; //make sure to oneshot that toggle
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isActive)
        {
            if (toggledSwitches >= 6)
            {
                StopPanic();
            }
        }
	}

    public void StartPanic()
    {
        if (!isActive)
        {
            renderer.material = signOff;
            isActive = true;

            // Integer Random.Range excludes its upper bound, so six switches give 1 to 5 picks; a
            // switch can be picked twice, and a pick that is already off changes nothing.
            int randomToggles = Random.Range(1, eSwitch.Length);

            for (int i = 0; i < randomToggles; i++)
            {
                //random switch
                int randomIndex = Random.Range(0, eSwitch.Length);

                //if its toggled, untoggle it
                if (eSwitch[randomIndex].isToggled)
                {
                    eSwitch[randomIndex].SwitchOff();
                }
            }
        }
    }

    public void StopPanic()
    {
        renderer.material = signOn;
        isActive = false;
        toggledSwitches = 6;
        res.CompleteEvent();
        powerOnSource.Play();
    }
}
