using UnityEngine;

/// <summary>
/// Lever that forwards player interaction to its dispenser; the dispenser plays this Animator.
/// </summary>
public class plateLeverScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private plateDispenserScript dispenser;

    public Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void Interact()
    {
        dispenser.Dispense();
    }
}
