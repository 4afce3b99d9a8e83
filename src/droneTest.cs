/*
 * Each frame the drone turns to face the main camera and pushes forward when a ray of up to 7
 * units toward the camera first hits Main Character. It also pushes up or down when something lies
 * within 2 units below or above it.
 */
using UnityEngine;

public class droneTest : MonoBehaviour
{
    private Rigidbody rb;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        if(Physics.Raycast(transform.position, Camera.main.transform.position - transform.position,out RaycastHit hits, 7))
        {
            if(hits.transform.name == "Main Character")
            {
                rb.AddForce(transform.forward * 8);
            }
        }
        if (Physics.Raycast(transform.position, -transform.up, out RaycastHit hit, 2))
        {
            rb.AddForce(Vector3.up * 15);
        }
        if (Physics.Raycast(transform.position, transform.up, out RaycastHit hit2, 2))
        {
            rb.AddForce(-Vector3.up * 15);
        }
        transform.LookAt(Camera.main.transform.position);
    }
}
