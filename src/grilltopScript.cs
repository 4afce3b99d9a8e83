/*
 * Tracks meat resting on a grill surface and passes the grill's on/off state to it. Collisions
 * tagged Meat add the object to patty, and exits remove one entry. ToggleGrill flips grillOn and
 * sets onCookSurface on each listed patty that has a cook_BurgerScript. Meat that lands while the
 * grill is off still joins the list, but first shows a popup in the player's language telling them
 * to switch the appliances on. Any hotdogScript that touches the surface starts burning only if
 * the grill is already on at contact, and stops burning when it leaves.
 */
using System.Collections.Generic;
using GameManagement;
using UnityEngine;

public class grilltopScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ToggleGrill()
	{
		this.grillOn = !this.grillOn;
		// Patties without cook_BurgerScript are skipped in both loops; onCookSurface is only
		// changed here, never in the collision handlers.
		if (this.grillOn && this.patty.Count > 0)
		{
			foreach (GameObject meat in this.patty)
			{
				cook_BurgerScript cook = meat.GetComponent<cook_BurgerScript>();
				if (cook != null)
				{
					cook.onCookSurface = true;
				}
			}
		}
		if (!this.grillOn && this.patty.Count > 0)
		{
			foreach (GameObject meat in this.patty)
			{
				cook_BurgerScript cook = meat.GetComponent<cook_BurgerScript>();
				if (cook != null)
				{
					cook.onCookSurface = false;
				}
			}
		}
	}

	private void OnCollisionEnter(Collision c)
	{
		if (c.transform.tag == "Meat")
		{
			if (!this.grillOn)
			{
				// Each branch passes a title and a message in one language; a null language, or
				// one not in this chain, shows no popup.
				string language = progressManager.instance.language;
				if (language != null)
				{
					if (!(language == "English"))
					{
						if (!(language == "Spanish"))
						{
							if (!(language == "Portuguese"))
							{
								if (!(language == "Russian"))
								{
									if (!(language == "French"))
									{
										if (!(language == "Turkish"))
										{
											if (!(language == "Simplified Chinese"))
											{
												if (!(language == "Traditional Chinese"))
												{
													if (!(language == "Korean"))
													{
														if (!(language == "Japanese"))
														{
															if (!(language == "Italian"))
															{
																if (!(language == "German"))
																{
																	if (language == "Polish")
																	{
																		UtilityScript.ContextPopup("Sterowanie urządzeniami", "Musisz włączyć urządzenia!");
																	}
																}
																else
																{
																	UtilityScript.ContextPopup("Geräteschalter (Appliances)", "Du musst die Geräte einschalten!");
																}
															}
															else
															{
																UtilityScript.ContextPopup("Controllo attrezzature", "Devi accendere le attrezzature!");
															}
														}
														else
														{
															UtilityScript.ContextPopup("主電源コントロール", "主電源をオンにする必要があります！");
														}
													}
													else
													{
														UtilityScript.ContextPopup("기기 제어", "기기를 켜야 합니다!");
													}
												}
												else
												{
													UtilityScript.ContextPopup("電器控制", "你需要啟動電器！");
												}
											}
											else
											{
												UtilityScript.ContextPopup("电器操作", "你需要打开电器设备！");
											}
										}
										else
										{
											UtilityScript.ContextPopup("Elektrikli Aletler Kontrolü", "Elektrikli aletleri çalıştırman gerek!");
										}
									}
									else
									{
										UtilityScript.ContextPopup("Allumage des appareils", "Tu dois allumer les appareils\u00A0!");
									}
								}
								else
								{
									UtilityScript.ContextPopup("Управление приборами", "Нужно включить приборы!");
								}
							}
							else
							{
								UtilityScript.ContextPopup("Controle de aparelhos", "Você precisa ligar os aparelhos (Appliances)!");
							}
						}
						else
						{
							UtilityScript.ContextPopup("Control de máquinas", "Tienes que encender las máquinas. Hazlo con el botón amarillo que hay junto al reloj.");
						}
					}
					else
					{
						UtilityScript.ContextPopup("Appliance Control", "You need to turn the appliances on");
					}
				}
			}
			// Every contact adds an entry, so one patty can be listed more than once; Remove on
			// exit drops only one occurrence.
			this.patty.Add(c.transform.gameObject);
		}
		// This check runs for any collider, whether or not it is tagged Meat.
		hotdogScript component = c.transform.GetComponent<hotdogScript>();
		if (component != null && this.grillOn)
		{
			component.isBurning = true;
		}
	}

	private void OnCollisionExit(Collision c)
	{
		if (c.transform.tag == "Meat")
		{
			this.patty.Remove(c.transform.gameObject);
		}
		hotdogScript component = c.transform.GetComponent<hotdogScript>();
		// Leaving the grill clears isBurning whether or not the grill is on.
		if (component != null)
		{
			component.isBurning = false;
		}
	}

	public bool grillOn;

	public List<GameObject> patty;

	public bool grillUpgrade1;

	public bool grillUpgrade2;
}
