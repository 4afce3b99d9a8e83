/*
 * Switches a trap between set and snapped through three renderers: Interact on a snapped trap
 * plays its sound, shows renderer 1 and has duty_ratTraps check completion, while SnapTrap shows
 * renderers 0 and 2. Awake starts it set, so Interact does nothing until SnapTrap runs.
 */
using UnityEngine;
using GameManagement;

public class mouseTrapScript : MonoBehaviour, ICrosshair, IInteractive
{
    AudioSource source;
    bool set;
    [SerializeField]
    private MeshRenderer[] mesh;
    public void Interact()
    {
        if(!set)
        {
            source.Play();
            set = true;
            mesh[0].enabled = false;
            mesh[1].enabled = true;
            mesh[2].enabled = false;
            ResetTrap();
        }
    }

    public void SnapTrap()
    {
        set = false;
        mesh[0].enabled = true;
        mesh[1].enabled = false;
        mesh[2].enabled = true;
    }

    void Awake()
    {
        source = GetComponent<AudioSource>();
        set = true;
    }

    public void ResetTrap()
    {
        duty_ratTraps.instance.CheckComplete();
    }
}
