/*
 * Tracks a plate's durability and its loaded food. Hard impacts away from the two assembly boards
 * wear down health until the plate replaces itself with its broken pieces, and a hard hit on a
 * customer breaks it outright. While readyForFood is set, food touching the plate is frozen,
 * parented and eased onto the next food position over 0.3 seconds in Update. Each item's name is
 * appended to foodItems, which the diner order trigger compares against the order.
 */
using System.Collections.Generic;
using UnityEngine;

public class dinerPlateScript : MonoBehaviour
{
    [SerializeField] private GameObject[] brokenPieces;
    [SerializeField] private AudioClip brokenPlateSound;
    [SerializeField] private AudioSource brokenPlateSource;
    public float plateHealth;
    public bool readyForFood;
    [SerializeField] private GameObject[] foodPositions;
    /// <summary>
    /// Index of the food position the current item eases toward. Update advances it once the ease
    /// timer runs out.
    /// </summary>
    private int foodIndex;
    [SerializeField] public List<string> foodItems;
    private float lerptimer;
    private bool isLerp;
    private GameObject currentFood;
    private bool broke;
    private GameObject plateAssembly;
    private GameObject plateAssembly2;
    private void Start()
    {
        plateHealth = 30;
        lerptimer = 0.3f;
        // Both boards are looked up by name, and the collision check reads their positions, so
        // each must exist in the scene.
        plateAssembly = GameObject.Find("Plate Assembly Board");
        plateAssembly2 = GameObject.Find("Plate Assembly Board (1)");
    }
    private void OnCollisionEnter(Collision c)
    {
        // Only impacts with a relative speed above about 4.47 (a squared speed of 20) count.
        if(c.relativeVelocity.sqrMagnitude > 20)
        {
            if (Vector3.Distance(transform.position, plateAssembly.transform.position) > 1.5f && Vector3.Distance(transform.position, plateAssembly2.transform.position) > 1.5 && c.transform.name != "Plate Assembly Board" && !readyForFood) 
            {
                    // For example, an impact at speed 6 has a squared speed of 36 and removes
                    // about 10.3 health, so three such hits break a fresh plate of 30.
                    plateHealth -= c.relativeVelocity.sqrMagnitude / 3.5f;
                    if (plateHealth <= 0 && !broke && transform.parent == null)
                    {
                        broke = true;
                        brokenPlateSource.clip = brokenPlateSound;
                        // Unparenting the audio source lets the break sound keep playing after the
                        // plate is destroyed.
                        brokenPlateSource.transform.parent = null;
                        brokenPlateSource.Play();
                        foreach (GameObject g in brokenPieces)
                        {
                            g.SetActive(true);
                            g.transform.parent = null;
                            g.GetComponent<autoDeleteBreakScript>().AbsorbVelocity(c.relativeVelocity);
                        }
                        Destroy(gameObject);
                    }
             }
            // A hard hit on a customer breaks the plate whatever its remaining health, its
            // distance to the boards or its readyForFood state.
            if (c.transform.tag == "Customer")
            {
                broke = true;
                AudioSource.PlayClipAtPoint(brokenPlateSound, transform.position, 0.5f);
                foreach (GameObject g in brokenPieces)
                {
                    g.SetActive(true);
                    g.transform.parent = null;
                    g.GetComponent<autoDeleteBreakScript>().AbsorbVelocity(c.relativeVelocity);
                }
                Destroy(gameObject);
            }
        }
        if (readyForFood)
        {
            if (c.transform.tag == "Finished Food Item" || c.transform.name == "Fantastic Fowl Sandwich" || c.transform.name == "Happys Deluxe" || c.transform.name == "Poppin Pork Sandwich")
            {
                // Food beyond the last position is ignored, so the plate holds at most
                // foodPositions.Length items.
                if (foodIndex < foodPositions.Length)
                {
                    Rigidbody r = c.transform.GetComponent<Rigidbody>();
                    if (r != null)
                    {
                        BoxCollider bx = c.transform.GetComponent<BoxCollider>();
                        MeshCollider mx = c.transform.GetComponent<MeshCollider>();
                        if(bx != null)
                        {
                            bx.enabled = false;
                        }
                        if(mx != null)
                        {
                            mx.enabled = false;
                        }
                        // Disabling the colliders and physics stops the food from falling or
                        // colliding while it is eased onto the plate.
                        r.isKinematic = true;
                        r.useGravity = false;
                        currentFood = c.transform.gameObject;
                        isLerp = true;
                        foodItems.Add(c.transform.name);
                        c.transform.parent = transform;
                        // Clearing the tag means the item no longer matches the tag test in later
                        // collisions.
                        c.transform.tag = "Untagged";
                    }
                }
            }
        }
    }
    private void Update()
    {
        if (isLerp)
        {
            // With t = deltaTime * 10, each frame covers a share of the remaining gap. Movement
            // stops when the 0.3 second window ends, wherever the item is at that moment.
            currentFood.transform.position = Vector3.Slerp(currentFood.transform.position, foodPositions[foodIndex].transform.position, Time.deltaTime * 10);
            currentFood.transform.rotation = Quaternion.Slerp(currentFood.transform.rotation, foodPositions[foodIndex].transform.rotation, Time.deltaTime * 10);
            lerptimer -= Time.deltaTime;
        }
        // Resets the window and moves on to the next food position, ready for the next accepted
        // item.
        if(lerptimer <= 0)
        {
            isLerp = false;
            lerptimer = 0.3f;
            foodIndex++;
        }
    }
}
