/*
 * Drives a security guard's walk animation and a scripted exit from the level. StartSeq sends the
 * guard's NavMeshAgent toward a target object and starts seq. While he moves, Update sets the
 * animator's Walk flag from his velocity and plays clip1 once he comes within 2 units of the
 * target. Separately, seq saves progress, shows a loading screen, fades all audio and loads the
 * next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class secGuardAIBurgerBarn : MonoBehaviour
{

    Animator anim;

    UnityEngine.AI.NavMeshAgent agent;

    [SerializeField]
    GameObject pos;

    public bool hasTalked;

    [SerializeField]
    AudioSource clip1;
    [SerializeField]
    AudioSource clip2;

    [SerializeField]
    KinematicCharacterController.KinematicCharacterMotor motor;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {

        // Walk is on whenever the agent has any velocity at all, including while it slows down
        // near the target.
        if (agent.velocity.sqrMagnitude > 0)
        {
            anim.SetBool("Walk", true);
        }
        else
        {
            anim.SetBool("Walk", false);
        }

        // hasTalked makes this a one-time event: clip1 plays on the first frame the guard is
        // within 2 units, and never again.
        if (Vector3.Distance(transform.position, pos.transform.position) <= 2 && !hasTalked)
        {
            hasTalked = true;
            clip1.Play();
        }

    }

    /// <summary>
    /// The timings add up: after 5.66 s, lastScene is set to "Sewers" and saved, and the loading
    /// screen is created. The fade starts 3 s later, and the scene load follows 3 s after that,
    /// about 11.66 s after StartSeq.
    /// </summary>
    IEnumerator seq()
    {
        yield return new WaitForSeconds(5.66f);
        progressManager.instance.lastScene = "Sewers";
        progressManager.instance.SaveData();
        Instantiate(Resources.Load("UI/Loading Screen"));
        yield return new WaitForSeconds(3);
        StartCoroutine(VolFade());
        yield return new WaitForSeconds(3);
        SceneManager.LoadSceneAsync("Flashback Surgery");
    }

    IEnumerator VolFade()
    {
        // AudioListener.volume is global, so all game audio fades. Each step lowers it by that
        // frame's deltaTime, which takes it from 1 to 0 in roughly one second. Nothing here
        // restores it.
        while (AudioListener.volume > 0)
        {
            yield return new WaitForSeconds(.01f);
            AudioListener.volume -= Time.deltaTime;
        }
    }

    public void StartSeq()
    {
        agent.SetDestination(pos.transform.position);
        StartCoroutine(seq());
    }
}
