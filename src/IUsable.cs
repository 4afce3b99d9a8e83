using UnityEngine;

/// <summary>
/// Implemented by items the player can equip and use in hand. The player interaction scripts set
/// usable and call OnEquip when the item is picked up, and clear usable and call OnThrow when it
/// is thrown.
/// </summary>
public interface IUsable
{
    bool usable { get; set; }

    bool isBeingUsed { get; set; }

    void OnEquip();

    void OnThrow();
}
