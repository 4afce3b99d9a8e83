using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton. It starts an unused scare near the player, or plays a whisper when no
/// scare is left nearby.
/// </summary>
public class scareManagerScript : MonoBehaviour
{


	public static scareManagerScript instance;
	private GameObject player;
	public bool filmMode;

	private AudioSource source;

	[Header("Reference Information")]
	[SerializeField] private AudioClip[] whispers;

	/// <summary>
	/// The first instance becomes the shared one and survives scene loads. A later copy removes
	/// this component only.
	/// </summary>
	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy(this);
		}
	}

	private void Start()
	{
		GetPlayerReference();
		source = GetComponentInChildren<AudioSource>();
		
	}

	private void Update()
	{
	}

	void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	/// <summary>
	/// Looks up the player by name after every scene load so the reference points at the newly
	/// loaded scene's character.
	/// </summary>
	void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		player = GameObject.Find("Main Character");
	}

	public void GetPlayerReference()
	{
		player = GameObject.Find("Main Character");
	}

	/// <summary>
	/// Does nothing in film mode. A player named "Main Character" must exist, and whispers must not
	/// be empty when no scare is found.
	/// </summary>
	public void ScareSearch()
	{
		if (!filmMode)
		{
			//Make a big radius around the player calculated upon a Y level too so you can't scare stuff
			//above or below the player "DIRECTLY".
			Collider[] hitColliders = Physics.OverlapSphere(player.transform.position, 35f);
			List<IScary> allColliders = new List<IScary>();
			//Iterate through and if it's a scareable object, add it to a list.

			if (hitColliders.Length != 0)
			{
				foreach (var item in hitColliders)
				{
					IScary tempValue = item.transform.GetComponent<IScary>();
					if (tempValue != null)
					{

						//IF has already happened, do NOT add.
						if (!tempValue.hasHappened)
						{
							allColliders.Add(tempValue);

						}
					}
				}
			}

			// The integer Random.Range(0, 2) gives 0 or 1, so a scare and a crawler spawn are each
			// chosen half the time.
			if (allColliders.Count > 0)
			{
				//Pick a random option.
				if (Random.Range(0, 2) == 1)
				{
					var choice = Random.Range(0, allColliders.Count);
					allColliders[choice].StartScare();

				}
				else
				{
					SpawnCrawler();
				}


			}
			else
			{
				print("NO Scare objects found!");

				// Fully 3D, so the whisper is heard from the offset position.
				source.spatialBlend = 1;
				source.volume = 4.5f;
				source.transform.position = player.transform.position;
				// Every axis gets a positive offset of 3 to 8.5. A player at (0,0,0) hears it from
				// between (3,3,3) and (8.5,8.5,8.5).
				source.transform.position = source.transform.position + new Vector3(Random.Range(3f, 8.5f), Random.Range(3f, 8.5f), Random.Range(3f, 8.5f));
				source.clip = whispers[Random.Range(0, whispers.Length)];
				source.Play();


				if (Random.Range(0, 2) == 1)
				{
					SpawnCrawler();
				}
			}
		}
	}

	/// <summary>
	/// Spawns only in BurgerFarm once day 1 has started. Some monsters need a later day, and
	/// otherwise the roll spawns nothing. The scene needs an "Explosive Guy Spawn" object.
	/// </summary>
	static void SpawnCrawler()
	{

        //Don't load the crawler until you've at least started day 1.
        if (progressManager.instance.currentDay <= 0)
            return;
		//Spawn in something random.
		if (SceneManager.GetActiveScene().name == "BurgerFarm")
		{
			switch (Random.Range(0, 4))
			{
				case 0:

					//We want to spawn in a happy run by mob on level "FrontCounter"
					Instantiate(Resources.Load<GameObject>("AI/Weird Customer"), GameObject.Find("Explosive Guy Spawn").transform.position, Quaternion.identity);

					break;
				case 1:
					if (progressManager.instance.currentDay >= 2)
						Instantiate(Resources.Load<GameObject>("AI/Old Warehouse AI"), GameObject.Find("Explosive Guy Spawn").transform.position, Quaternion.identity);
					break;
				case 2:
					if (progressManager.instance.currentDay >= 3)
						Instantiate(Resources.Load<GameObject>("AI/Burnt Ghost AI"), GameObject.Find("Explosive Guy Spawn").transform.position, Quaternion.identity);
					break;
				case 3:
					if (progressManager.instance.currentDay >= 1)
                        Instantiate(Resources.Load<GameObject>("AI/Scary Vent Customer"), GameObject.Find("Explosive Guy Spawn").transform.position, Quaternion.identity);
					break;
			}

		}
	}
	public void SpawnHappy()
	{
		if (SceneManager.GetActiveScene().name == "BurgerFarm")
		{
			//Only do this if we're "on the clock" and the farm isn't already evil AND the farm is open (to the public.)
			//We don't want to force the player to work not when they're open.
			if (!burgerFarmManager.instance.isEvilFarm && burgerFarmManager.instance.isOnTheClock && burgerFarmManager.instance.isOpen)
			{
				burgerFarmManager.instance.ToggleEvilFarm(true);
			}
		}
	}

	IEnumerator SelfDestruct(GameObject obj)
	{
		yield return new WaitForSeconds(5);
		Destroy(obj);

	}
}
