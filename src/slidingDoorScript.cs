/*
 * Opens and closes a sliding door when the player interacts with it, animating it and playing a
 * random open or close clip. While the saved day is 0 or below, it stays shut and shows a popup in
 * the player's language instead.
 */
using UnityEngine;
using GameManagement;


public class slidingDoorScript : MonoBehaviour, ICrosshair, IInteractive {
	Animator anim;
	public bool isOpen = false;
	AudioSource source;
	[SerializeField] AudioClip[] sliderOpen;
	[SerializeField] AudioClip[] sliderClose;

	/// <summary>
	/// Read once in Start, so the door's locked state is fixed for as long as this object lives.
	/// </summary>
	int currentDay;

	void Start() {
		anim = GetComponent<Animator>();
		source = GetComponent<AudioSource>();
		currentDay = progressManager.instance.currentDay;
	}

	// Update is called once per frame
	void Update() {

	}

	/// <summary>
	/// Implemented explicitly, so it is reached only through an IInteractive reference.
	/// </summary>
	void IInteractive.Interact() {
		isOpen = !isOpen;

		// A currentDay of 0 or less keeps the door shut; from day 1 on, each interaction toggles
		// it.
		if (currentDay > 0) {
			if (isOpen) {
				anim.SetBool("Open", true);
				// Random.Range with int bounds excludes the upper bound, so any clip index can be
				// picked; each clip array needs at least one clip or the indexing throws.
				source.clip = sliderOpen[Random.Range(0, sliderOpen.Length)];
				source.Play();
			}
			if (!isOpen) {
				anim.SetBool("Open", false);
				source.clip = sliderClose[Random.Range(0, sliderClose.Length)];
				source.Play();
			}
		}
		else {
			string lang = progressManager.instance.language;
			// A language with no case here shows no popup at all.
			switch (lang) {
				case "English":
					UtilityScript.ContextPopup("Door Jam!", "This door won't open right now, try again tomorrow");
					break;

				case "Spanish":
					UtilityScript.ContextPopup("Puerta atascada!", "Esta puerta no se abre ahora mismo; vuelve a intentarlo mañana.");
					break;

				case "Portuguese":
					UtilityScript.ContextPopup("Porta emperrada!", "Esta porta não vai abrir agora, tente amanhã de novo");
					break;

				case "Russian":
					UtilityScript.ContextPopup("Дверь заклинило!", "Эта дверь сейчас не откроется, попробуйте завтра.");
					break;

				case "French":
					UtilityScript.ContextPopup("Porte bloquée", "Impossible de l'ouvrir pour le moment, réessaie demain");
					break;

				case "Turkish":
					UtilityScript.ContextPopup("Kapı Sıkışmış!", "Bu kapı şu anda açılmayacak, yarın tekrar dene");
					break;

				case "Simplified Chinese":
					UtilityScript.ContextPopup("门卡住了！", "暂时还打不开这扇门，明天再试试吧");
					break;

				case "Traditional Chinese":
					UtilityScript.ContextPopup("卡死的門！", "這扇門現在沒辦法打開，明天再試一次");
					break;

                case "Korean":
					UtilityScript.ContextPopup("문 걸림!", "이 문은 지금 열리지 않습니다. 내일 다시 시도해보세요.");
					break;

                case "Japanese":
					UtilityScript.ContextPopup("ドアは開きません", "何かが邪魔して開きません。明日試してみましょう");
					break;

                case "Italian":
					UtilityScript.ContextPopup("Porta bloccata!", "Questa porta non si apre in questo momento, riprova domani");
					break;

                case "German":
					UtilityScript.ContextPopup("Tür versperrt", "Diese Tür lässt sich im Moment nicht öffnen, versuche es morgen noch einmal.");
					break;

                case "Polish":
					UtilityScript.ContextPopup("Drzwi są zablokowane!", "Teraz te drzwi się nie otworzą, spróbuj ponownie jutro.");
					break;
            }
        }
    }

}
