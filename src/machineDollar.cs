/*
 * A pickup: interacting adds its worth to the player's money and then destroys the pickup.
 */
using System;
using UnityEngine;

public class machineDollar : MonoBehaviour, ICrosshair, IInteractive
{
    public void Interact()
    {
        // Mathf.RoundToInt rounds halves to the even number, so a worth of 2.5 adds 2 and 3.5 adds
        // 4.
        playerHudScript.instance.AddMoney(Mathf.RoundToInt(worth));
        UnityEngine.Object.Destroy(gameObject);
    }

    public float worth;
}
