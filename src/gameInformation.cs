/*
 * An asset, creatable from the editor menu, holding lists of city-name parts and a population
 * figure.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class gameInformation : ScriptableObject
{
    [SerializeField] public List<string> cityAdjectives;
    [SerializeField] public List<string> cityNames;
    [SerializeField] public List<string> cityTails;
    [SerializeField] public int population;
}
