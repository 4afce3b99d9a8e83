/*
 * Creatable asset storing a recipe's ingredient names plus alternate ingredient names.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class blueprintRecipe : ScriptableObject
{

    [SerializeField] public List<string> ingredients;
    [SerializeField] public List<string> alternateIngredients;

}
