/*
 * The first time the object named Main Character enters the trigger, the vent rigidbody is handed
 * to physics and kicked along this object's negative right axis with a kickPower impulse, with
 * smoke and a break sound.
 */
using UnityEngine;

public class breakableVentScript : MonoBehaviour
{
    [SerializeField] Rigidbody vent;
    [SerializeField] ParticleSystem ventSmoke;
    [SerializeField] AudioSource ventBreakSound;
    bool hashap;
    public float kickPower;
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && !hashap)
        {
            hashap = true;
            ventSmoke.Play();
            vent.useGravity = true;
            vent.isKinematic = false;
            ventBreakSound.Play();
            vent.AddForce(-transform.right * kickPower, ForceMode.Impulse);
        }
    }
}
