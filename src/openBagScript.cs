/*
 * Represents an opened bag that accepts finished food dropped into it, up to seven items placed at
 * fixed stack positions. Each accepted item is frozen, shrunk, parented to the bagging system's
 * current bag and recorded, by name without "(Clone)", in the bagging system's food list. The bag
 * also plays a sound, shakes, shows floating text and updates the optional screen and a bagged
 * total.
 */
using GameManagement;
using UnityEngine;

public class openBagScript : MonoBehaviour
{
    [SerializeField] AudioClip[] bagsounds;
    AudioSource source;
    baggingSystemScript baggingSystem;
    int index;
    [SerializeField] Transform[] stackPositions;
    Animator anim;
    public baggedItemsScreen screen;

    #region Unity Functions
    private void Start()
    {
        baggingSystem = GetComponentInParent<baggingSystemScript>();
        source = GetComponent<AudioSource>();
        // A random clip plays once as soon as the bag appears.
        source.clip = bagsounds[Random.Range(0, bagsounds.Length)];
        source.Play();
        anim = GetComponent<Animator>();
    }

    private void OnCollisionEnter(Collision c)
    {
        // index counts items already placed, so slots 0 through 6 accept items and stackPositions
        // needs at least seven entries; once full, every collision, food or not, shows the popup.
        if (index <= 6)
        {
            if(c.transform.tag == "Finished Food Item") {
                string cloneText = c.transform.name;
                string removeText = "(Clone)";
                string final = cloneText.Replace(removeText, "");
                baggingSystem.foodItems.Add(final);
                // Sorting after each add keeps the list alphabetical whatever order items were
                // bagged in.
                baggingSystem.foodItems.Sort();

                    Rigidbody rb = c.transform.GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.useGravity = false;
                    // Disabling the collider stops the bagged item from colliding again.
                    c.transform.GetComponent<BoxCollider>().enabled = false;

                    c.transform.parent = baggingSystem.currentBag.transform;
                    c.transform.position = stackPositions[index].position;
                    c.transform.rotation = Quaternion.identity;
                    // Halves the current scale, for example (1,1,1) becomes (0.5,0.5,0.5).
                    c.transform.localScale -= c.transform.localScale / 2;
                    index++;

                    source.clip = bagsounds[Random.Range(0, bagsounds.Length)];
                    source.Play();

                    anim.SetTrigger("Shake");
                    // AddText and the screen receive the object's real name, which still carries
                    // "(Clone)"; only the list entry is stripped.
                    AddText(c);
                    screen?.AddItem(c.transform.gameObject.name);
                    progressManager.instance.totalBagged += 1;
            }
        }
        else
        {
            UtilityScript.ContextPopup("Bagging", "It's too full!");
        }
    }
    #endregion

    void AddText(Collision c)
    {
        // Finished sandwiches are matched by substring, other foods by exact name, so a food whose
        // name differs from these strings gets no floating text.
        if (c.transform.name.Contains("Happys Deluxe"))
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Burger Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if (c.transform.name == "Fries(Clone)")
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Fries Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if(c.transform.name == "Salmon Nuggets(Clone)")
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Nugs Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if (c.transform.name.Contains("Poppin Pork Sandwich"))
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Pork Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if (c.transform.name.Contains("Fantastic Fowl Sandwich"))
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Chicken Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if(c.transform.name == "Soft Drink(Clone)")
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Soft Drink Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if(c.transform.name == "Shake(Clone)")
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Shake Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if (c.transform.name == "Cookie")
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Cookie Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }

        if (c.transform.name == "Hot Pie")
        {
            Instantiate(Resources.Load<GameObject>("Floating Text/Hot Pie Name Particle"), transform.position + transform.up * 0.65f, Quaternion.identity);
        }
    }
}
