using UnityEngine;

/// <summary>
/// Self-Destructs after hitting the ground.
/// </summary>
public class autoDeleteBreakScript : MonoBehaviour
{
    public bool broken;
    public float disappearTimer;
    // Start is called before the first frame update
    void Start()
    {
        broken = true;
    }

    private void OnEnable()
    {
        // Gives each fragment a random push of strength 25 to 30 as soon as it becomes active.
        GetComponent<Rigidbody>().AddForce(Random.insideUnitSphere*Random.Range(25f, 30f));
    }


    // Update is called once per frame
    void Update()
    {
        if (broken == true)
        {
            // Start sets broken, so the object is destroyed disappearTimer seconds after it
            // starts.
            disappearTimer -= Time.deltaTime;
            if (disappearTimer <= 0.0f)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void AbsorbVelocity(Vector3 vel)
    {
        // An impulse equal and opposite to vel, applied to the object's own Rigidbody.
        GetComponent<Rigidbody>().AddForce(-vel, ForceMode.Impulse);
    }
}
