using TMPro;
using UnityEngine;

/// <summary>
/// Generates which pieces of artwork should show up on each frame.
/// </summary>
public class artworkManagerScript : MonoBehaviour
{
    [Header("Reference Information")]
    [SerializeField] private TextMeshProUGUI[] firstNameFields;
    [SerializeField] private TextMeshProUGUI[] lastNameFields;
    [SerializeField] private TextMeshProUGUI[] pieceNameFields;
    [SerializeField] private MeshRenderer[] artFrames;
    [SerializeField] private MeshRenderer[] verticalArtFrames;
    [Header("Art Pieces")]
    [SerializeField] private Material[] artwork;
    [SerializeField] private Material[] verticalArtwork;
    // Start is called before the first frame update
    void Start()
    {
        GenerateArtworkInformation();
    }

    private void GenerateArtworkInformation()
    {
        // Each frame draws on its own, so the same piece can show up on more than one frame.
        for (int f = 0; f < artFrames.Length; f ++)
        {
            //Set Artwork
            var mats = artFrames[f].materials;
            mats[2] = artwork[Random.Range(0, artwork.Length)];
            artFrames[f].materials = mats;
        }
        for (int f = 0; f < verticalArtFrames.Length; f++)
        {
            //Set Artwork
            var mats = verticalArtFrames[f].materials;
            mats[2] = verticalArtwork[Random.Range(0, verticalArtwork.Length)];
            verticalArtFrames[f].materials = mats;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
