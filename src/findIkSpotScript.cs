using UnityEngine;

/// <summary>
/// Connects the LookAtIK component on this object once, when the object starts.
/// </summary>
public class findIkSpotScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Throws if no LookAtIK component sits on the same GameObject.
        GetComponent<RootMotion.FinalIK.LookAtIK>().Connect();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
