using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scatters random trash objects around, moving its own position after each one.
/// </summary>
public class trashSpreaderScript : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> trash;

    public int minAmount;
    public int maxAmount;

    public bool underwater;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(slow());
    }

    IEnumerator slow()
    {
        // The bound is rerolled every pass, so the final count is not a single fixed draw between
        // min and max.
        for (int i = 0; i < Random.Range(minAmount, maxAmount); i++)
        {
            yield return new WaitForSeconds(.01f);
            GameObject g = Instantiate(trash[Random.Range(0, trash.Count)], transform.position, Quaternion.identity);
            Rigidbody rb = g.GetComponent<Rigidbody>();

            //rotate all objects
            g.transform.rotation = Random.rotation;

            //secret 3d mode
            if (rb != null)
            {
                // In the dream scene items float without gravity after a random push of up to 15.
                if (SceneManager.GetActiveScene().name == "Dream Scene")
                {
                    rb.useGravity = false;
                    rb.AddForce(Random.insideUnitSphere * 15);
                }


                if (underwater)
                {
                    rb.useGravity = false;
                    // Clears the root tag on underwater items, so tag checks such as the trash
                    // bin's ignore them.
                    rb.transform.root.tag = "Untagged";
                }
            }
            itemImpactScript iIS = g.transform.GetComponent<itemImpactScript>();

            if (iIS != null)
            {
                iIS.enabled = false; //disable the impact script so the spread objects don't react to landing
            }

            trashItemScript tIS = g.transform.GetComponent<trashItemScript>();
            if (tIS != null)
            {
                Destroy(tIS); //if the object has a trash script, destroy it so it doesnt delete itself immediately
            }

            //move for next object
            if (SceneManager.GetActiveScene().name == "Dream Scene" || SceneManager.GetActiveScene().name == "Break_Room")
            {
                // Small steps with vertical drift in the dream and break room scenes, wider flat
                // steps of up to 16 elsewhere.
                transform.position += new Vector3(Random.Range(-6f, 6f), Random.Range(-3, 3), Random.Range(-6f, 6f));
            }
            else
            {
                transform.position += new Vector3(Random.Range(-16f, 16f), 0, Random.Range(-16f, 16f));
            }
        }


    }
}
