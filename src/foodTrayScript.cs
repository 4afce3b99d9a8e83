using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// Serving tray: finished items that touch it are snapped onto it and recorded as the order.
/// </summary>
public class foodTrayScript : MonoBehaviour
{
    [SerializeField]
    private GameObject[] foodPlacement;
    //where to store food
    [SerializeField]
    public List<string> currentOrder;
    //the current food order that this tray is holding.
    public int foodPlacementIndex;
    public bool hasFood;
    public bool canTakeFood;
    [SerializeField]
    private Material[] trayCards;
    private MeshRenderer rend;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<MeshRenderer>();
        canTakeFood = true;
        Material[] mats = rend.materials;
        // Replaces only the second material slot, so the renderer needs at least two materials.
        mats[1] = trayCards[UnityEngine.Random.Range(0, trayCards.Length)];
        rend.materials = mats;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision col)
    {
        if (canTakeFood)
        {
            if (col.transform.tag == "Finished Food Item")
            {
                //if the sweet spot lets go and it touches the food tag, itl be put on the current tray

                hasFood = true;

                GameObject temp = col.transform.gameObject;

                Rigidbody rb = temp.transform.GetComponent<Rigidbody>();
                rb.isKinematic = true;
                rb.useGravity = false;

                BoxCollider boxCol = temp.GetComponent<BoxCollider>() as BoxCollider;
                // Disabling the collider stops the held item from colliding with the tray again.
                boxCol.enabled = false;

                // Parented so the item moves with the tray.
                temp.transform.parent = this.transform;
                temp.transform.position = foodPlacement[foodPlacementIndex].transform.position;
                // Incremented after use, so the first item goes to slot 0; more items than slots
                // throw.
                foodPlacementIndex++;
                temp.transform.rotation = Quaternion.identity;

                AddFood(col.transform.gameObject);
            }
        }
    }
    /// <summary>
    /// Records the item name without the "(Clone)" suffix, for example "Fries(Clone)" becomes
    /// "Fries".
    /// </summary>
    void AddFood(GameObject obj)
    {
        string zeName = obj.transform.name;
        string zeClone = "(Clone)";

        string zeResult = zeName.Replace(zeClone, "");
        currentOrder.Add(zeResult);

        // Kept sorted so orders can be compared no matter which order items were added.
        currentOrder.Sort();
    }
}
