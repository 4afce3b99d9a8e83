/*
 * Sends this NavMeshAgent to the dest object's position and, in parallel, plays three yells in
 * turn. screamtimer plays the clips at indices 2, 1 and 0, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class movehappyscript : MonoBehaviour
{
    [SerializeField]
    private GameObject dest;
    private UnityEngine.AI.NavMeshAgent agent;
    [SerializeField]
    private AudioSource happyYell;
    [SerializeField]
    private AudioClip[] happyYells;
    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>(); 
        agent.SetDestination(dest.transform.position);
        StartCoroutine(screamtimer());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator SceneChange()
    {
        yield return new WaitForSeconds(25);
    }

    /// <summary>
    /// Each integer Random.Range(5, 15) wait lasts 5 to 14 whole seconds, so the last yell plays
    /// between 15 and 42 seconds after Start; happyYells needs at least three clips.
    /// </summary>
    private IEnumerator screamtimer()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(5,15));
        happyYell.clip = happyYells[2];
        happyYell.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(5,15));
        happyYell.clip = happyYells[1];
        happyYell.Play();
        yield return new WaitForSeconds(UnityEngine.Random.Range(5,15));
        happyYell.clip = happyYells[0];
        happyYell.Play();
    }
}
