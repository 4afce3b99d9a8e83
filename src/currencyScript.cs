using UnityEngine;

/// <summary>
/// Loose money the player can drop into the cash register; only usable money is taken.
/// </summary>
public class currencyScript : MonoBehaviour
{
    public bool isUsable = true;
}
