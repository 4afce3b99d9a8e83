/*
 * Acts as a lever that forces the linked final assembly's burger to explode, then refuses further
 * pulls for 2.5 seconds.
 */
using UnityEngine;

using GameManagement;

public class destroyAssemblyScript : MonoBehaviour, ICrosshair, IInteractive
{
    [SerializeField] private finalAssemblySystem assembly;

    private float timer;
    private bool canPull;
    private Animator anim;
    private AudioSource source;

    public void Interact()
    {
        if (canPull)
        {
            canPull = false;
            source.Play();
            anim.SetTrigger("Pull");
            assembly.ForceBurgerExplode();
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        timer = 2.5f;
        canPull = true;
        anim = GetComponent<Animator>();
        source = GetComponentInChildren<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer runs only during the cooldown. When it reaches zero the lever re-arms, and the
        // timer resets to 2.5 for the next pull.
        if (!canPull)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0)
        {
            canPull = true;
            timer = 2.5f;
        }
    }
}
