/*
 * One-shot trap door lever: the first Interact opens the door, plays its sounds and pull
 * animation, and saves bossdoor as 1; later calls do nothing. Start reads that key and replays
 * Interact after fetching its components, so an opened door opens again on load.
 */
using UnityEngine;

public class bossTrapDoorScript : MonoBehaviour, ICrosshair, IInteractive
{
    public bool doorOpen;
    [SerializeField]
    private Animator trapDoorAnim;
    Animator thisanim;
    int hasTriggered;
    [SerializeField]
    private AudioSource trapDoorSound;
    AudioSource buttonSound;
    public void Interact()
    {
        if(doorOpen == false)
        {
            FileBasedPrefs.SetInt("bossdoor", 1);
            doorOpen = true;
            trapDoorAnim.SetBool("Open", true);
            buttonSound.Play();
            trapDoorSound.Play();
            thisanim.SetTrigger("Pull");
        }
    }
    void Start()
    {
        buttonSound = GetComponent<AudioSource>();
        thisanim = GetComponent<Animator>();

        hasTriggered = FileBasedPrefs.GetInt("bossdoor",0);

        if(hasTriggered == 1)
        {
            Interact();
        }
    }
}
