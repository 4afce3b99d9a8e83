/*
 * Drives a customer's Animator booleans from a behavior state. Each frame Brain writes the idle
 * and Walk bools for the current behavior, and only then does WalkCycle choose the next behavior
 * from NavMeshAgent speed and tray status, so the animation trails the state by one frame. An
 * optional coroutine fires idle variation triggers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class customerAnimationScript : MonoBehaviour
{
	public enum CustomerState
	{
		idle,
		Walk,
		wait,
		idleTray,
		WalkTray,
		sitTray,
		anger
	}

	public bool hasTray;

	private Animator anim;

	private NavMeshAgent agent;

	/// <summary>
	/// When true, WalkCycle leaves behavior untouched, so only outside code sets it.
	/// </summary>
	public bool notMovingCustomer;

	public bool hasIdleVariations;

	public CustomerState behavior;

	private void Start()
	{
		anim = GetComponent<Animator>();
		agent = GetComponent<NavMeshAgent>();
		if (hasIdleVariations)
		{
			StartCoroutine(RandomAnim());
		}
	}

	private void WalkCycle()
	{
		if (!notMovingCustomer)
		{
			if (agent.velocity.sqrMagnitude <= 0f)
			{
				if (!hasTray)
				{
					behavior = CustomerState.idle;
				}
				else
				{
					behavior = CustomerState.idleTray;
				}
			}
			else if (!hasTray)
			{
				behavior = CustomerState.Walk;
			}
			else
			{
				behavior = CustomerState.WalkTray;
			}
		}
	}

	private void Update()
	{
		Brain();
		WalkCycle();
    }

	public void Brain()
	{
		switch (behavior)
		{
			case CustomerState.idle:
                anim.SetBool("idle", true);
                anim.SetBool("Walk", false);
                break;

			case CustomerState.Walk:
                anim.SetBool("idle", false);
                anim.SetBool("Walk", true);
                break;

			// Both tray states clear both bools. The wait, sitTray and anger states have no case
			// and leave the bools as they were.
			case CustomerState.idleTray:
                anim.SetBool("idle", false);
                anim.SetBool("Walk", false);
				break;

			case CustomerState.WalkTray:
				anim.SetBool("idle", false);
				anim.SetBool("Walk", false);
				break;
		}
	}

	private IEnumerator RandomAnim()
	{
		while (true)
		{
			// The integer ranges give a wait of 5, 6 or 7 seconds, and a draw of 0 to 3, so half
			// the draws fire a variation.
			yield return new WaitForSeconds(Random.Range(5, 8));
			if (behavior == CustomerState.idle)
			{
				switch (Random.Range(0, 4))
				{
					case 0:
						anim.SetTrigger("var1");
						break;

					case 1:
						anim.SetTrigger("var2");
						break;
				}
			}
		}
	}
}
