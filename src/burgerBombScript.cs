/*
 * Equippable bomb. Using it while equipped and unpaused toggles armed; arming swaps the indicator
 * lights, retags the bomb and forces the player to throw it. Update can only arm the bomb and then
 * starts a five-second countdown, while ForceExplosion starts one directly. When the countdown
 * ends, everything within 7 units is hit: RayFire objects take damage, rigidbodies are pushed, the
 * player loses health, and IExplodable objects are notified, after which the bomb destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InControl;
using RayFire;

public class burgerBombScript : MonoBehaviour, IUsable
{
    public bool usable { get; set; }
    public bool isBeingUsed { get; set; }
    InputDevice id;

   
    public bool armed;
    [SerializeField]
    AudioClip[] explosionSounds;
    [SerializeField]
    AudioClip countdown;
    [SerializeField]
    AudioSource idleTick;
    [SerializeField]
    MeshRenderer[] indicators;
    [SerializeField]
    AudioSource countdownSound;
    [SerializeField]
    AudioSource armSound;
    [SerializeField]
    AudioSource explosionSound;
    AudioSource source;
    ParticleSystem particle;
    Rigidbody rb;
    bool attached;
    public bool noDamage;
    Coroutine bomb;
    public void OnEquip()
    {
        usable = true;
    }

    /// <summary>
    /// Restarts the idle tick when the object is enabled while still armed.
    /// </summary>
    void OnEnable()
    {
        if (armed == true)
            idleTick.Play();
    }

    public void OnThrow()
    {
        usable = false;
    }
    public void Usage()
    {
        if (usable && newPlayerInteraction.instance.isEquipping == false && newPlayerInteraction.instance.isEquipFromInventory == false && newPlayerInteraction.instance.equipManual == false)
        {
            if (playerFunctionHelper.instance.playerIsPaused == false && Time.timeScale > 0)
            {
                armed = !armed;
                armSound.Play();

                if (armed == true)
                {
                    idleTick.Play();
                    indicators[0].enabled = false;
                    indicators[1].enabled = true;
                    transform.tag = "NO";
                    newPlayerInteraction.instance.ForceThrow();
                }

                if (armed == false)
                {
                    idleTick.Stop();
                    indicators[0].enabled = true;
                    indicators[1].enabled = false;
                    transform.tag = "Crafted Item";
                }
           
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponentInChildren<AudioSource>();
        particle = GetComponentInChildren<ParticleSystem>();
        rb = GetComponent<Rigidbody>();
       
    }

    // Update is called once per frame
    void Update()
    {
        // This path calls Usage only while unarmed, so it can arm but never disarm. The countdown
        // starts only if Usage actually armed the bomb, which it skips while the player is
        // equipping.
        id = InputManager.ActiveDevice;
        if (inputManager.instance.GetKeyDown(KeybindingActions.Use) || id.Action3.WasReleased)
        {
            if (newPlayerInteraction.instance.equipManual == false)
            {
                if (usable)
                {
                    if (playerFunctionHelper.instance.playerIsPaused == false && Time.timeScale > 0)
                    {
                        if (armed == false)
                        {
                            Usage();
                            if (armed == true)
                                bomb = StartCoroutine(CountDown());
                        }
                        
                       

                    }
                }
            }

        }
    }

    public void ForceExplosion()
    {
        bomb = StartCoroutine(CountDown());
    }

    public void StopBomb()
    {
        StopCoroutine(bomb);
    }

    IEnumerator CountDown()
    {
        idleTick.Stop();
        countdownSound.Play();
        yield return new WaitForSeconds(5);
       

        explosionSound.clip = explosionSounds[Random.Range(0, explosionSounds.Length)];
        // The sound and, further down, the particle system are detached so they keep playing after
        // this object is destroyed.
        explosionSound.transform.parent = null;
        explosionSound.Play();
        particle.Play();
    

        // Radius 7 selects what is hit, but the explosion force below reaches only 5, so
        // rigidbodies between 5 and 7 units get no push.
        foreach (Collider col in Physics.OverlapSphere(transform.position, 7))
        {
            Component clect = col;
            burgerBombScript bbs = clect.GetComponentInParent<burgerBombScript>();          //Self detection, obviously you don't want to destroy the burger bomb object, if it hasn't gone off yet.

            // This bomb's own collider finds this script too; Destroy takes effect at the end of
            // the frame, so the loop still finishes. Other bombs in range are removed without
            // exploding.
            if (bbs != null)
            {
                Destroy(bbs.transform.gameObject);
            }


            RayfireRigid rb = clect.GetComponent<RayfireRigid>();


            if (rb != null && rb.transform.gameObject.layer != 29) //29 = Car layer
            {

                // 50001 damage is applied in one hit; demolition follows only when the damage has
                // reached maxDamage and rootParent is set.
                rb.ApplyDamage(50001, transform.position);

                if (rb.damage.currentDamage >= rb.damage.maxDamage)       //There was an issue with RayfireRigids being able to be deleted BEFORE they hit maxdamage, they would remain permenantly cracked, but never break. Hopefully this fixes it.
                {

                    if (rb.rootParent)
                    {

                        rb.Demolish();
                    }
                }
               

                
            }
            Rigidbody rigid = clect.GetComponent<Rigidbody>();
            if (rigid != null)
            {
                rigid.AddExplosionForce(1500, transform.position, 5);
            }


            // The player is found by object name; noDamage skips the health loss.
            if(clect.transform.name == "Main Character")
            {
                if(noDamage == false)
                {
                playerHudScript.instance.RemoveHealth(3, "normal");
                }
            }


            IExplodable explosion = clect.transform.GetComponent<IExplodable>();
            if (explosion != null)
            {
                explosion.OnExplosion();
            }
        }
        particle.transform.parent = null;
        Destroy(gameObject); //Destroys the BIG BURGER bomb object.






    }
}
