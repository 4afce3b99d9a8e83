/*
 * Drives an enemy that stands still while watched, teleports once it has been seen long enough and
 * then looks away, and chases and carries off the player after mutating. Update computes the
 * player distance first, then runs the behavior state machine, animation flags, facing, the
 * visibility timer and the escape check, all of which read that distance or the shared flags.
 * Visibility comes only from the renderer callbacks setting canBeSeen. Touching the player starts
 * the kidnap: damage over time, a camera swap and an escape canvas. Mashing the jump input fills
 * escapeTimer until Escape undoes the capture and a cooldown restarts the chase.
 */
using System.Collections;
using System.Collections.Generic;
using RootMotion;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using KinematicCharacterController;
using InControl;
public class demonicHappyAI : MonoBehaviour
{
	InputDevice id;
	public bool tutorial;
	/// <summary>
	/// Assigned in Awake so other scripts can reach this component; if several exist, the last to
	/// wake overwrites it.
	/// </summary>
	public static demonicHappyAI instance;

	private void Awake()
	{
		instance = this;
	}
	public bool sewerHappy;

	[Header("Script References")]

	bool canBeSeen;
	bool hasTransformed;
	float distanceToPlayer;
	GameObject player;
	GameObject playerCamera;
	NavMeshAgent agent;
	[SerializeField] GameObject captureCamera;
	bool canCapture;
	public bool playerCaptured;
	Coroutine playerDamageCo;

	[SerializeField] LookAtIK lookat;
	
	[Header("Teleport Information")]
	[SerializeField] public List<GameObject> teleportPositions;
	[SerializeField] GameObject exitWaypoint;
	float canBeSeenTimer;
	bool canTeleport;
	
	[SerializeField] [Header("Audio Information")] AudioClip[] tpSounds;
	[SerializeField] AudioClip[] angryMoo;
	[SerializeField] AudioSource angryMooSource;
	[SerializeField] AudioClip[] powerDownSounds;
	[SerializeField] AudioClip[] music;
	[SerializeField] AudioSource escapeSound;
	[SerializeField] AudioSource playerEscapeSound;
	[SerializeField] AudioClip[] escapeClips;
	[SerializeField] AudioSource gasp;
	[SerializeField] AudioSource transformSound;

	GameObject escapeCanvas;

	[Header("Animation Information")]
	public Animator anim;

	//Escaping Variables
	public float escapeTimer;
	public float escapeMultiplier;
	public enum Behavior
	{
		statue,
		teleport,
		mutate,
		normalize,
		chase,
		kidnap
	}
	public Behavior behavior;

	private void Start()
	{
		// Shows the intro popup only while the saved flag is 0, then stores 1; a language not
		// listed in the switch shows nothing.
		if (FileBasedPrefs.GetInt("firsttimehappy") == 0)
		{
			FileBasedPrefs.SetInt("firsttimehappy", 1);
			switch (progressManager.instance.language)
			{
				case "English":
					GameManagement.UtilityScript.ContextPopup("Don't Take Your Eyes Off Her!", "Evil Happy is here, quickly make her a rotten burger sandwich, you can find rotten patties in the lobby");
					break;
				case "Spanish":
					GameManagement.UtilityScript.ContextPopup("¡No la pierdas de vista!", "La Happy demoníaca está aquí. ¡Haz una hamburguesa podrida, deprisa!");
					break;
				case "Portuguese":
					GameManagement.UtilityScript.ContextPopup("Não tire os olhos dela!", "A Happy do mal está aqui. Rápido, faça um hambúrguer estragado");
					break;
				case "Russian":
					GameManagement.UtilityScript.ContextPopup("Не сводите с нее глаз!", "Явилась злая Счастливица. Быстро приготовьте тухлый бургер!");
					break;
				case "French":
					GameManagement.UtilityScript.ContextPopup("Ne la quitte pas des yeux\u00A0!", "Happy malfaisante est là, prépare vite un burger pourri\u00A0!");
					break;
				case "Turkish":
					GameManagement.UtilityScript.ContextPopup("Gözlerini ondan ayırma!", "Kötü Happy burada, hızla çürük bir burger yap");
					break;
				case "Simplified Chinese":
					GameManagement.UtilityScript.ContextPopup("千万别背过去，盯紧她！", "邪恶开心宝来了，赶紧做一份腐臭汉堡");
					break;
				case "Traditional Chinese":
					GameManagement.UtilityScript.ContextPopup("別將視線從她身上移開！", "邪惡的Happy來了，快做一個腐爛的漢堡給她");
					break;
				case "Korean":
					GameManagement.UtilityScript.ContextPopup("해피에게서 눈을 떼지 마세요!", "사악한 해피가 왔습니다. 어서 썩은 버거를 만드세요.");
					break;
				case "Japanese":
					GameManagement.UtilityScript.ContextPopup("彼女から目をそらすな！", "イーブルHappyがいる、急いで腐ったバーガーを作れ");
					break;
				case "Italian":
					GameManagement.UtilityScript.ContextPopup("Non toglierle gli occhi di dosso!", "Happy Malvagia è qui, prepara subito un hamburger marcio.");
					break;
				case "German":
					GameManagement.UtilityScript.ContextPopup("Lass sie nicht aus den Augen!", "Evil Happy ist da! Bereite schnell einen verfaulten Burger zu!");
					break;
				case "Polish":
					GameManagement.UtilityScript.ContextPopup("Nie spuszczaj z niej oczu!", "Zła Happy tu jest, szybko przygotuj zgniłego burgera.");
					break;
			}
		}
		canCapture = true;
		// Starts at 2 and rises by 1 on each Escape, so every later capture drains escape progress
		// faster.
		escapeMultiplier = 2;
		agent = GetComponent<NavMeshAgent>();
		player = GameObject.Find("Main Character");
		playerCamera = GameObject.Find("Camera");
		exitWaypoint = GameObject.Find("Evil Happy Exit Point");
		// Children of this object are appended to any positions already assigned in the inspector.
		GameObject receptacle = GameObject.Find("Happy Teleport Positions");
		if(receptacle != null)
		{
			foreach (Transform child in receptacle.transform)
			{
				teleportPositions.Add(child.gameObject);
			}
		}
		// The sewer variant moves slower and is also excluded from teleporting.
		if(sewerHappy)
		{
			agent.speed = 4;
		}
	}

	private void Update()
	{
		id = InputManager.ActiveDevice;

		// Computed before the other steps because facing, chasing and the stop-within-3 rule all
		// read it this frame.
		distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
		BehaviorControl();
		AnimationControl();
		StareAtPlayer();
		CanBeSeenTimer();
		EscapeFunction();
		
	}

	void StareAtPlayer()
	{
		// The target keeps her own height so she only turns around the vertical axis.
		if(!canBeSeen && distanceToPlayer > 5 && !hasTransformed)
		{
			Vector3 playPos = new Vector3(player.transform.position.x,transform.position.y,player.transform.position.z);
			transform.LookAt(playPos);
		}
	}

	/// <summary>
	/// Time accumulates only while visible and is not reset when she leaves view. For example, 6 s
	/// seen, hidden, then 4 s seen arms the teleport, which fires on the first frame she is out of
	/// view.
	/// </summary>
	void CanBeSeenTimer()
	{
		if(canBeSeen)
		{
			canBeSeenTimer += Time.deltaTime;
			if(canBeSeenTimer >= 10)
			{
				canTeleport = true;
				canBeSeenTimer = 0;
			}
		}
		if(!canBeSeen && canTeleport)
		{
			canTeleport = false;
			Teleport();
			playerHudScript.instance.GlitchNow();
		}
	}

	public void Teleport()
	{
		if(!sewerHappy)
		{
			if(teleportPositions.Count > 0)
			{
				agent.enabled = false;
				// The agent is disabled around the direct position write so it does not pull her
				// back; Random.Range with ints excludes the maximum, keeping the index below
				// Count.
				transform.position = teleportPositions[Random.Range(0, teleportPositions.Count)].transform.position;
				agent.enabled = true;
				angryMooSource.clip = angryMoo[Random.Range(0, angryMoo.Length)];
				angryMooSource.Play();
			}
			
		}
	}

	public void ChangeBehavior(Behavior behave)
	{
		behavior = behave;
	}

	void BehaviorControl()
	{
		switch(behavior)
		{
			case Behavior.statue:
				agent.isStopped = true;
			break;
			// Mutation runs once and switches to chase at once, but chase does nothing until
			// MutateDelay sets hasTransformed after 6 s.
			case Behavior.mutate:
				if(!hasTransformed)
				{
					agent.isStopped = false;
					anim.SetTrigger("Mutate");
					transformSound.Play();
					StartCoroutine(MutateDelay());
					behavior = Behavior.chase;
				}
			break;
			case Behavior.chase:
				if(hasTransformed)
				{
					// While unseen she follows only a complete path; while seen she stops unless
					// within 3 units, where she keeps closing in.
					NavMeshPath path = new NavMeshPath();
					agent.CalculatePath(player.transform.position, path);
					if(!canBeSeen)
					{
						agent.isStopped = false;
						agent.speed = sewerHappy ? 4 : 6.2f;
						if(path.status == NavMeshPathStatus.PathComplete)
						{
							agent.SetDestination(player.transform.position);
						}
					}
					else
					{
						if(distanceToPlayer > 3)
						{
							agent.isStopped = true;
						}
						else
						{
							agent.isStopped = false;
							agent.SetDestination(player.transform.position);
						}
					}
				}
			break;
			// Normalize lasts a single frame: it fires the animation and drops straight back to
			// statue.
			case Behavior.normalize:
				anim.SetTrigger("Normalize");
				transformSound.Play();
				hasTransformed = false;
				behavior = Behavior.statue;
			break;
			// The exit destination is reissued every frame while kidnapping, at a slower speed
			// than the chase.
			case Behavior.kidnap:
				agent.speed = 2.5f;
				anim.SetBool("Kidnap", true);	
				agent.SetDestination(exitWaypoint.transform.position);
			break;
		}
	}
	IEnumerator MutateDelay()
	{
		yield return new WaitForSeconds(6);
		hasTransformed = true;
		// After the delay this forces chase even if behavior was changed to something else during
		// the 6 s.
		if(behavior != Behavior.chase)
		{
			behavior = Behavior.chase;
		}
	}
	void AnimationControl()
	{
		if(hasTransformed)
		{
			// Only an exactly zero velocity counts as standing, switching to the statue pose.
			if(agent.velocity.sqrMagnitude <= 0)
			{
				anim.SetBool("EvilStatue", true);
				anim.SetBool("Walk", false);
			}
			else
			{
				anim.SetBool("EvilStatue", false);
				anim.SetBool("Walk", true);
			}
			
		}
	}

	void OnBecameVisible()
	{
		canBeSeen = true;
	}

	void OnBecameInvisible()
	{
		canBeSeen = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		// Capture needs the mutated form and no capture in progress; the name must match the
		// object found in Start.
		if(hasTransformed && !playerCaptured)
		{
			if (other.transform.name == "Main Character")
			{
				if (tutorial == false)
				{
					agent.isStopped = false;
					playerDamageCo = StartCoroutine(PlayerDamage());
					ChangeBehavior(Behavior.kidnap);
					Debug.Log("I got you!");
					playerCaptured = true;
					captureCamera.SetActive(true);
					playerCamera.SetActive(false);
					escapeCanvas = null;
					// The canvas is kept so Escape can destroy it.
					escapeCanvas = Instantiate(Resources.Load<GameObject>("UI/Get Out of Happy Canvas"));
					lookat.solver.IKPositionWeight = 0;
					playerHudScript.instance.BadGlitchNow();
				}
				else
				{
					// In the tutorial there is no kidnap: progress is saved with the last scene
					// set to "Dream", the screen and audio fade, and rl loads the next scene after
					// 5 s.
					FileBasedPrefs.SetString("lastScene", "Dream");
					agent.isStopped = false;
					playerDamageCo = StartCoroutine(PlayerDamage());
					Debug.Log("I got you!");
					playerCaptured = true;
					playerHudScript.instance.BadGlitchNow();
					GameManagement.UtilityScript.FadeScene();
					GameManagement.UtilityScript.PausePlayer();
					GameManagement.UtilityScript.StartLoading();
					Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
					progressManager.instance.lastScene = "Dream";
					progressManager.instance.SaveData();
					collectibleManager.instance.SaveData();
					StartCoroutine(VolFade());
					StartCoroutine(rl());
				}

			}
		}
		
		// Only a root object whose name contains "Evil Deluxe" counts; it removes a strike,
		// disables capture and is then destroyed.
		if(other.transform.name.Contains("Evil Deluxe") && other.transform.parent == null)
		{
			if(tutorial)
			{
				playerHudScript.instance.BadGlitchNow();
				GameManagement.UtilityScript.FadeScene();
				GameManagement.UtilityScript.PausePlayer();
				GameManagement.UtilityScript.StartLoading();
				Instantiate(Resources.Load<GameObject>("UI/Loading Screen"));
				progressManager.instance.SaveData();
				collectibleManager.instance.SaveData();
				StartCoroutine(VolFade());
				StartCoroutine(rl());
			}
			canCapture = false;
			burgerFarmManager.instance?.ToggleEvilFarm(false);
			dailyInfractionBoardScript.instance.RemoveStrike();

			playerHudScript.instance.Glitch();
			// Without Steam running the achievement call throws, which is caught and only logged.
			try
			{
				Steamworks.SteamUserStats.SetAchievement("ACH_3rdShift");
				Steamworks.SteamUserStats.StoreStats();
			}
			catch
			{
				Debug.Log("Could not find steamworks");
    		}
    			Destroy(other.transform.gameObject);
		}

	}

	/// <summary>
	/// Outside the tutorial this takes 2 health at once, then 1 every 4 s while health is above 0;
	/// it runs until Escape stops it.
	/// </summary>
	IEnumerator PlayerDamage()
	{
		if(!tutorial)
		playerHudScript.instance.RemoveHealth(2, "normal");
		while(true)
		{
			yield return new WaitForSeconds(4);
			if(tutorial == false)
			{
			if(progressManager.instance.health > 0)
				{
				playerHudScript.instance.RemoveHealth(1, "normal");
				}
			}
		}	
	}
	
	IEnumerator VolFade()
	{
		// Lowers the global listener volume by the frame time on each step until it reaches 0 or
		// below.
		while(AudioListener.volume > 0)
		{
			yield return new WaitForSeconds(0.01f);
			AudioListener.volume -= Time.deltaTime;
		}
	}

	/// <summary>
	/// While positive, escapeTimer drains at escapeMultiplier per second and each press adds 1.
	/// With the starting multiplier 2, pressing 5 times a second nets about 3 per second, so the
	/// timer passes 10 after roughly 3.4 s. The check runs before the press is added, so Escape
	/// fires on the frame after passing 10.
	/// </summary>
	void EscapeFunction()
	{
		if(!playerHudScript.instance.dead)
		{
			if(playerCaptured)
			{
				if(escapeTimer > 0)
				{
					escapeTimer -= Time.deltaTime * escapeMultiplier;
				}
				if(escapeTimer > 10)
				{
					Escape();
					escapeTimer = 0;
				}
				// id is refreshed at the top of Update, before this runs.
				if(Input.GetKeyDown(KeyCode.Space) || inputManager.instance.GetKeyDown(KeybindingActions.Jump) || id.Action3.WasPressed)
				{
					escapeTimer += 1;
				}
			}
		}
	}
	public void Escape()
	{
		// Undoes the capture: restores the player camera, places the player at her position, and
		// sets her to statue until CoolDown resumes the chase after 3 s, then teleports her away.
		behavior = Behavior.statue;
		anim.SetBool("Walk", false);
		hasTransformed = false;
		// playerDamageCo is only set by a capture, so this expects to run after one.
		StopCoroutine(playerDamageCo);
		escapeMultiplier += 1;
		captureCamera.SetActive(false);
		playerCamera.SetActive(true);
		KinematicCharacterMotor.instance.SetPosition(transform.position, true);
		playerEscapeSound.clip = escapeClips[Random.Range(0, escapeClips.Length)];
		playerEscapeSound.Play();
		escapeSound.Play();
		anim.SetBool("Kidnap", false);
		StartCoroutine(CoolDown());
		playerCaptured = false;
		DestroyImmediate(escapeCanvas);
		lookat.solver.IKPositionWeight = 0.5f;
		Teleport();
	}
	IEnumerator CoolDown()
	{
		yield return new WaitForSeconds(3);
		hasTransformed = true;
		behavior = Behavior.chase;
	}

	/// <summary>
	/// Waits 5 s after the fade starts, then loads the "Apartment" scene asynchronously.
	/// </summary>
	internal static IEnumerator rl()
	{
		yield return new WaitForSeconds(5);
		SceneManager.LoadSceneAsync("Apartment");
	}
}
