using UnityEngine;

public class day1roadblocks : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Roadblocks exist only before day 1; any later day removes them on load.
        if(progressManager.instance.currentDay >= 1)
        {
            Destroy(gameObject);
        }
    }
}
