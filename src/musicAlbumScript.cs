using UnityEngine;

/// <summary>
/// A physical CD; the stereo loads the album it carries when the disc is dropped into it.
/// </summary>
public class musicAlbumScript : MonoBehaviour
{
    [SerializeField] public musicAlbum album;
}
