/*
 * A door the player interacts with. While locked it only shows a localized hint, and once unlocked
 * the first interaction plays the opening animation and sound.
 */
using GameManagement;
using UnityEngine;

public class hotelDoorScript : MonoBehaviour, ICrosshair, IInteractive
{
	public bool locked;

	private Animator anim;

	private AudioSource source;

	/// <summary>
	/// Set once the door has opened, so later interactions do nothing.
	/// </summary>
	private bool hashap;

	private void Start()
	{
		source = GetComponent<AudioSource>();
		anim = GetComponent<Animator>();
		// Every door starts locked whatever the inspector value; locked is public, so unlocking
		// has to come from another script after Start.
		locked = true;
	}

	public void Interact()
	{
		if (locked)
		{
			// The hint is chosen by the saved language name; an unlisted language gives no popup,
			// so the interaction has no visible effect.
			switch (progressManager.instance.language)
			{
			case "English":
				UtilityScript.ContextPopup("Locked Doors", "It's locked... Maybe there's a way through, take a look around!");
				break;
			case "Spanish":
				UtilityScript.ContextPopup("Puerta cerrada", "Quizá haya otra forma de acceder; echa un vistazo.");
				break;
			case "Portuguese":
				UtilityScript.ContextPopup("Portas trancadas", "Está trancada... Talvez haja outro jeito de entrar, dê uma olhada em volta");
				break;
			case "Russian":
				UtilityScript.ContextPopup("Запертые двери", "Заперто... Может быть, где-то есть проход. Осмотритесь.");
				break;
			case "French":
				UtilityScript.ContextPopup("Porte fermée", "C'est fermé à clé, mais il y a peut-être un autre moyen de passer...");
				break;
			case "Turkish":
				UtilityScript.ContextPopup("Kilitli Kapılar", "Kapı kilitli... Belki bir geçiş yolu vardır, etrafa bakın");
				break;
			case "Simplified Chinese":
				UtilityScript.ContextPopup("门已锁", "锁住了…也许有地方能绕过去，四处看看");
				break;
			case "Traditional Chinese":
				UtilityScript.ContextPopup("上鎖的門", "上鎖了... 也許有其他途徑，在附近看看");
				break;
			case "Korean":
				UtilityScript.ContextPopup("문 잠김", "잠겨 있습니다... 들어갈 방법이 있을지도 모르니 주위를 살펴보세요.");
				break;
			case "Japanese":
				UtilityScript.ContextPopup("カギが掛かっている", "開かないようです。もしかしたら他の方法があるかもしれません。見てみよう");
				break;
			case "Italian":
				UtilityScript.ContextPopup("Porte chiuse", "È chiusa a chiave... Forse c'è un passaggio. Dai un'occhiata in giro.");
				break;
			case "German":
				UtilityScript.ContextPopup("Verschlossene Türen", "Fest verschlossen ... Vielleicht kommst du irgendwie hier durch, sieh dich um.");
				break;
			case "Polish":
				UtilityScript.ContextPopup("Zamknięte drzwi", "Zamknięte... Może znajdziesz jakieś przejście, rozejrzyj się.");
				break;
			}
		}
		else if (!hashap)
		{
			// Drives the Animator through its Open bool, which stays true, so the door never
			// closes from here.
			anim.SetBool("Open", value: true);
			source.Play();
			hashap = true;
		}
	}
}
