using UnityEngine;

public class eatTriggerCharlie : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sends Evil Charlie to nap only when the bowl is full and he is currently seeking food; any
    /// other behavior is left unchanged.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        if (other.transform.name == "Evil Charlie") {
            if (charlieFoodBowlTrigger.instance.fullBowl == true && evilCharlieAI.instance.behavior == evilCharlieAI.Behaviors.seekfood) {
                evilCharlieAI.instance.SwitchBehavior(evilCharlieAI.Behaviors.naptime);
            }
        }
    }
}
