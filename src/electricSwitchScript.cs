using UnityEngine;

/// <summary>
/// Breaker-box switch; the parent switchbox counts how many are on.
/// </summary>
public class electricSwitchScript : MonoBehaviour, ICrosshair, IInteractive
{
    public bool isToggled;
    switchboxScript sbs;
    /// <summary>
    /// World rotation captured at start, restored when switched back on.
    /// </summary>
    Quaternion initialRot;
    AudioSource source;

    public void Interact()
    {
        // Only an off switch can be flipped back on, so the count rises once per SwitchOff.
        if(isToggled == false)
        {
            isToggled = true;
            sbs.toggledSwitches++;
            transform.rotation = initialRot;
            source.pitch = Random.Range(0.95f, 1.05f);
            source.Play();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        sbs = GetComponentInParent<switchboxScript>();
        initialRot = transform.rotation;
        isToggled = true;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Not guarded: calling on an already-off switch lowers the count twice.
    /// </summary>
    public void SwitchOff()
    {
        sbs.toggledSwitches--;
        isToggled = false;
        transform.localEulerAngles = new Vector3(0, -75, 0);
    }
}
