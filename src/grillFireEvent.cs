/*
 * Runs a grill fire event through a singleton. StartBurn forces the appliances on, gives the fire
 * a five-second oxygen timer and starts the particles, alarm and animator. Each frame, the timer
 * drains while the appliances are off or the sprinklers are on. When it reaches zero, the fire
 * stops and the event system is told the event finished successfully. Only the sprinkler route
 * awards the Steam achievement.
 */
using Steamworks;
using UnityEngine;

public class grillFireEvent : MonoBehaviour
{
	private void Awake()
	{
		// The last instance to run Awake becomes the shared instance.
		grillFireEvent.instance = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.isBurning && !applianceControlScript.instance.appliancesEnabled)
		{
			this.oxygenTimer -= Time.deltaTime;
			if (this.oxygenTimer <= 0f)
			{
				this.isBurning = false;
				this.StopBurn();
				eventSystemScript.instance.FinishEvent(true);
			}
		}
		// If both conditions hold, the timer drains twice per frame, and the appliance branch
		// above reaches zero first and clears isBurning, so this branch and its achievement are
		// skipped that frame.
		if (this.isBurning && sprinklerSystemScript.instance.sprinklersEnabled)
		{
			this.oxygenTimer -= Time.deltaTime;
			if (this.oxygenTimer <= 0f)
			{
				this.isBurning = false;
				this.StopBurn();
				eventSystemScript.instance.FinishEvent(true);
				// A failure from the Steam calls is caught and logged, so the fire still ends
				// normally without Steam.
				try
				{
					SteamUserStats.SetAchievement("ACH_Grillfire");
					SteamUserStats.StoreStats();
				}
				catch
				{
					Debug.Log("Could not find Steam API, skipping...");
				}
			}
		}
	}

	public void StartBurn()
	{
		// Forcing the appliances on means the player has to act, either by switching them off or
		// by using the sprinklers, before the timer can drain.
		if (!applianceControlScript.instance.appliancesEnabled)
		{
			applianceControlScript.instance.Toggle();
		}
		this.isBurning = true;
		this.oxygenTimer = 5f;
		ParticleSystem[] array = this.particles;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].Play();
		}
		this.alarm.Play();
		this.anim.SetBool("Fire", true);
	}

	public void StopBurn()
	{
		this.isBurning = false;
		ParticleSystem[] array = this.particles;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].Stop();
		}
		this.alarm.Stop();
		this.anim.SetBool("Fire", false);
	}

	[SerializeField]
	private GameObject fire;

	[SerializeField]
	private ParticleSystem[] particles;

	[SerializeField]
	private Animator anim;

	[SerializeField]
	private AudioSource alarm;

	public static grillFireEvent instance;

	public bool isBurning;

	public float oxygenTimer;
}
