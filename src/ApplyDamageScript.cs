/*
 * On space, applies damageValue to the assigned rigid within damageRadius around damagePoint,
 * using the world origin when no point is assigned.
 */
using RayFire;
using UnityEngine;

public class ApplyDamageScript : MonoBehaviour
{
	public RayfireRigid rigid;

	public float damageValue = 50f;

	public Transform damagePoint;

	public float damageRadius = 2f;

	private void Update()
	{
		if (Input.GetKeyDown("space") && rigid != null)
		{
			Vector3 position = Vector3.zero;
			if (damagePoint != null)
			{
				position = damagePoint.position;
			}
			rigid.ApplyDamage(damageValue, position, damageRadius);
		}
	}
}
