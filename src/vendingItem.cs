/*
 * Creatable asset describing one vending entry: its image, a description plus one text field per
 * language, the item prefab, an integer cost and count, flags for collectible or delivery-only
 * entries, and identifiers for a stored preference and an achievement.
 */
using UnityEngine;

[CreateAssetMenu]
public class vendingItem : ScriptableObject
{
    public Sprite vendingImage; 
    [TextArea]
    public string description;
    [TextArea]
    public string spanish;
    [TextArea]
    public string portuguese;
    [TextArea]
    public string russian;
    [TextArea]
    public string french;
    [TextArea]
    public string turkish;
    [TextArea]
    public string simpChin;
    [TextArea]
    public string tradChin;
    [TextArea]
    public string korean;
    [TextArea]
    public string japanese;
    [TextArea]
    public string italian;
    [TextArea]
    public string german;
    [TextArea]
    public string polish;
    public GameObject item;
    public int cost;
    public int count;
    public bool collectible; // If true, will show up in shop, but will not be able to purchase. (Must find)
    public bool deliveredOnly; 
    public string playerPrefID;
    public bool hasAchievement;
    public string achievementID;
}
