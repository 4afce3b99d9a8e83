using UnityEngine;

public class elevatorBendScript : MonoBehaviour
{
    [SerializeField] private Animator eleAnim;
    private bool hashap;
    [SerializeField] private AudioSource bendSound;
    // Start is called before the first frame update
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {}

    /// <summary>
    /// hashap makes the bend play only on the first entry by the object named Main Character.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "Main Character" && hashap == false) {
            hashap = true;
            eleAnim.SetTrigger("Bend");
            bendSound.Play();
        }
    }
}
