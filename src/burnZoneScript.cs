using UnityEngine;

public class burnZoneScript : MonoBehaviour
{
    public float burnRate;
    float burnMem;
    public bool instant;
    // Start is called before the first frame update
    void Start()
    {
        // As in burnSurfaceScript, a zero rate falls back to 1.25 s for every tick.
        burnMem = burnRate;
        if(burnMem == 0)
        {
            burnMem = 1.25f;
            burnRate = 1.25f;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            burnRate -= Time.deltaTime;
            if(burnRate <= 0)
            {
                burnRate = burnMem;
                playerHudScript.instance.RemoveHealth(1, "burn");
            }
        }
    }
    /// <summary>
    /// Any collider leaving resets the timer, not only the player.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        burnRate = burnMem;
    }
    private void OnTriggerEnter(Collider other)
    {
        // Instant zones also hit once on entry, on top of the timed ticks.
        if(other.transform.name == "Main Character" && instant == true)
        {
            playerHudScript.instance.RemoveHealth(1, "burn");
        }
    }
}
