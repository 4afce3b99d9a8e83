/*
 * Breaks the locker when the evilCharlieAI character is inside its trigger while chasing or
 * searching. The sound is detached so it outlives the locker, metal-break particles spawn, and the
 * whole root object is destroyed.
 */
using UnityEngine;

public class insideLockerTrigger : MonoBehaviour
{
	private AudioSource source;

	private void Start()
	{
		source = GetComponentInChildren<AudioSource>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Evil Charlie" && (evilCharlieAI.instance.behavior == evilCharlieAI.Behaviors.chase || evilCharlieAI.instance.behavior == evilCharlieAI.Behaviors.searching))
		{
			source.transform.parent = null;
			source.Play();
			Object.Instantiate(Resources.Load<GameObject>("Particles/Metal Break"), base.transform.position, Quaternion.identity);
			Object.Destroy(base.transform.root.gameObject);
		}
	}

	/// <summary>
	/// Repeats the enter check on every frame, so a character that came in under another behavior
	/// still breaks the locker once it switches to chase or searching.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (other.transform.name == "Evil Charlie" && (evilCharlieAI.instance.behavior == evilCharlieAI.Behaviors.chase || evilCharlieAI.instance.behavior == evilCharlieAI.Behaviors.searching))
		{
			source.transform.parent = null;
			source.Play();
			Object.Instantiate(Resources.Load<GameObject>("Particles/Metal Break"), base.transform.position, Quaternion.identity);
			Object.Destroy(base.transform.root.gameObject);
		}
	}
}
