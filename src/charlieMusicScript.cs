using UnityEngine;

public class charlieMusicScript : MonoBehaviour
{
	[SerializeField]
	private AudioSource[] music;

	private Coroutine chase;

	private Coroutine normal;

	public static charlieMusicScript instance;

	public bool chaseb;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// A new fade stops the opposite fades still running (wandering asks for the normal fade every
	/// frame, so several may run), and chaseb only records the latest request.
	/// </summary>
	public void Switch(bool toChase)
	{
		if (toChase)
		{
			chaseb = true;
			StopAllCoroutines();
			chase = StartCoroutine(SwitchToChase());
		}
		else
		{
			chaseb = false;
			if (chase != null)
			{
				StopCoroutine(chase);
			}
			normal = StartCoroutine(SwitchToNormal());
		}
	}

	/// <summary>
	/// Moves music[0] down and music[1] up by 0.005 per frame. The loop ends only when track 0 is
	/// silent and track 1 has reached 0.27, so it runs for the longer fade: 54 frames from zero.
	/// </summary>
	private System.Collections.IEnumerator SwitchToChase()
	{
		do
		{
			yield return new WaitForEndOfFrame();
			if (music[0].volume > 0f)
			{
				music[0].volume -= 0.005f;
			}
			if (music[1].volume < 0.27f)
			{
				music[1].volume += 0.005f;
			}
		}
		while (!(music[0].volume <= 0f) || !(music[1].volume >= 0.27f));
	}

	private System.Collections.IEnumerator SwitchToNormal()
	{
		do
		{
			yield return new WaitForEndOfFrame();
			if (music[1].volume > 0f)
			{
				music[1].volume -= 0.005f;
			}
			if (music[0].volume < 0.25f)
			{
				music[0].volume += 0.005f;
			}
		}
		while (!(music[1].volume <= 0f) || !(music[0].volume >= 0.25f));
	}
}
