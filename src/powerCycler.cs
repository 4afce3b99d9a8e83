/*
 * Runs a timing puzzle with four spinning dials. Each frame Update turns every dial whose flag is
 * still set, and each SelectCycle call stops the next dial in order and checks that it stopped
 * within 12 degrees of zero. A miss starts Failure, which alerts evilCharlieAI, shows the failure
 * screen and later restarts the game. Stopping all four in range switches to _win, which turns on
 * lights, grill and audio and finishes objective 1. Start restores that powered state directly
 * when the "OOB3Power" pref is 1.
 */
using System.Collections;
using UnityEngine;

public class powerCycler : MonoBehaviour
{
	/// <summary>
	/// Selects which of the four screens is shown; powerCycler_button forwards presses only while
	/// this is _game.
	/// </summary>
	public enum Phases
	{
		_default,
		_game,
		_win,
		_lose
	}

	[SerializeField]
	private GameObject screen_game;

	[SerializeField]
	private GameObject screen_failure;

	[SerializeField]
	private GameObject screen_default;

	[SerializeField]
	private GameObject screen_success;

	[SerializeField]
	private RectTransform phase1;

	[SerializeField]
	private RectTransform phase2;

	[SerializeField]
	private RectTransform phase3;

	[SerializeField]
	private RectTransform phase4;

	/// <summary>
	/// While true, Update keeps rotating the matching dial; SelectCycle clears them one by one and
	/// SwitchState(_game) sets all four again.
	/// </summary>
	public bool p1a;

	public bool p2a;

	public bool p3a;

	public bool p4a;

	[SerializeField]
	private AudioSource blipSource;

	[SerializeField]
	private AudioClip[] blips;

	[SerializeField]
	private AudioSource buttonSource;

	[SerializeField]
	private AudioClip[] buttonClips;

	[SerializeField]
	private AudioSource successSound;

	[SerializeField]
	private AudioSource facilityPowerup;

	[SerializeField]
	private GameObject investPoint;

	[SerializeField]
	private Animator anim;

	[SerializeField]
	private Light[] lights;

	[SerializeField]
	private AudioSource powerSource;

	[SerializeField]
	private GameObject grillLight;

	[SerializeField]
	private grilltopScript grilltop;

	[SerializeField]
	private AudioSource warning;

	public Phases phases;

	public float speed;

	/// <summary>
	/// Gates SelectCycle; Failure clears it so presses during the failure delay only play the
	/// click.
	/// </summary>
	public bool activated;

	/// <summary>
	/// Counts presses since the last reset; 1 to 4 pick which dial the press stops.
	/// </summary>
	public int stopIndex;

	/// <summary>
	/// Update copies each dial's current z angle into these every frame.
	/// </summary>
	[Header("DEBUG ROTS")]
	public float cycle1;

	public float cycle2;

	public float cycle3;

	public float cycle4;

	private void Start()
	{
		// Runs first so all dial flags and activated are set before the saved-win check below can
		// override the phase.
		SwitchState(Phases._game);
		Vector3 localEulerAngles = phase1.transform.localEulerAngles;
		// The int overload excludes 150, so each dial starts 15 to 149 degrees past its authored
		// angle.
		localEulerAngles.z += Random.Range(15, 150);
		phase1.transform.localEulerAngles = localEulerAngles;
		Vector3 localEulerAngles2 = phase2.transform.localEulerAngles;
		localEulerAngles2.z += Random.Range(15, 150);
		phase2.transform.localEulerAngles = localEulerAngles2;
		Vector3 localEulerAngles3 = phase3.transform.localEulerAngles;
		localEulerAngles3.z += Random.Range(15, 150);
		phase3.transform.localEulerAngles = localEulerAngles3;
		Vector3 localEulerAngles4 = phase4.transform.localEulerAngles;
		localEulerAngles4.z += Random.Range(15, 150);
		phase4.transform.localEulerAngles = localEulerAngles4;
		StartCoroutine(Blips());
		// Unlike SwitchState(_win), this path plays only powerSource and skips successSound,
		// facilityPowerup, the voice clip, warning and the new objective.
		if (FileBasedPrefs.GetInt("OOB3Power", 0) == 1)
		{
			screen_game.SetActive(false);
			screen_failure.SetActive(false);
			screen_default.SetActive(false);
			screen_success.SetActive(true);
			oob3Manager.instance.FinishObjective(1);
			anim.SetBool("Enable", true);
			phases = Phases._win;
			powerSource.Play();
			Light[] array = lights;
			foreach (Light light in array)
			{
				light.enabled = true;
			}
			grillLight.SetActive(true);
			grilltop.grillOn = true;
		}
	}

	/// <summary>
	/// Always stores p, then shows exactly one of the four screens; _game also rearms every dial
	/// and activated.
	/// </summary>
	public void SwitchState(Phases p)
	{
		phases = p;
		switch (p)
		{
		case Phases._default:
			screen_game.SetActive(false);
			screen_failure.SetActive(false);
			screen_default.SetActive(true);
			screen_success.SetActive(false);
			break;
		case Phases._game:
			screen_game.SetActive(true);
			screen_failure.SetActive(false);
			screen_default.SetActive(false);
			screen_success.SetActive(false);
			activated = true;
			p1a = true;
			p2a = true;
			p3a = true;
			p4a = true;
			break;
		case Phases._win:
			successSound.Play();
			facilityPowerup.Play();
			screen_game.SetActive(false);
			screen_failure.SetActive(false);
			screen_default.SetActive(false);
			screen_success.SetActive(true);
			oob3Manager.instance.FinishObjective(1);
			anim.SetBool("Enable", true);
			foreach (Light light in lights)
			{
				light.enabled = true;
			}
			powerSource.Play();
			grillLight.SetActive(true);
			grilltop.grillOn = true;
			oob3Manager.instance.SayClip(oob3Manager.Clips.power);
			warning.Play();
			GameManagement.UtilityScript.AssignObjective("FIX PIPE ASSEMBLY");
			break;
		case Phases._lose:
			screen_game.SetActive(false);
			screen_failure.SetActive(true);
			screen_default.SetActive(false);
			screen_success.SetActive(false);
			break;
		}
	}

	private void Update()
	{
		// Freezes the dials whenever timeScale is below 1, such as when paused.
		if (Time.timeScale < 1f)
		{
			return;
		}
		// Steps are degrees per frame with no deltaTime factor: 0.5, 0.8, 1 and 1.4 for dials 1 to
		// 4.
		if (p1a)
		{
			Vector3 localEulerAngles = phase1.transform.localEulerAngles;
			localEulerAngles.z += 0.5f;
			phase1.transform.localEulerAngles = localEulerAngles;
		}
		if (p2a)
		{
			Vector3 localEulerAngles2 = phase2.transform.localEulerAngles;
			localEulerAngles2.z += 0.8f;
			phase2.transform.localEulerAngles = localEulerAngles2;
		}
		if (p3a)
		{
			Vector3 localEulerAngles3 = phase3.transform.localEulerAngles;
			localEulerAngles3.z += 1f;
			phase3.transform.localEulerAngles = localEulerAngles3;
		}
		if (p4a)
		{
			Vector3 localEulerAngles4 = phase4.transform.localEulerAngles;
			localEulerAngles4.z += 1.4f;
			phase4.transform.localEulerAngles = localEulerAngles4;
		}
		cycle1 = phase1.transform.localEulerAngles.z;
		cycle2 = phase2.transform.localEulerAngles.z;
		cycle3 = phase3.transform.localEulerAngles.z;
		cycle4 = phase4.transform.localEulerAngles.z;
	}

	public void SelectCycle()
	{
		// The click plays on every press, even when inactive.
		buttonSource.clip = buttonClips[Random.Range(0, buttonClips.Length)];
		buttonSource.Play();
		if (!activated)
		{
			return;
		}
		// Each press stops exactly one dial, in order: the first press stops dial 1, the fourth
		// stops dial 4.
		stopIndex++;
		switch (stopIndex)
		{
		case 1:
		{
			p1a = false;
			float z = phase1.transform.localEulerAngles.z;
			// localEulerAngles is reported in 0 to 360, so the target is a 24-degree band around
			// zero: 355 or 8 passes, 20 or 340 fails.
			if (z is <= 12f or >= 348f)
			{
				print(phase1.transform.localEulerAngles.z);
				// A hit on dials 1 to 3 leaves that dial stopped and waits for the next press.
				break;
			}
			print(phase1.transform.localEulerAngles.z);
			// StartCoroutine runs Failure up to its first yield at once, so activated is already
			// false when this returns.
			StartCoroutine(Failure());
			break;
		}
		case 2:
		{
			p2a = false;
			float z = phase2.transform.localEulerAngles.z;
			if (z is <= 12f or >= 348f)
			{
				print(phase2.transform.localEulerAngles.z);
				break;
			}
			print(phase2.transform.localEulerAngles.z);
			StartCoroutine(Failure());
			break;
		}
		case 3:
		{
			p3a = false;
			float z = phase3.transform.localEulerAngles.z;
			if (z is <= 12f or >= 348f)
			{
				print(phase3.transform.localEulerAngles.z);
				break;
			}
			print(phase3.transform.localEulerAngles.z);
			StartCoroutine(Failure());
			break;
		}
		case 4:
		{
			p4a = false;
			float z = phase4.transform.localEulerAngles.z;
			if (z is <= 12f or >= 348f)
			{
				print(phase4.transform.localEulerAngles.z);
				// Only a hit on the fourth dial can reach the win state.
				SwitchState(Phases._win);
			}
			else
			{
				print(phase4.transform.localEulerAngles.z);
				StartCoroutine(Failure());
			}
			break;
		}
		}
	}

	/// <summary>
	/// Swallows any exception from the investigate call. One second later it resets stopIndex and
	/// shows the failure screen. Five seconds after that it returns to _game, which restarts all
	/// four dials.
	/// </summary>
	private IEnumerator Failure()
	{
		try
		{
			evilCharlieAI.instance.InvestigateNoise(investPoint.transform.position);
		}
		catch
		{
			Debug.Log("Can't find charlie, he hasn't spawned yet probably");
		}
		activated = false;
		yield return new WaitForSeconds(1f);
		// Resetting here is safe from extra presses because activated stayed false during the
		// wait.
		stopIndex = 0;
		SwitchState(Phases._lose);
		yield return new WaitForSeconds(5f);
		SwitchState(Phases._game);
	}

	/// <summary>
	/// Started once in Start; plays a random clip every 5 seconds for the object's lifetime.
	/// </summary>
	private IEnumerator Blips()
	{
		while (true)
		{
			yield return new WaitForSeconds(5f);
			blipSource.clip = blips[Random.Range(0, blips.Length)];
			blipSource.Play();
		}
	}
}
