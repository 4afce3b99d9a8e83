/*
 * Asset, creatable from the Create menu, holding a list of text lines, a list of float timings and
 * a single preTiming value.
 */
using UnityEngine;

[CreateAssetMenu]
public class subtitleScript : ScriptableObject
{
    [TextArea]
    [SerializeField] public System.Collections.Generic.List<string> lines;

    [SerializeField] public System.Collections.Generic.List<float> timingSeconds;

    [SerializeField] public float preTiming;
}
