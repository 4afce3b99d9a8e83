/*
 * A pullable switch. The first Interact plays sparks, lights its lamps, animates the pull, plays a
 * sound at a random pitch and reports boxID to powerBoxManager. Later interacts do nothing until
 * ResetSwitches, which the manager calls after a wrong order, turns the lights off and clears the
 * pull.
 */
using UnityEngine;

public class powerBoxScript : MonoBehaviour, ICrosshair, IInteractive
{
    Animator anim;

    /// <summary>
    /// Appended as text to the manager's currentInput and checked digit by digit against
    /// correctInput.
    /// </summary>
    public int boxID;

    bool hasBeenPulled;

    AudioSource source;

    [SerializeField] GameObject[] lightRef;

    [SerializeField] private AudioSource shutoffSound;

    private ParticleSystem sparks;
    // Start is called before the first frame update
    void Start()
    {
        this.anim = GetComponent<Animator>();
        this.source = GetComponent<AudioSource>();
        this.sparks = GetComponentInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Interact()
    {
        // Makes each box count once per attempt, so pulling it again cannot add a duplicate digit.
        if (!this.hasBeenPulled)
        {
            this.sparks.Play();

            foreach (GameObject light in this.lightRef)
            {
                light.SetActive(true);
            }

            this.hasBeenPulled = true;
            anim.SetBool("Pull", true);
            // Pitch is picked between 0.85 and 1.15 on each pull.
            this.source.pitch = Random.Range(.85f, 1.15f);
            source.Play();
            powerBoxManager.instance.Input(boxID);
        }
    }

    public void ResetSwitches()
    {
        foreach (GameObject light in this.lightRef)
        {
            light.SetActive(false);
        }
        // Clearing the flag lets the box be pulled again on the next attempt.
        this.hasBeenPulled = false;
        anim.SetBool("Pull", false);
        this.shutoffSound.Play();
    }
}
