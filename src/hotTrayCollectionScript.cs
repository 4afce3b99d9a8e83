/*
 * Holds a food reference and, in Start, fetches its AudioSource and the hotTrayScript on itself or
 * a parent; Interact does nothing.
 */
using UnityEngine;

public class hotTrayCollectionScript : MonoBehaviour, ICrosshair, IInteractive
{

    [SerializeField]
    public GameObject food;

    private AudioSource source;

    private hotTrayScript hottray;

    public void Interact()
    {
    }

        // Start is called before the first frame update
        void Start()
    {
        source = GetComponent<AudioSource>();
        hottray = GetComponentInParent<hotTrayScript>();
    }
}
