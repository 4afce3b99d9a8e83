/*
 * Ringing the bell bags the station's food, then clears the linked items screen when one is
 * assigned.
 */
using UnityEngine;
using TMPro;

public class bellScript : MonoBehaviour, ICrosshair, IInteractive
{

    baggingSystemScript bagSystem;
    [SerializeField] baggedItemsScreen screen;

    public void Interact()
    {
        bagSystem.BagFood();
        screen?.ClearItems();
    }

    void Start()
    {
        bagSystem = GetComponentInParent<baggingSystemScript>();
    }
}
