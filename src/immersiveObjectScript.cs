/*
 * Applies the same cold, freeze, thaw and burn timer rules as immersiveItemScript, but breaks
 * objects itself in OnBroke rather than demolishing them. OnBroke plays a random break sound,
 * hides the mesh and spawns a particle prefab from Resources that matches the material. It pushes
 * the object if it is explosive, then destroys it half a second later. A collision breaks the
 * object when the squared relative speed reaches itemHealth. At half that threshold, a glass
 * object only shows a hit effect. Frozen or explosive objects ignore collisions entirely.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class immersiveObjectScript : MonoBehaviour
{
	[SerializeField] immersiveItem itemRef;
	public immersiveItem item { get { return itemRef; } }
	public bool cold;
	[HideInInspector] public bool frozen;
	public bool hot;
	[HideInInspector] public bool burnt;
	[SerializeField] AudioClip[] breakSounds;

	[HideInInspector] public float freezeTimer;
	[HideInInspector] public float thawTimer;
	[HideInInspector] public float burnTimer;

	MeshRenderer rend;
	AudioSource source;

    public void Burn()
    {
        if (itemRef.canBurn == true)
        {
            burnt = true;
            rend.material.SetColor("_Color", Color.grey);
            if (itemRef.isBreakable == true)
            {
                // A breakable object that burns goes through OnBroke, which checks isBreakable
                // again.
                OnBroke();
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

	public void Explode()
	{
		// Looks up the Rigidbody on every call instead of caching it.
		GetComponent<Rigidbody>().AddExplosionForce(500, transform.position, 5f);
	}

	public void Spoil()
    {
		if(itemRef.canSpoil == true)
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

	public void OnBroke()
    {
		if (itemRef.isBreakable == true)
		{
			// Needs at least one break sound and an AudioSource on this object. Destroying the
			// object after 0.5 s also ends the sound, so longer clips are cut short.
			source.clip = breakSounds[Random.Range(0, breakSounds.Length)];
			source.Play();
			// Hiding only the renderer makes the object look gone at once while its sound starts
			// playing.
			GetComponent<MeshRenderer>().enabled = false;
			// Organic and metal objects break without any particle effect.
			switch (itemRef.itemType)
			{
				case immersiveItem.ItemType.wood:
					Instantiate(Resources.Load("Particles/Wood Break"), transform.position, Quaternion.identity);
					break;
				case immersiveItem.ItemType.glass:
					Instantiate(Resources.Load("Particles/Glass Break"), transform.position, Quaternion.identity);
					break;
				case immersiveItem.ItemType.ceramic:
					Instantiate(Resources.Load("Particles/Ceramic Break"), transform.position, Quaternion.identity);
					break;
				case immersiveItem.ItemType.organic:
					break;
				case immersiveItem.ItemType.metal:
					break;
			}
			if (itemRef.hasLiquidVolume == true)
			{ this.Liquid(); }
			if (itemRef.explosive == true)
			{
				Explode();
			}
			StartCoroutine(DestroyDelay(0.5f));
		}
	}

    void Start()
    {
        freezeTimer = 20;
		burnTimer = 20;
		thawTimer= 20;
		rend = GetComponent<MeshRenderer>();
		source = GetComponent<AudioSource>();
	}

    void Update()
    {
        // Cold drains the freeze timer at one per second and freezes the object after 20 s.
        // Thawing takes 20 s, or 10 s while hot. Heat burns the object after 20 s. Each opposite
        // condition refills the other timer.
        if(cold == true && frozen == false)
        {
			if (burnTimer < 20)
			{
				burnTimer += Time.deltaTime * 2;
			}
			freezeTimer -= Time.deltaTime;
			if(freezeTimer <= 0)
            {
				Freezable();
				freezeTimer = 20;
			}
        }
        else
        {
			if (freezeTimer < 20)
			{
				freezeTimer += Time.deltaTime;
			}
		}
		if(frozen == true)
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

	void OnCollisionEnter(Collision col)
	{
		if (frozen == false && itemRef.explosive == false)
		{
			// itemHealth is compared with the squared speed. With itemHealth 25, a hit at 5
			// units/s or faster breaks the object. From 12.5 (about 3.54 units/s), a glass object
			// spawns a hit particle at the first contact point.
			if (col.relativeVelocity.sqrMagnitude >= itemRef.itemHealth)
			{
				OnBroke();
			}
			else
			{
				if (col.relativeVelocity.sqrMagnitude >= itemRef.itemHealth / 2f)
				{
					if (itemRef.itemType == immersiveItem.ItemType.glass)
					{
						Instantiate(Resources.Load("Particles/Glass Hit Particle"), col.GetContact(0).point, Quaternion.identity);
					}
				}
			}
		}
	}

	IEnumerator DestroyDelay(float time)
	{
		yield return new WaitForSeconds(time);
		Destroy(transform.gameObject);
	} 
}
