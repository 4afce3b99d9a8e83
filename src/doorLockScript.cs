using UnityEngine;

/// <summary>
/// The lock on a door. While locked, the door's own Interact leaves it shut. Interact unlocks it
/// for good; keypads and scripted events call it once their condition is met.
/// </summary>
public class doorLockScript : MonoBehaviour
{
    public bool locked = true;

    [SerializeField] AudioSource unlockSound;

    public void Interact()
    {
        if (!locked)
        {
            return;
        }
        locked = false;
        if (unlockSound != null)
        {
            unlockSound.Play();
        }
    }
}
