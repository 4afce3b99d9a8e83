using UnityEngine;

public class burnSurfaceScript : MonoBehaviour
{
    public float burnRate;
    float burnMem;

    // Start is called before the first frame update
    void Start()
    {
        burnMem = burnRate;
        // A zero rate falls back to 1.25 s for every tick.
        if(burnMem == 0)
        {
            burnMem = 1.25f;
            burnRate = 1.25f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionStay(Collision collision)
    {
        if(collision.transform.name == "Main Character")
        {
            // Counts down while touching: with burnRate 2, one health point is lost for every 2
            // seconds of contact.
            burnRate -= Time.deltaTime;
            if(burnRate <= 0)
            {
                burnRate = burnMem;
                playerHudScript.instance.RemoveHealth(1, "burn");
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        charlieEggScript egg = other.transform.GetComponent<charlieEggScript>();
        if(egg != null)
        {
            egg.Explode();
        }
    }
}
