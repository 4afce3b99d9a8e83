/*
 * Holds a per-instance integer, pipeCount, that can be set in the Inspector.
 */
using UnityEngine;

public class missingPipeScript : MonoBehaviour
{
    public int pipeCount;
}
