/*
 * Gives the billboard's renderer one material picked at random from the ads array on Start.
 */
using UnityEngine;

public class advertisingBillboardScript : MonoBehaviour
{
    [SerializeField] private Material[] ads;
    [SerializeField] private MeshRenderer rend;

    private void Start()
    {
        rend.material = ads[Random.Range(0, ads.Length)];
    }
}
