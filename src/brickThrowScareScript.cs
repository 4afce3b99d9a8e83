/*
 * Scare that spawns three concrete bricks at throwPoint with random rotations, gives each a mass
 * of 3 and a push of 2400 along world +x, then marks the scare as happened.
 */
using UnityEngine;

public class brickThrowScareScript : MonoBehaviour, IScary
{

    [SerializeField]
    private GameObject throwPoint;
    public bool hasHappened { get; set; }
    public void StartScare()
    {
     
            for (int i = 0; i < 3; i++)
            {
            Rigidbody brick = Instantiate(Resources.Load<GameObject>("Objects/Concrete Brick"), throwPoint.transform.position, Random.rotation).GetComponent<Rigidbody>();
            brick.mass = 3;
            brick.AddForce(Vector3.right * 2400);
            }
            hasHappened = true;

        

        

    }
}
