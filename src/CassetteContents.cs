/*
 * Asset pairing an audio clip with its in-game cassette title.
 */
using UnityEngine;
[CreateAssetMenu]
public class CassetteContents : ScriptableObject
{
    public AudioClip clip;
    public string inGameCassetteTitle;
}
