/*
 * Holds the item names packed into a to-go bag and marks the bag usable only after it has been
 * thrown.
 */
using UnityEngine;
using System.Collections.Generic;

public class bagScript : MonoBehaviour, ICrosshair, IInteractive
{

    [SerializeField] public List<string> foodItems;

    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }

    public void Interact()
    {
       
    }
    public void OnEquip()
    {
        usable = false;
    }
    public void OnThrow()
    {
        usable = true;
    }
    public void Usage()
    {
    }

    public void AddFood(string s)
    {
        foodItems.Add(s);
        // Sorting after each add keeps the names alphabetical, e.g. adding "Tomato" then "Cheese"
        // gives Cheese, Tomato.
        foodItems.Sort();
    }

    private void Start()
    {
        string e = "To Go Bag";

        transform.name = e;
    }
}
