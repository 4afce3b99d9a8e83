/*
 * Teleports any object with a Rigidbody that enters this trigger to the scene object named
 * "Sender". The player's character motor is moved through SetPositionAndRotation with a random
 * facing and a HUD glitch, while other bodies just have their transform position set.
 */
using UnityEngine;
using KinematicCharacterController;

public class returnToSenderScript : MonoBehaviour
{
    GameObject sender;

    void Start()
    {
        sender = GameObject.Find("Sender");
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.GetComponent<Rigidbody>() != null)
        {
            if(other.transform.GetComponent<KinematicCharacterMotor>() != null)
            {
                other.transform.GetComponent<KinematicCharacterMotor>().SetPositionAndRotation(sender.transform.position, Random.rotation, true);
                playerHudScript.instance.GlitchNow();
            }
            else
            {
                other.transform.position = sender.transform.position;
            }
        }
    }
}
