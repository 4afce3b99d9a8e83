using UnityEngine;

/// <summary>
/// Puts the object back at its start point when its speed exceeds about 31.6 units per second, a
/// squared speed of 1000.
/// </summary>
public class standaloneOffMapDetectorScript : MonoBehaviour
{
    Rigidbody rb;
    Vector3 spawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        spawnPoint = transform.position;
    }

    // Update is called once per frame
    void Update() {
        if (rb.velocity.sqrMagnitude > 1000f) {
            rb.velocity = Vector3.zero;
            transform.position = spawnPoint;
        }
    }
}
