using UnityEngine;

/// <summary>
/// Material data for an item. None of these flags is acted on here, and itemHealth has no fixed
/// range in this asset.
/// </summary>
[CreateAssetMenu]
public class immersiveItem : ScriptableObject
{
    //enum type of item, as each material will behave differently
    [SerializeField] public enum ItemType {organic, metal, wood, plaster, cardboard, glass, ceramic, plastic };

    public ItemType itemType;
    public bool isBreakable;
    public float itemHealth;

    //do we permanenty store hold(definite liquid sloshes/displacement)
    public bool hasLiquidVolume;
    //can freeze into an ice / cold version

    public bool isFreezable;
    //can spoil into another item with its out of state
    public bool canSpoil;
    //can burn into another item with its out of state
    public bool canBurn;
    //if item explodes, what happens to what its around
    public bool explosive;
}
