/*
 * Tracks how many servings of fries and nuggets sit on the hot tray and shows a pile model that
 * shrinks as servings are taken. RefreshItem, called by the fryer, sets a count to 5 and shows the
 * full pile; TakeItem lowers the count and swaps piles at set thresholds. The collection object
 * for a food stays active while servings of it remain.
 */
using System.Collections.Generic;
using UnityEngine;


public class hotTrayScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several instances exist the last one to wake wins.
    /// </summary>
    public static hotTrayScript instance;

    public bool startFull;

    public int fryIndex, nugIndex;
    [SerializeField]
    public List<GameObject> fryPiles;
    [SerializeField]
    public List<GameObject> nugPiles;
    /// <summary>
    /// Index 0 belongs to fries and index 1 to nuggets.
    /// </summary>
    [SerializeField]
    GameObject[] itemCollections;

    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // A full start goes through RefreshItem, giving each food 5 servings.
        if (startFull)
        {
            RefreshItem("fries");
            RefreshItem("nugs");

            foreach (GameObject item in itemCollections)
            {
                item.SetActive(true);
            }
        }
        else
        {
            fryIndex = 0;
            nugIndex = 0;

            // Each pile list needs at least three entries: index 0 shows at 5 and 4 servings,
            // index 1 at 3 and 2, and index 2 at 1.
            fryPiles[0].SetActive(false);
            fryPiles[1].SetActive(false);
            fryPiles[2].SetActive(false);
            nugPiles[0].SetActive(false);
            nugPiles[1].SetActive(false);
            nugPiles[2].SetActive(false);

            foreach(GameObject item in itemCollections)
            {
                item.SetActive(false);
            }
        }
    }

    public void RefreshItem(string type)
    {
        if (type == "fries")
        {
            fryPiles[0].SetActive(true);
            fryPiles[1].SetActive(false);
            fryPiles[2].SetActive(false);
            fryIndex = 5;
            itemCollections[0].SetActive(true);
        }
        if (type == "nugs")
        {
            nugPiles[0].SetActive(true);
            nugPiles[1].SetActive(false);
            nugPiles[2].SetActive(false);
            nugIndex = 5;
            itemCollections[1].SetActive(true);
        }
    }
    /// <summary>
    /// Trace from 5: taking one leaves 4 with pile 0 still shown; 3 and 2 show pile 1; 1 shows pile
    /// 2; 0 hides every pile and the collection. A take at 0 drops to -1 and is clamped back to 0,
    /// and any other type string does nothing.
    /// </summary>
    public void TakeItem(string type)
    {
        if (type == "fries")
        {
            fryIndex--;
            if (fryIndex <= 3)
            {
                fryPiles[0].SetActive(false);
                fryPiles[1].SetActive(true);
                fryPiles[2].SetActive(false);
            }
            if (fryIndex <= 1)
            {
                fryPiles[0].SetActive(false);
                fryPiles[1].SetActive(false);
                fryPiles[2].SetActive(true);
            }
            if(fryIndex <= 0)
            {
                fryIndex = 0;
                fryPiles[0].SetActive(false);
                fryPiles[1].SetActive(false);
                fryPiles[2].SetActive(false);
                itemCollections[0].SetActive(false);
            }
        }
        if (type == "nugs")
        {
            nugIndex--;
            if (nugIndex <= 3)
            {
                nugPiles[0].SetActive(false);
                nugPiles[1].SetActive(true);
                nugPiles[2].SetActive(false);
            }
            if (nugIndex <= 1)
            {
                nugPiles[0].SetActive(false);
                nugPiles[1].SetActive(false);
                nugPiles[2].SetActive(true);
            }
            if (nugIndex <= 0)
            {
                nugIndex = 0;
                nugPiles[0].SetActive(false);
                nugPiles[1].SetActive(false);
                nugPiles[2].SetActive(false);
                itemCollections[1].SetActive(false);
            }
        }
    }
}
