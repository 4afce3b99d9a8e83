/*
 * Cooks, burns, ignites or rots a piece of meat over time, driven by collision flags and a
 * per-frame update. Collisions with a grill zone or a hot warmer set surface flags, and Update
 * calls CookFood each frame to add heat to cookingLevel or to count down rottingTimer.
 * cookingLevel bands pick the cooked, burnt or fire state along with the matching sound and
 * material. Once onFire or rotted is set, nothing in this class clears them, so all further
 * cooking and rotting stop.
 */
using GameManagement;
using Steamworks;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cook_BurgerScript : MonoBehaviour, ICrosshair
{
	public enum CookLevel
	{
		//starting out
		raw,

		//good state
		cooked,

		//if held too long
		burnt,

		//on fire = totally destroyed
		fire,

		molded,
	}

	public enum MeatType
	{
		beef,
		chicken,
		ham,
		evil,
		rat,
		rottedpork
	}

	public CookLevel level;

	public MeatType meatType;

	/// <summary>
	/// Accumulated heat in grill-seconds at base rate: above 30 is cooked, above 45 burnt, and 80
	/// or more catches fire.
	/// </summary>
	public float cookingLevel;

	/// <summary>
	/// Seconds left before the meat rots while off every surface; starts at 120 in Start.
	/// </summary>
	public float rottingTimer;

	public bool onCookSurface;

	public bool onHotdogSurface;

	public bool onFire;

	public bool contaminated;

	public bool cooked;

	public bool rotted;

	public bool assembled;

	public bool isRat;

	private AudioSource cookSound;

	[SerializeField]
	public AudioClip[] sounds;

	[SerializeField]
	private ParticleSystem grease;

	[SerializeField]
	private GameObject flies;

	[SerializeField]
	private ParticleSystem fire;

	[SerializeField]
	private ParticleSystem evilfire;

	[SerializeField]
	private AudioSource demonBurgerSound;

	private Rigidbody rb;

	private Renderer rend;

	private SkinnedMeshRenderer rend2;

	[SerializeField]
	private Material evilChickenRaw;

	[SerializeField]
	private Material evilChickenCooked;

	public bool evilChicken;

	public bool upgrade1;

	public bool upgrade2;

	[SerializeField]
	private AudioSource hamSqueal;

	public bool isLivingHam;

	private float screamTimer;

	private void Start()
	{
		cookSound = GetComponent<AudioSource>();
		level = CookLevel.raw;
		rb = GetComponent<Rigidbody>();
		// Rats use a skinned mesh, which rend then points to as well, so the rot and burnt
		// materials reach it.
		if (!isRat)
		{
			rend = GetComponent<MeshRenderer>();
        }

		else
			rend = rend2 = GetComponentInChildren<SkinnedMeshRenderer>();

		// Clips 0 to 3 in sounds are used (raw, cooked, burnt, fire), so the array needs at least
		// four entries.
		cookSound.clip = sounds[0];
		rottingTimer = 120;
		// The integer overload returns 1 to 29, so about one ham in 29 becomes a living ham.
		if (meatType == MeatType.ham && Random.Range(1, 30) == 5)
		{
			isLivingHam = true;
		}

		if (evilChicken)
		{
			rend.material = evilChickenRaw;
		}
	}

	private void Update()
	{
		CookFood();

		if (isLivingHam && onCookSurface)
		{
			// The integer range gives a force strength of 25 to 34, applied in a new random
			// direction every frame the ham is on the grill.
			rb.AddForce(Random.insideUnitSphere * Random.Range(25, 35));
		}

		if (!onCookSurface && isLivingHam)
        {
			// screamTimer starts at 0, so the first off-grill frame stops the squeal; after that
			// it is checked every 2 seconds.
			screamTimer -= Time.deltaTime;

			if (screamTimer <= 0)
            {
				if (hamSqueal.isPlaying)
					hamSqueal.Stop();

				screamTimer = 2;
			}
		}
	}

	private void CookFood()
	{
		if (!onFire && !rotted)
		{
			if (onCookSurface)
			{
				if (!grease.isPlaying)
				{
					grease.Play();
				}

				if (isLivingHam)
                {
					if (!hamSqueal.isPlaying)
					{
                        hamSqueal.Play();
                    }
				}

				// Grill upgrades scale the heating rate to 1, 1.5, 2 or 2.2 times real time. For
				// example, with only upgrade2, cooked is reached after 15 s (30/2), burnt after
				// 22.5 s and fire after 40 s.
				if (!upgrade1 && !upgrade2)
				{
					cookingLevel += Time.deltaTime;
				}
				if (upgrade1 && !upgrade2)
				{
					cookingLevel += Time.deltaTime * 1.5f;
				}
				if (!upgrade1 && upgrade2)
				{
					cookingLevel += Time.deltaTime * 2;
				}
				if (upgrade1 && upgrade2)
				{
					cookingLevel += Time.deltaTime * 2.2f;
				}

				if (!cookSound.isPlaying)
				{
					cookSound.volume = 0.42f;
					cookSound.Play();
				}
			}

			else if (onHotdogSurface)
			{
				if (!grease.isPlaying)
				{
					grease.Play();
				}

				// The warmer heats at one sixth of the base rate, so it takes 180 s to reach the
				// cooked band.
				cookingLevel += Time.deltaTime / 6;
			}

			else
			{
				// Rotting counts down only while the meat is off both surfaces, and it pauses
				// while the meat is assembled.
				if (!assembled)
				{
					rottingTimer -= Time.deltaTime;
				}

				if (rottingTimer <= 0 && !rotted)
				{
					rotted = true;
					flies.SetActive(true);
					level = CookLevel.molded;
					rend.material = Resources.Load<Material>("Materials/Mat_Food_Rotted_Beef");
					cooked = false;
					// Spoiled patties are counted across sessions in FileBasedPrefs, and every
					// spoil from the tenth onward tries to set the achievement again.
					int spoilCount = FileBasedPrefs.GetInt("SpoiledPatties", 0);
					spoilCount++;
					FileBasedPrefs.SetInt("SpoiledPatties", spoilCount);
					if (spoilCount >= 10)
					{
						try
						{
							SteamUserStats.SetAchievement("ACH_Spoiled");
							SteamUserStats.StoreStats();
						}

						catch
						{
							Debug.Log("Steamworks not initialzied");
						}
					}
				}
			}

			// The cooked band reloads the meat-type material every frame, and the return skips the
			// later bands.
			if (cookingLevel > 30 && cookingLevel < 45)
			{
				if (cookSound.clip.name != "Sizzle Cooked")
				{
					cookSound.clip = sounds[1];
				}
				if (meatType == MeatType.beef)
				{
					rend.material = Resources.Load<Material>("Materials/Mat_Food_Cooked_Beef");
				}
				if (meatType == MeatType.chicken)
				{
					rend.material = Resources.Load<Material>("Materials/Mat_Food_Cooked_Chicken");
					if (evilChicken)
					{
						rend.material = evilChickenCooked;
					}
				}
				if (meatType == MeatType.ham)
				{
					rend.material = Resources.Load<Material>("Materials/Mat_Food_Cooked_Pork");
				}
				if (meatType == MeatType.evil)
				{
					rend.material = Resources.Load<Material>("Materials/Mat_Food_Evil_Cooked");
					// Evil meat in the cooked band swaps normal flames for evil flames while it
					// stays on the grill.
					if (onCookSurface)
					{
						if (fire.isPlaying)
						{
							fire.Stop();
						}
						if (!evilfire.isPlaying)
						{
							evilfire.Play();
						}
					}
					else
					{
						fire.Stop();
						evilfire.Stop();
					}
				}
				if (meatType == MeatType.rat)
				{
					// Rats change rend2, the skinned mesh that Start assigns only for rats.
					rend2.material = Resources.Load<Material>("Materials/Mat_Food_Cooked_Beef");
				}
				level = CookLevel.cooked;
				cooked = true;
                return;
			}

			if (cookingLevel > 45 && cookingLevel < 80)
			{
				if (cookSound.clip.name != "Sizzle Burnt")
				{
					cookSound.clip = sounds[2];
				}
				level = CookLevel.burnt;
				cooked = false;
				rend.material = Resources.Load<Material>("Materials/Mat_Food_Burnt");
				return;
			}

			if (cookingLevel >= 80)
			{
				if (cookSound.clip.name != "Sizzle On Fire")
				{
					cookSound.clip = sounds[3];
				}
				level = CookLevel.fire;
				// With onFire set, the next CookFood call does nothing, so the fire state is
				// final.
				onFire = true;
			}
		}
	}

	private void OnCollisionEnter(Collision col)
	{
		hotdog_WarmerScript warmer = col.transform.GetComponent<hotdog_WarmerScript>();
		if (warmer != null && warmer.isHot)
		{
			onHotdogSurface = true;
		}
		if (col.transform.tag == "CookZone_Burger")
		{
			if (SceneManager.GetActiveScene().name == "BurgerFarm")
			{
				if (restaurantUpgradeSystem.instance.hasGrill1)
				{
					upgrade1 = true;
				}
				if (restaurantUpgradeSystem.instance.hasGrill2)
				{
					upgrade2 = true;
				}
			}
			// Every object tagged CookZone_Burger must carry a grilltopScript; a grill that is off
			// sets no cooking flag.
			if (col.transform.GetComponent<grilltopScript>().grillOn)
			{
				onCookSurface = true;
				// Each landing on a hot grill adds one second to the rot countdown.
				rottingTimer += 1f;
				if (meatType == MeatType.evil)
				{
					if (level == CookLevel.raw)
					{
						fire.Play();
						evilfire.Stop();
					}
					else if (level == CookLevel.cooked)
					{
						evilfire.Play();
						fire.Stop();
					}
					demonBurgerSound.Play();
				}
			}
		}
		else
		{
			// Any collision that is neither a grill zone nor an Assembly-tagged object marks the
			// meat contaminated, including a hot warmer with some other tag.
			if (col.transform.tag == "Assembly")
			{
				return;
			}
			contaminated = true;
		}
	}

	private void OnCollisionExit(Collision col)
	{
		if (col.transform.tag == "CookZone_Burger")
		{
			onCookSurface = false;
			if (meatType == MeatType.evil)
			{
				evilfire.Stop();
				fire.Stop();
			}
			cookSound.Stop();
			grease.Stop();
		}
		hotdog_WarmerScript warmer = col.transform.GetComponent<hotdog_WarmerScript>();
		// The warmer flag is cleared only if the warmer is still hot when the meat leaves it.
		if (warmer != null && warmer.isHot)
		{
			onHotdogSurface = false;
		}
	}

	/// <summary>
	/// After 120 s, meat that is still raw or already molded rots.
	/// </summary>
	private IEnumerator Rot()
	{
		yield return new WaitForSeconds(120);
		if (level != CookLevel.burnt && level != CookLevel.fire && level != CookLevel.cooked)
		{
			flies.SetActive(true);
			rotted = true;
			level = CookLevel.molded;
			rend.material = Resources.Load<Material>("Materials/Mat_Food_Rotted_Beef");
			cooked = false;
		}

		else
        {
			yield return null;
        }
	}

	/// <summary>
	/// After 120 s, meat rots whatever its state, except when it is burnt.
	/// </summary>
	private IEnumerator CookedRot()
	{
		yield return new WaitForSeconds(120);
		if (level != CookLevel.burnt)
		{
			flies.SetActive(true);
			rotted = true;
			level = CookLevel.molded;
			rend.material = Resources.Load<Material>("Materials/Mat_Food_Rotted_Beef");
			cooked = false;
		}
	}
}
