/*
 * Drives a wandering figure that is only visible and touchable while it stands still. Start caches
 * the NavMeshAgent and capsule collider, then starts two endless coroutines: RandomStoppage
 * switches between stopped and moving phases, and Flash shows or hides the meshes, blur effects
 * and trigger to match. While moving, Update sends the agent to random points and drops
 * alternating bloody footprints. If the player touches it, the HUD glitches, the farm turns evil
 * and the figure is removed. In endless mode it removes itself at start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Kalagaan.POFX;
using UnityEngine;
using UnityEngine.AI;

public class ghostHappyAI : MonoBehaviour
{
	private void Start()
	{
		// Both coroutines read agent and captrig on their first step, so these must be cached
		// before StartCoroutine.
		this.captrig = base.GetComponent<CapsuleCollider>();
		this.agent = base.GetComponent<NavMeshAgent>();
		base.StartCoroutine(this.RandomStoppage());
		base.StartCoroutine(this.Flash());
		foreach (POFXBase blurEffect in this.blur)
		{
			blurEffect.enabled = false;
		}
		int i = 0;
		while (i < this.happyMesh.Length)
		{
			this.happyMesh[i].enabled = false;
			i++;
		}
		// Destroy takes effect at the end of the frame, and both coroutines end with the object.
		if (FileBasedPrefs.GetInt("EndlessMode", 0) == 1)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Update()
	{
		this.captrig = base.GetComponent<CapsuleCollider>();
		this.SeekNewPosition();
		// A footprint is dropped after every 0.8 s of movement, at the current spot, and then the
		// spots alternate; stepTime only grows while the agent has nonzero velocity.
		if (this.stepTime >= 0.8f)
		{
			this.stepTime = 0f;
			UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Objects/Bloody Footprint"), this.footprintSpots[this.stepIndex].transform.position, this.footprintSpots[this.stepIndex].transform.rotation);
			this.Step();
		}
		if (this.agent.velocity.sqrMagnitude > 0f)
		{
			this.stepTime += Time.deltaTime;
		}
	}

	private void SeekNewPosition()
	{
		if (this.agent.pathStatus == NavMeshPathStatus.PathPartial || this.agent.pathStatus == NavMeshPathStatus.PathInvalid || !this.agent.hasPath)
		{
			// A new target is chosen when there is no path or the path is partial or invalid; the
			// int overload of Random.Range gives -50 to 49 on each axis, with y fixed at 0.
			this.agent.SetDestination(new Vector3((float)UnityEngine.Random.Range(-50, 50), 0f, (float)UnityEngine.Random.Range(-50, 50)));
		}
	}

	private void Step()
	{
		// Alternates stepIndex between 0 and 1, so footprintSpots needs at least two entries.
		this.stepIndex++;
		if (this.stepIndex >= 2)
		{
			this.stepIndex = 0;
		}
	}

	/// <summary>
	/// Each phase lasts 7 to 14 whole seconds because the int Random.Range excludes 15; within 0.1
	/// s, Flash overwrites the captrig setting made here.
	/// </summary>
	private IEnumerator RandomStoppage()
	{
		for (;;)
		{
			this.agent.isStopped = true;
			this.captrig.enabled = false;
			yield return new WaitForSeconds((float)UnityEngine.Random.Range(7, 15));
			this.agent.isStopped = false;
			this.captrig.enabled = true;
			yield return new WaitForSeconds((float)UnityEngine.Random.Range(7, 15));
		}
		yield break;
	}

	/// <summary>
	/// Polls isStopped every 0.1 s: while moving, the meshes, blur and trigger are all hidden, and
	/// while stopped they are all shown.
	/// </summary>
	private IEnumerator Flash()
	{
		for (;;)
		{
			yield return new WaitForSeconds(0.1f);
			if (!this.agent.isStopped)
			{
				foreach (POFXBase blurEffect in this.blur)
				{
					blurEffect.enabled = false;
				}
				int i = 0;
				while (i < this.happyMesh.Length)
				{
					this.happyMesh[i].enabled = false;
					i++;
				}
				this.captrig.enabled = false;
			}
			if (this.agent.isStopped)
			{
				foreach (POFXBase blurEffect in this.blur)
				{
					blurEffect.enabled = true;
				}
				int i = 0;
				while (i < this.happyMesh.Length)
				{
					this.happyMesh[i].enabled = true;
					i++;
				}
				this.captrig.enabled = true;
			}
		}
		yield break;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character")
		{
			playerHudScript.instance.BadGlitchNow();
			burgerFarmManager.instance.ToggleEvilFarm(true);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	[SerializeField]
	private GameObject[] footprintSpots;

	private int stepIndex;

	[SerializeField]
	private GameObject footprint;

	private NavMeshAgent agent;

	private float stepTime;

	private CapsuleCollider captrig;

	private Coroutine seeking;

	[SerializeField]
	private SkinnedMeshRenderer[] happyMesh;

	[SerializeField]
	private POFXBase[] blur;
}
