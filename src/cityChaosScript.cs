/*
 * Drives the city's chaos mode. Each chaos event plays a random sound, swaps the skybox, triggers
 * the HUD glitch and gives every slot of each listed renderer a random material. The object
 * survives Start only when the saved "defeatcharlie" flag is 1. If chaos is already on at Start,
 * one event fires at once and the repeating timer begins. Otherwise EnableChaos does both later,
 * and TimedOccurances then repeats the event for as long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class cityChaosScript : MonoBehaviour
{
	public static cityChaosScript instance;

	public bool chaos;

	[Header("Random Materials")]
	[SerializeField]
	private MeshRenderer[] randomMats;

	[SerializeField]
	private Material[] randomMaterials;

	[SerializeField]
	[Header("Skybox")]
	private Material[] skyboxMaterials;

	[Header("SFX")]
	[SerializeField]
	private AudioClip[] simChangeSounds;

	[SerializeField]
	private AudioSource simChange;

	[SerializeField]
	public string[] locs;

	[SerializeField]
	public string[] objectives;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		// Without the saved flag the whole object is destroyed, even though Awake has already set
		// instance.
		if (FileBasedPrefs.GetInt("defeatcharlie", 0) != 1)
		{
			Object.Destroy(base.gameObject);
		}
		else
		{
			if (!chaos)
			{
				return;
			}
			StartCoroutine(TimedOccurances());
			simChange.clip = simChangeSounds[Random.Range(0, simChangeSounds.Length)];
			simChange.Play();
			RenderSettings.skybox = skyboxMaterials[Random.Range(0, skyboxMaterials.Length)];
			playerHudScript.instance.GlitchNow();
			MeshRenderer[] array = randomMats;
			foreach (MeshRenderer meshRenderer in array)
			{
				List<Material> list = new List<Material>();
				// The replacement array has one slot per current material, each drawn
				// independently; a renderer with three slots may get three different or repeated
				// materials.
				for (int j = 0; j < meshRenderer.materials.Length; j++)
				{
					list.Add(randomMaterials[Random.Range(0, randomMaterials.Length)]);
				}
				// The whole array is assigned back because materials returns a copy, and editing
				// that copy's elements would not change the renderer.
				Material[] materials = (meshRenderer.materials = list.ToArray());
				GameObject.Find("Location Text").GetComponent<TextMeshProUGUI>();
				StartCoroutine(ChaosDelay());
			}
		}
	}

	private IEnumerator ChaosDelay()
	{
		yield return new WaitForSeconds(0.5f);
	}

	public void EnableChaos()
	{
		// The chaos check keeps a second call from starting another endless timer.
		if (!chaos)
		{
			simChange.clip = simChangeSounds[Random.Range(0, simChangeSounds.Length)];
			simChange.Play();
			RenderSettings.skybox = skyboxMaterials[Random.Range(0, skyboxMaterials.Length)];
			playerHudScript.instance.GlitchNow();
			MeshRenderer[] array = randomMats;
			foreach (MeshRenderer meshRenderer in array)
			{
				List<Material> list = new List<Material>();
				for (int j = 0; j < meshRenderer.materials.Length; j++)
				{
					list.Add(randomMaterials[Random.Range(0, randomMaterials.Length)]);
				}
				Material[] materials = (meshRenderer.materials = list.ToArray());
			}
			chaos = true;
			StartCoroutine(TimedOccurances());
		}
	}

	private IEnumerator TimedOccurances()
	{
		while (true)
		{
			// Integer Range excludes the upper bound, so the wait is 25 to 39 whole seconds.
			yield return new WaitForSeconds(Random.Range(25, 40));
			simChange.clip = simChangeSounds[Random.Range(0, simChangeSounds.Length)];
			simChange.Play();
			RenderSettings.skybox = skyboxMaterials[Random.Range(0, skyboxMaterials.Length)];
			playerHudScript.instance.GlitchNow();
			MeshRenderer[] array = randomMats;
			foreach (MeshRenderer meshRenderer in array)
			{
				List<Material> list = new List<Material>();
				for (int j = 0; j < meshRenderer.materials.Length; j++)
				{
					list.Add(randomMaterials[Random.Range(0, randomMaterials.Length)]);
				}
				Material[] materials = (meshRenderer.materials = list.ToArray());
			}
		}
	}
}
