/*
 * Feeds the animator's Blend parameter from the parent character motor's speed, so the animation
 * follows how fast the character moves.
 */
using KinematicCharacterController;
using UnityEngine;

public class happyMovementScript : MonoBehaviour
{
	private void Start()
	{
		this.anim = base.GetComponent<Animator>();
		this.motor = base.GetComponentInParent<KinematicCharacterMotor>();
	}

	private void Update()
	{
		// Uses squared speed, so a velocity of 3 gives 9 / 45 = 0.2, and a speed of about 6.7
		// reaches 1.
		this.speed = this.motor.Velocity.sqrMagnitude / 45f;
		this.anim.SetFloat("Blend", this.speed);
	}

	private Animator anim;

	private KinematicCharacterMotor motor;

	public float speed;
}
