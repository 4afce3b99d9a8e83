/*
 * Gives a physics item temperature states driven by the cold and hot flags. Update runs freeze,
 * thaw and burn timers. Freezing tints the item blue; burning tints it grey and demolishes it
 * through RayfireRigid when it is breakable. FixedUpdate damps motion and turns off gravity while
 * the item is submerged. A fast hit on any limb of a PuppetMaster ragdoll kills that ragdoll. Item
 * abilities come from the assigned immersiveItem asset. The cached components are fetched in
 * Start, so Burn or Explode called before Start finds them null.
 */
using UnityEngine;
using RootMotion.Dynamics;
using RayFire;

[RequireComponent(typeof(AudioSource))]
public class immersiveItemScript : MonoBehaviour, IImmersiveItem
{
    [SerializeField] immersiveItem itemRef;
    public immersiveItem item { get { return itemRef; } }
    public bool cold;
    [HideInInspector] public bool frozen;
    public bool hot;
    [HideInInspector] public bool burnt;
    public bool submerged;
    [SerializeField] public AudioClip[] breakSounds;

    /// <summary>
    /// Each timer counts down from 20 seconds while its condition holds and refills toward 20 when
    /// the condition stops.
    /// </summary>
    [HideInInspector] public float freezeTimer;
    [HideInInspector] public float thawTimer;
    [HideInInspector] public float burnTimer;

    MeshRenderer rend;
    RayfireRigid rigid;
    Rigidbody rb;
    AudioSource source;

    public void Burn()
    {
        if (itemRef.canBurn == true)
        {
            burnt = true;
            rend.material.SetColor("_Color", Color.grey);
            if (itemRef.isBreakable == true)
            {
                rigid.Demolish();
            }
        }
    }

    public void Freezable()
    {
        if (itemRef.isFreezable == true)
        {
            frozen = true;
            rend.material.SetColor("_Color", Color.blue);
        }
    }

    public void Unfreeze()
    {
        frozen = false;
        rend.material.SetColor("_Color", Color.white);
    }

    public void Liquid()
    {
        if (itemRef.hasLiquidVolume == true)
        {
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        // GetComponentInParent finds the ragdoll controller from whichever child collider was
        // struck.
        PuppetMaster pm = c.transform.GetComponentInParent<PuppetMaster>();
        if(pm != null)
        {
            // A squared speed above 5 means a relative speed above about 2.24 units per second,
            // checked without a square root.
            if (c.relativeVelocity.sqrMagnitude > 5)
            {
                pm.Kill();
            }
        }
    }

    public void Explode()
    {
        // Pushes this item with force 500 from its own position, with a radius of 5.
        rb.AddExplosionForce(500, transform.position, 5f);
    }

    public void Spoil()
    {
        if (itemRef.canSpoil == true)
        {
            switch (itemRef.itemType)
            {
                case immersiveItem.ItemType.organic:
                    break;
                default:
                    break;
            }
        }
    }

    void Start()
    {
        freezeTimer = 20;
        burnTimer = 20;
        thawTimer = 20;
        rend = GetComponent<MeshRenderer>();
        source = GetComponent<AudioSource>();
        rigid = GetComponent<RayfireRigid>();
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        TemperatureDetection();
    }

    private void FixedUpdate()
    {
        if(submerged == true)
        {
            // Below a speed of 0.5 (0.25 squared), no damping is applied and gravity keeps its
            // current setting. Above it, the counter-force is twice the velocity: a velocity of
            // (0,-3,0) gets a force of (0,6,0). Spin is opposed by the angular velocity divided by
            // 4.5.
            if (rb.velocity.sqrMagnitude > 0.25f)
            {
                rb.useGravity = false;
               Vector3 dampen = -rb.velocity;
               dampen *= 2;
                rb.AddForce(dampen);
                Vector3 dampen2 = -rb.angularVelocity;
                dampen2 /= 4.5f;
                rb.AddTorque(dampen2);
            }
        }
        // Gravity is restored on every physics step while the item is not submerged.
        if(submerged == false)
        {
            rb.useGravity = true;
        }
    }

    private void TemperatureDetection()
    {
        // While cold, the freeze timer drains at one per second and burn progress recovers at two
        // per second. A constant cold source freezes the item after 20 s, then the timer resets.
        // If the item is not freezable, the cycle simply repeats.
        if (cold == true && frozen == false)
        {
            if (burnTimer < 20)
            {
                burnTimer += Time.deltaTime * 2;
            }
            freezeTimer -= Time.deltaTime;
            if (freezeTimer <= 0)
            {
                Freezable();
                freezeTimer = 20;
            }
        }
        else
        {
            // When not cold, or already frozen, freeze progress decays back at one per second.
            if (freezeTimer < 20)
            {
                freezeTimer += Time.deltaTime;
            }
        }
        // Thawing takes 20 s, or 10 s when the item is also hot. The timer then resets and
        // Unfreeze restores the white tint.
        if (frozen == true)
        {
            if (hot == false)
            {
                thawTimer -= Time.deltaTime;
            }
            else
            {
                thawTimer -= Time.deltaTime * 2;
            }
            if (thawTimer <= 0)
            {
                frozen = false;
                thawTimer = 20;
                Unfreeze();
            }
        }
        // Heat drains the burn timer at one per second and undoes freeze progress at two per
        // second, so 20 s of heat burns the item. Once burnt, the item is no longer checked here.
        if (hot == true && burnt == false)
        {
            if (freezeTimer < 20)
            {
                freezeTimer += Time.deltaTime * 2;
            }
            burnTimer -= Time.deltaTime;
            if (burnTimer <= 0)
            {
                Burn();
                burnTimer = 20;
            }
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        int i = other.transform.gameObject.layer;
        switch (i)
        {
            case 24:

                break;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        int i = other.transform.gameObject.layer;
        switch (i)
        {
            case 24:

                break;
        }
    }
}
