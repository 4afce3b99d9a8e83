/*
 * Cooks a hotdog over time. While cooking is set from outside, cookLevel adds up seconds and the
 * grease particles and frying sound run. isBurning, also set from outside, runs the same effects
 * and counts burnTimer down to a burnt state.
 */
using UnityEngine;

public class hotdogScript : MonoBehaviour
{
	public float cookLevel;

	public bool cooking;

	public bool cooked;

	[SerializeField]
	private ParticleSystem grease;

	[SerializeField]
	private AudioSource frySound;

	[SerializeField]
	private Material cookedMat;

	[SerializeField]
	private Material burntMat;

	[HideInInspector]
	public bool burnt;

	[HideInInspector]
	public bool isBurning;

	private MeshRenderer mr;

	private bool finished;

	[SerializeField]
	public GameObject ketchup;

	[SerializeField]
	public GameObject mustard;

	public float burnTimer;

	private void Start()
	{
		mr = GetComponent<MeshRenderer>();
		// Start overrides any inspector value, so burning always takes 3 seconds of frames with
		// isBurning set.
		burnTimer = 3f;
	}

	private void Update()
	{
		if (cooking)
		{
			cookLevel += Time.deltaTime;
			// cookLevel counts seconds on heat, so 20 means 20 seconds of cooking; finished makes
			// the material swap happen only once, and a burnt hotdog never turns cooked.
			if (cookLevel >= 20f && !finished && !burnt)
			{
				finished = true;
				cooked = true;
				mr.material = cookedMat;
			}
			if (!grease.isPlaying)
			{
				grease.Play();
			}
			if (!frySound.isPlaying)
			{
				frySound.Play();
			}
		}
		else if (!isBurning)
		{
			if (grease.isPlaying)
			{
				grease.Stop();
			}
			if (frySound.isPlaying)
			{
				frySound.Stop();
			}
		}
		if (isBurning)
		{
			if (!grease.isPlaying)
			{
				grease.Play();
			}
			if (!frySound.isPlaying)
			{
				frySound.Play();
			}
			burnTimer -= Time.deltaTime;
			if (burnTimer <= 0f)
			{
				finished = true;
				mr.material = burntMat;
				burnt = true;
			}
		}
	}

	public void BeginCooking()
	{
		cooking = true;
	}
}
