using UnityEngine;

/// <summary>
/// Hinged door that opens and closes through the Animator's "Open" bool. The player can only open
/// it while it is enabled and its doorLockScript (if any) is unlocked; InteractOverride, used by
/// NPC triggers and scripted events, opens or closes it regardless.
/// </summary>
public class doorScript : MonoBehaviour, ICrosshair, IInteractive
{
    public bool isOpen;

    [SerializeField] doorLockScript doorLock;
    [SerializeField] AudioClip[] openSounds;
    [SerializeField] AudioClip[] closeSounds;

    Animator anim;
    AudioSource source;

    void Awake()
    {
        anim = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        // A lock on the same object counts when none is assigned in the Inspector.
        if (doorLock == null)
        {
            doorLock = GetComponent<doorLockScript>();
        }
    }

    /// <summary>
    /// A disabled door ignores the player until a script enables it, and a locked door stays shut.
    /// </summary>
    public void Interact()
    {
        if (!enabled)
        {
            return;
        }
        if (doorLock != null && doorLock.locked)
        {
            return;
        }
        Toggle();
    }

    public void InteractOverride()
    {
        Toggle();
    }

    void Toggle()
    {
        isOpen = !isOpen;
        if (anim != null)
        {
            anim.SetBool("Open", isOpen);
        }
        AudioClip[] clips = isOpen ? openSounds : closeSounds;
        if (source != null && clips != null && clips.Length > 0)
        {
            source.clip = clips[Random.Range(0, clips.Length)];
            source.Play();
        }
    }
}
