/*
 * Assigns the configured physic material to the sphere collider on start.
 */
using UnityEngine;

public class dodgeballScript : MonoBehaviour
{
    [SerializeField] private PhysicMaterial mat;
    private void Start()
    {
        gameObject.GetComponent<SphereCollider>().material = mat;
    }
}
