/*
 * The first time the Main Character enters this trigger, spawns a tutorial popup prefab and can
 * also activate other objects. At start the trigger destroys itself if FileBasedPrefs already
 * marks that tutorial number as seen.
 */
using UnityEngine;

public class tutorialTriggerScript : MonoBehaviour
{
    [SerializeField]
    GameObject tutorial;
    private int tutorialNumber;

    private bool hashap;

    public bool enablesOtherTutorial;
    [SerializeField]
    GameObject[] otherTutorial;

    void Start()
    {
        tutorialNumber = tutorial.GetComponent<tutorialScript>().tutorialNumber;

        if (FileBasedPrefs.GetInt("Tutorial" + tutorialNumber, 0) == 1)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            if (!hashap)
            {
                // Set before spawning so that later entries into the trigger do not spawn a second
                // popup.
                hashap = true;
                Instantiate(tutorial);

                if (enablesOtherTutorial)
                {
                    foreach (GameObject g in otherTutorial)
                    {
                        g.SetActive(true);
                    }
                }
            }
        }
    }
}
