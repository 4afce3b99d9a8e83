/*
 * Plays a one-shot glitch scare. StartScare marks the scare as having happened and runs a
 * coroutine that triggers the HUD glitch, plays a random clip and enables every listed desaturate
 * effect for 3.8 seconds, then glitches again and turns them off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Kalagaan.POFX;

public class simGlitchScareSystem : MonoBehaviour, IScary
{
    #region Declares
    [SerializeField] private POFX_Desaturate[] des;

    public bool broken;

    public bool hasHappened { get; set; }

    private AudioSource source;

    [SerializeField] private AudioClip[] clips;


    #endregion


    #region MonoBehaviours
    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    #endregion

    #region Methods

    public void StartScare()
    {
        hasHappened = true;
        StartCoroutine(SimBreak());
    }

    IEnumerator SimBreak()
    {
        playerHudScript.instance.GlitchNow();
        // The int overload of Random.Range excludes its upper bound, so with three clips the index
        // is 0, 1 or 2.
        source.clip = clips[Random.Range(0, clips.Length)];
        source.Play();
        foreach (POFX_Desaturate d in des) { d.m_enable = true; }
        yield return new WaitForSeconds(3.8f);
        playerHudScript.instance.GlitchNow();

        foreach (POFX_Desaturate d in des) { d.m_enable = false; }

    }


    #endregion
}
