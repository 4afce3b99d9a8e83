/*
 * Caches the motor of the object named "Main Character" at Start. When an object of exactly that
 * name enters the trigger, it moves the character to teleportSpot's position and rotation through
 * that motor.
 */
using KinematicCharacterController;
using UnityEngine;

public class teleportTrigDream : MonoBehaviour
{
    [SerializeField] GameObject teleportSpot;

    private KinematicCharacterMotor motor;


    private void Start()
    {
        motor = GameObject.Find("Main Character").GetComponent<KinematicCharacterMotor>();
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character")
        {
            motor.SetPositionAndRotation(teleportSpot.transform.position, teleportSpot.transform.rotation);
        }
    }
}
