/*
 * Heats hotdogs that touch it. While isHot, a hotdog that collides with it starts cooking, and
 * leaving contact stops the cooking. When not hot, any collision shows a localized reminder to
 * switch the appliances on.
 */
using GameManagement;
using UnityEngine;

public class hotdog_WarmerScript : MonoBehaviour
{
	public bool isHot;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnCollisionEnter(Collision c)
	{
		if (isHot)
		{
			// Cooking only starts on the first frame of contact, so a hotdog already resting here
			// when isHot turns true does not cook until it touches again.
			hotdogScript component = c.transform.GetComponent<hotdogScript>();
			if (component != null)
			{
				component.cooking = true;
			}
		}
		else
		{
			// Picks the popup text by the saved language name; a name not listed here shows
			// nothing.
			switch (progressManager.instance.language)
			{
			case "English":
				UtilityScript.ContextPopup("Appliance Control", "You need to turn the appliances on");
				break;
			case "Spanish":
				UtilityScript.ContextPopup("Control de máquinas", "Tienes que encender las máquinas. Hazlo con el botón amarillo que hay junto al reloj.");
				break;
			case "Portuguese":
				UtilityScript.ContextPopup("Controle de aparelhos", "Você precisa ligar os aparelhos (Appliances)!");
				break;
			case "Russian":
				UtilityScript.ContextPopup("Управление приборами", "Нужно включить приборы!");
				break;
			case "French":
				UtilityScript.ContextPopup("Allumage des appareils", "Tu dois allumer les appareils\u00A0!");
				break;
			case "Turkish":
				UtilityScript.ContextPopup("Elektrikli Aletler Kontrolü", "Elektrikli aletleri çalıştırman gerek!");
				break;
			case "Simplified Chinese":
				UtilityScript.ContextPopup("电器操作", "你需要打开电器设备！");
				break;
			case "Traditional Chinese":
				UtilityScript.ContextPopup("電器控制", "你需要啟動電器！");
				break;
			case "Korean":
				UtilityScript.ContextPopup("기기 제어", "기기를 켜야 합니다!");
				break;
			case "Japanese":
				UtilityScript.ContextPopup("主電源コントロール", "主電源をオンにする必要があります！");
				break;
			case "Italian":
				UtilityScript.ContextPopup("Controllo attrezzature", "Devi accendere le attrezzature!");
				break;
			case "German":
				UtilityScript.ContextPopup("Geräteschalter (Appliances)", "Du musst die Geräte einschalten!");
				break;
			case "Polish":
				UtilityScript.ContextPopup("Sterowanie urządzeniami", "Musisz włączyć urządzenia!");
				break;
			}
		}
	}

	private void OnCollisionExit(Collision c)
	{
		// Cooking is cleared on exit whether or not the warmer is hot, so lifting a hotdog always
		// stops its cookLevel from growing.
		hotdogScript component = c.transform.GetComponent<hotdogScript>();
		if (component != null)
		{
			component.cooking = false;
		}
	}
}
