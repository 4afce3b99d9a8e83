/*
 * Gives each worm a random roll about its local z axis at start, from 0 to 359 degrees.
 */
using UnityEngine;

public class wormScript : MonoBehaviour
{
    void Start()
    {
        transform.Rotate(new Vector3(0,0, Random.Range(0, 360)));
    }   
}
