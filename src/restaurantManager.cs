/*
 * Creatable asset holding the known food item names and the names in the current order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class restaurantManager : ScriptableObject
{

    [SerializeField] public List<string> foodItems;
    [SerializeField] public List<string> currentOrder;

}
