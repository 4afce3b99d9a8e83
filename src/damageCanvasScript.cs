using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Damage overlay that removes itself 1.5 seconds after it spawns.
/// </summary>
public class damageCanvasScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SelfDestruct());
    }

    IEnumerator SelfDestruct()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
