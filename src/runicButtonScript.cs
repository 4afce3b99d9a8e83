/*
 * Pressing this button plays its press animation and sound and sends its input string to the runic
 * control panel system.
 */
using UnityEngine;

public class runicButtonScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] public string input;
    Animator anim;
    AudioSource source;

    void Start()
    {
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        anim.SetTrigger("Press");
        runicControlPanelSystem.instance.InputLetter(input);
        source.Play();
    }
}
