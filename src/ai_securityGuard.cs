/*
 * Security guard agent that switches to chase whenever the base sight check sees the player and
 * drops from seek to search when sight is lost. At start it gathers every object tagged
 * Guard_Waypoints as a route and copies the children of one randomly chosen route into waypoints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ai_securityGuard : aiBase
{
	[Serializable]
	public enum Behavior
	{
		idle,
		patrol,
		chase,
		seek,
		search
	}

	public Behavior behavior;

	[SerializeField]
	[HideInInspector]
	public List<GameObject> patrolRoutes;

	[SerializeField]
	[HideInInspector]
	public List<GameObject> waypoints;

	public void ChangeBehavior()
	{
		switch (behavior)
		{
		case Behavior.idle:
		case Behavior.patrol:
		case Behavior.chase:
			break;
		case Behavior.seek:
			if (!canSeePlayer)
			{
				behavior = Behavior.search;
			}
			break;
		case Behavior.search:
			break;
		}
	}

	protected override void Start()
	{
		base.Start();
		GenerateWaypoints();
	}

	protected override void Update()
	{
		base.Update();
		ChangeBehavior();
		PlayerRaycast();
	}

	private void PlayerRaycast()
	{
		if (canSeePlayer)
		{
			behavior = Behavior.chase;
		}
	}

	private void GenerateWaypoints()
	{
		GameObject[] routes = GameObject.FindGameObjectsWithTag("Guard_Waypoints");
		foreach (GameObject route in routes)
		{
			patrolRoutes.Add(route);
		}
		// The integer maximum is exclusive, so with 3 routes the index is 0, 1 or 2.
		int index = UnityEngine.Random.Range(0, patrolRoutes.Count);
		foreach (Transform waypoint in patrolRoutes[index].transform)
		{
			waypoints.Add(waypoint.gameObject);
		}
	}
}
