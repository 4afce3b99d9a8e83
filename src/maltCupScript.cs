/*
 * A malt cup; its presence is what lets maltAssemblyScript capture an object. It holds the
 * ice-cream renderer and the three flavor materials that AddFlavor swaps in.
 */
using UnityEngine;

public class maltCupScript : MonoBehaviour, ICrosshair
{
    public bool hasVolume;

    [SerializeField]
    public GameObject volume;

    public string flavor;

    [SerializeField]
    public MeshRenderer iceCreamMesh;

    [SerializeField]
    public Material chocolate;

    [SerializeField]
    public Material strawberry;

    [SerializeField]
    public Material banana;
}
