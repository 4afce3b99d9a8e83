/*
 * Destroys the whole hierarchy this object belongs to, starting at its root.
 */
using UnityEngine;

public class killUIScript : MonoBehaviour {
    public void Die() {
        Destroy(transform.root.gameObject);
    }
}
