using UnityEngine;

/// <summary>
/// One-shot trigger that reveals the sewer antagonist and switches it to slasher behaviour.
/// </summary>
public class sewerHappyTrigger : MonoBehaviour
{
    [SerializeField] GameObject sewerH;
    [SerializeField] antagonistAI sewerHappy;
    bool hashap;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            // Set first so that re-entering the trigger never reruns the reveal.
            hashap = true;
            sewerH.SetActive(true);
            sewerHappy.behavior = antagonistAI.States.slasher;
        }
    }
}
