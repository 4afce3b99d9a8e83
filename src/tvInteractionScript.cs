using UnityEngine;

/// <summary>
/// The TV's power button. tvToggle is true while the TV is switched off: the screen is hidden, so
/// nothing shows or plays until it is switched back on.
/// </summary>
public class tvInteractionScript : MonoBehaviour, ICrosshair, IInteractive
{
    public bool tvToggle;

    [SerializeField] GameObject screen;

    AudioSource click;

    void Awake()
    {
        click = GetComponent<AudioSource>();
    }

    public void Interact()
    {
        tvToggle = !tvToggle;
        if (screen != null)
        {
            screen.SetActive(!tvToggle);
        }
        if (click != null)
        {
            click.Play();
        }
    }
}
