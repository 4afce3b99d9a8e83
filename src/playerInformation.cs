using UnityEngine;

/// <summary>
/// Holds no data or behaviour; both methods are empty.
/// </summary>
public class playerInformation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
