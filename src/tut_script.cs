/*
 * A tutorial figure that exists only on day 1: two seconds after Start, it destroys itself if the
 * saved CurrentDay has any other value. Each frame it turns on the horizontal plane to face away
 * from the main character. OnSeen plays the Go animation, disables its collider and removes the
 * figure with a pop sound seven seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tut_script : MonoBehaviour {

    private Animator anim;
    private BoxCollider box;

    private int currentDay;

    private GameObject player;

    public AudioClip pop;

	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        box = GetComponent<BoxCollider>();
        StartCoroutine(StartDelay());
        player = GameObject.Find("Main Character");

	}

    void Update()
    {

        Vector3 direction = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);

        transform.LookAt(2 * transform.position - direction);
       

    }

    public void OnSeen()
    {
        anim.SetTrigger("Go");
        box.enabled = false;
        StartCoroutine(Kill());
    }

    IEnumerator Kill()
    {
        yield return new WaitForSeconds(7);
        AudioSource.PlayClipAtPoint(pop, transform.position, .3f);

        Destroy(this.gameObject);
    }

    IEnumerator StartDelay()
    {
        currentDay = FileBasedPrefs.GetInt("CurrentDay", 0);
        yield return new WaitForSeconds(2);

        if (currentDay != 1)
        {
            Destroy(this.gameObject);
        }
    }
    
}
