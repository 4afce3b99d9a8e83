using System.Collections;
using UnityEngine;

/// <summary>
/// Swaps the scene from its simulation look to reality when the player snaps out of it (eating
/// drowsy food): the simulation objects go and the reality objects appear, once.
/// </summary>
public class focusManagerScript : MonoBehaviour
{
    public static focusManagerScript instance;

    [SerializeField] GameObject[] simulationObjects;
    [SerializeField] GameObject[] realityObjects;
    // One second, the same delay as the post-processing warp's switch to reality.
    [SerializeField] float switchDelay = 1f;

    bool switched;

    void Awake()
    {
        instance = this;
    }

    public void InitializeSwitch()
    {
        if (switched)
        {
            return;
        }
        switched = true;
        StartCoroutine(Switch());
    }

    IEnumerator Switch()
    {
        yield return new WaitForSeconds(switchDelay);
        foreach (GameObject g in simulationObjects)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in realityObjects)
        {
            g.SetActive(true);
        }
    }
}
