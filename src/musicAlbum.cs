using UnityEngine;

[System.Serializable] [CreateAssetMenu]
public class musicAlbum : ScriptableObject
{
    //holds title to "album"/"music collection", to use for stereo system

    [SerializeField] public string albumTitle;
    /// <summary>
    /// songTitles and songs are separate arrays, so entry i of each must refer to the same track.
    /// </summary>
    [SerializeField] public string[] songTitles;
    [SerializeField] public AudioClip[] songs;

    [SerializeField] private Texture albumArt;
}
