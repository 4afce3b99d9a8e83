/*
 * Base for AI agents that tracks the distance to the object named Main Character and decides each
 * frame whether it can see it. A 5-unit trigger sphere marks when the player is near, and only
 * then is a 10-unit ray cast toward the player. Sight is true only if the first thing the ray hits
 * is the player.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public abstract class aiBase : MonoBehaviour
{
	protected GameObject player;

	protected float distanceToPlayer;

	protected NavMeshAgent agent;

	protected bool isInVisionBounds;

	[SerializeField]
	protected GameObject LineOfSight;

	[SerializeField]
	protected bool canSeePlayer;

	[SerializeField]
	protected float lightLevel;

	protected virtual void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		// Looked up by name once, and Update reads its position every frame after that.
		player = GameObject.Find("Main Character");
		CreateRaycastSphere();
	}

	protected virtual void Update()
	{
		distanceToPlayer = Vector3.Distance(base.transform.position, player.transform.position);
		Raycast();
	}

	private void CreateRaycastSphere()
	{
		SphereCollider sphereCollider = base.gameObject.AddComponent<SphereCollider>();
		sphereCollider.radius = 5f;
		sphereCollider.isTrigger = true;
	}

	private void Raycast()
	{
		if (isInVisionBounds)
		{
			Debug.DrawRay(LineOfSight.transform.position, player.transform.position - LineOfSight.transform.position, Color.red, 1.5f);
			if (Physics.Raycast(LineOfSight.transform.position, player.transform.position - LineOfSight.transform.position, out var hitInfo, 10f))
			{
				if (hitInfo.transform.name == "Main Character")
				{
					canSeePlayer = true;
					// The light level is copied only while the player is seen, so it keeps its
					// last value otherwise.
					lightLevel = playerVisibilityScript.instance.playerLightLevel;
				}
				else
				{
					canSeePlayer = false;
				}
			}
			else
			{
				canSeePlayer = false;
			}
		}
		else
		{
			canSeePlayer = false;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Main Character")
		{
			isInVisionBounds = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.transform.name == "Main Character")
		{
			isInVisionBounds = false;
		}
	}
}
