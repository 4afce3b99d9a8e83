/*
 * Moves an NPC with a NavMeshAgent and sets its Run animation from its speed. With goToWork set,
 * it heads to workDest until the saved hasWorked flag is 1, then to homeDest. Otherwise it wanders
 * to random NavMesh points. Toe clips loop back to back, and Step plays a random footstep.
 */
using UnityEngine;
using UnityEngine.AI;

public class cityGirlToeScript : MonoBehaviour
{
	[SerializeField]
	private Animator anim;

	[SerializeField]
	private NavMeshAgent agent;

	public bool goToWork;

	[SerializeField]
	private GameObject workDest;

	[SerializeField]
	private GameObject homeDest;

	[SerializeField]
	private AudioSource toeSource;

	[SerializeField]
	private AudioClip[] toeClips;

	[SerializeField]
	private AudioSource footstepsSource;

	[SerializeField]
	private AudioClip[] footsteps;

	private void Start()
	{
		// If work is already done when the scene loads, the agent starts at the work spot.
		if (progressManager.instance.hasWorked == 1)
		{
			agent.Warp(workDest.transform.position);
		}
	}

	private void Update()
	{
		// Squared speed is compared, so the threshold of 0.1 is a speed of about 0.32.
		if (agent.velocity.sqrMagnitude > 0.1f)
		{
			anim.SetBool("Run", true);
		}
		else
		{
			anim.SetBool("Run", false);
		}
		if (goToWork)
		{
			if (progressManager.instance.hasWorked == 0)
			{
				agent.SetDestination(workDest.transform.position);
			}
			if (progressManager.instance.hasWorked == 1)
			{
				agent.SetDestination(homeDest.transform.position);
			}
		}
		else if (!agent.hasPath)
		{
			NavMeshHit hit;
			// Takes a random point up to 35 units away and snaps it to the NavMesh within 15
			// units, using area mask 1.
			NavMesh.SamplePosition(base.transform.position + Random.insideUnitSphere * 35f, out hit, 15f, 1);
			agent.SetDestination(hit.position);
		}
		if (!toeSource.isPlaying)
		{
			toeSource.clip = toeClips[Random.Range(0, toeClips.Length)];
			toeSource.Play();
		}
	}

	public void Step()
	{
		footstepsSource.clip = footsteps[Random.Range(0, footsteps.Length)];
		footstepsSource.Play();
	}
}
