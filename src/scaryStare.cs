/*
 * Drives a LookAtIK weight in a coroutine. When the player is over 6 units away, the weight rises
 * three times as fast while the renderer is off screen and falls while it is seen. Within 6 units
 * it falls at half speed. The coroutine waits half a second, then ticks every 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;

public class scaryStare : MonoBehaviour
{
    [HideInInspector] [SerializeField] LookAtIK lookat;
    public bool visible;
    float distance;
    GameObject player;
    void Start()
    {
        lookat = transform.root.GetComponent<LookAtIK>();
        player = GameObject.Find("Main Character");
        StartCoroutine(Stare());
    }

    private void OnBecameVisible()
    {
        visible = true;
    }
    private void OnBecameInvisible()
    {
        visible = false;
    }

    IEnumerator Stare() //main enum
    {
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            distance = Vector3.Distance(player.transform.position, transform.position);
            if(distance > 6)
            {
                if(visible && lookat.solver.IKPositionWeight > 0)
                {
                    // Each tick steps by the current frame's deltaTime rather than by 0.1. The
                    // bound is checked before the step, so the weight can end slightly outside 0
                    // to 1.
                    lookat.solver.IKPositionWeight -= Time.deltaTime;
                }
                if(!visible && lookat.solver.IKPositionWeight < 1)
                {
                    lookat.solver.IKPositionWeight += Time.deltaTime*3;
                }
            }
            else
            {
                if(lookat.solver.IKPositionWeight > 0)
                {
                    lookat.solver.IKPositionWeight -= Time.deltaTime/2;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
}
