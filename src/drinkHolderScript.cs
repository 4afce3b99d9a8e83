/*
 * Accepts finished soft drinks that enter its trigger, snaps each into the next slot, and records
 * its name on the parent bagging system.
 */
using UnityEngine;

public class drinkHolderScript : MonoBehaviour
{

    public int drinkIndex;
    [SerializeField] GameObject[] drinkPos;
    baggingSystemScript bs;
    void Start()
    {
        bs = GetComponentInParent<baggingSystemScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Finished Food Item")
        {
            if (other.transform.name == "Soft Drink(Clone)")
            {
                // Slots 0 to 3 are filled in order, so at most four drinks are taken; this script
                // only ever raises drinkIndex.
                if (drinkIndex <= 3)
                {
                    Rigidbody rb = other.transform.GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.useGravity = false;
                    // Clearing the tag stops the same drink from being accepted twice.
                    other.transform.tag = "Untagged";
                    other.transform.rotation = Quaternion.identity;
                    other.transform.parent = transform;
                    other.transform.position = drinkPos[drinkIndex].transform.position;
                    drinkIndex++;
                    bs.drinkItems.Add(other.transform.name);

                }
            }
        }
    }
}
