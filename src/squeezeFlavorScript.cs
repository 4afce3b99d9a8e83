/*
 * Handles one flavor pump at a malt station. When interacted with, it checks the shared
 * maltAssemblyScript instance for a plate whose cup has volume. If there is one, it adds this
 * pump's flavor string, plays the pump animation and a random sound, and locks further pumps for
 * one second. Otherwise it shows a popup in the player's chosen language.
 */
using GameManagement;
using System.Collections;
using UnityEngine;

public class squeezeFlavorScript : MonoBehaviour, ICrosshair, IInteractive
{
	public string flavor;

	[SerializeField]
	private Animator squeezeAnim;

	[SerializeField]
	private AudioClip[] squeezeSounds;

	[SerializeField]
	private AudioSource squeezeSource;

	/// <summary>
	/// Interaction gate: cleared when a pump starts and set again by delay(), so repeated presses
	/// during the one-second cooldown are ignored.
	/// </summary>
	private bool canPump;

	private float timer;

	private void Start()
	{
		canPump = true;
	}

	/// <summary>
	/// The checks run in order: cooldown first, then whether the assembly holds a plate, then
	/// whether that plate's cup has volume. Each failure returns before any flavor is added.
	/// </summary>
	public void Interact()
	{
		if (!canPump)
		{
			return;
		}
		if (maltAssemblyScript.instance.hasPlate)
		{
			// currentPlate must carry a maltCupScript component, because GetComponent is
			// dereferenced directly.
			if (maltAssemblyScript.instance.currentPlate.GetComponent<maltCupScript>().hasVolume)
			{
				// The flag is cleared before AddFlavor and the coroutine start, so the press
				// counts once even if Interact is called again in the same frame.
				canPump = false;
				maltAssemblyScript.instance.AddFlavor(flavor);
				squeezeAnim.SetTrigger("Pump");
				// Random.Range with int arguments excludes the upper bound, so with 3 clips it
				// returns 0, 1 or 2 and every clip can be picked.
				squeezeSource.clip = squeezeSounds[Random.Range(0, squeezeSounds.Length)];
				squeezeSource.Play();
				StartCoroutine(delay());
				return;
			}
			// A plate is present but its cup is empty. The switch has no default, so a language
			// not listed here shows no popup at all.
			switch (progressManager.instance.language)
			{
			case "English":
				UtilityScript.ContextPopup("Malt Station", "You must have malt mixture in the cup before adding flavoring");
				break;
			case "Spanish":
				UtilityScript.ContextPopup("Máquina de batidos", "Antes de añadir sabores, tienes que llenar el vaso con el batido.");
				break;
			case "Portuguese":
				UtilityScript.ContextPopup("Estação do milk - shake", "Você precisa de um copo cheio de mistura de milk-shake antes de incluir sabores!");
				break;
			case "Russian":
				UtilityScript.ContextPopup("Солодовый аппарат", "Перед добавлением вкусов нужно наполнить чашку солодовой смесью!");
				break;
			case "French":
				UtilityScript.ContextPopup("Machine à milk - shake", "Tu as besoin d'une tasse remplie d'une base de lait en poudre avant d'ajouter des saveurs\u00A0!");
				break;
			case "Turkish":
				UtilityScript.ContextPopup("Malt İstasyonu", "Tatları eklemeden önce malt karışımı ile dolu bir fincana ihtiyacın var!");
				break;
			case "Simplified Chinese":
				UtilityScript.ContextPopup("奶昔站", "在选择口味之前你需要先准备一杯奶昔混合物！");
				break;
			case "Traditional Chinese":
				UtilityScript.ContextPopup("麥芽酒餐台", "你必須先有裝滿麥芽混合物的杯子，才能添加風味！");
				break;
			case "Korean":
				UtilityScript.ContextPopup("밀크셰이크 조리대", "맛을 첨가하려면 우선 컵에 밀크셰이크 혼합물을 채워야 합니다!");
				break;
			case "Japanese":
				UtilityScript.ContextPopup("ミルクステーション", "フレーバーを加える前にコップにミルクシェイク用の材料が入ったカップが必要です！");
				break;
			case "German":
				UtilityScript.ContextPopup("Malzstation", "Du brauchst einen Becher voller Malzmischung, bevor du Geschmacksstoffe hinzufügen kannst!");
				break;
			case "Italian":
				UtilityScript.ContextPopup("Postazione frappè", "Ti serve un tazza piena di frappè prima di poter aggiungere i sapori!");
				break;
			case "Polish":
				UtilityScript.ContextPopup("Stacja koktajlowa", "Zanim dodasz smak, musisz napełnić kubek mieszanką koktajlową!");
				break;
			}
			return;
		}
		// No plate is held. Only the English text differs from the empty-cup popup above; the
		// other languages repeat the same strings.
		switch (progressManager.instance.language)
		{
		case "English":
			UtilityScript.ContextPopup("Malt Station", "You need a cup filled with malt mixture before adding flavors!");
			break;
		case "Spanish":
			UtilityScript.ContextPopup("Máquina de batidos", "Antes de añadir sabores, tienes que llenar el vaso con el batido.");
			break;
		case "Portuguese":
			UtilityScript.ContextPopup("Estação do milk - shake", "Você precisa de um copo cheio de mistura de milk-shake antes de incluir sabores!");
			break;
		case "Russian":
			UtilityScript.ContextPopup("Солодовый аппарат", "Перед добавлением вкусов нужно наполнить чашку солодовой смесью!"); 
			break;
		case "French":
			UtilityScript.ContextPopup("Machine à milk - shake", "Tu as besoin d'une tasse remplie d'une base de lait en poudre avant d'ajouter des saveurs\u00A0!");
			break;
		case "Turkish":
			UtilityScript.ContextPopup("Malt İstasyonu", "Tatları eklemeden önce malt karışımı ile dolu bir fincana ihtiyacın var!");  
			break;
		case "Simplified Chinese":
			UtilityScript.ContextPopup("奶昔站", "在选择口味之前你需要先准备一杯奶昔混合物！");
			break;
		case "Traditional Chinese":
			UtilityScript.ContextPopup("麥芽酒餐台", "你必須先有裝滿麥芽混合物的杯子，才能添加風味！");
			break;
		case "Korean":
			UtilityScript.ContextPopup("밀크셰이크 조리대", "맛을 첨가하려면 우선 컵에 밀크셰이크 혼합물을 채워야 합니다!");
			break;
		case "Japanese":
			UtilityScript.ContextPopup("ミルクステーション", "フレーバーを加える前にコップにミルクシェイク用の材料が入ったカップが必要です！");
			break;
		case "German":
			UtilityScript.ContextPopup("Malzstation", "Du brauchst einen Becher voller Malzmischung, bevor du Geschmacksstoffe hinzufügen kannst!");
			break;
		case "Italian":
			UtilityScript.ContextPopup("Postazione frappè", "Ti serve un tazza piena di frappè prima di poter aggiungere i sapori!");
			break;
		case "Polish":
			UtilityScript.ContextPopup("Stacja koktajlowa", "Zanim dodasz smak, musisz napełnić kubek mieszanką koktajlową!");
			break;
		}
	}

	/// <summary>
	/// Runs as a coroutine on this component, so the one-second wait is in scaled game time. If the
	/// component is disabled or destroyed before it finishes, canPump stays false.
	/// </summary>
	private IEnumerator delay()
	{
		yield return new WaitForSeconds(1f);
		canPump = true;
	}
}
