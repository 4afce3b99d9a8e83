/*
 * Controls a hatch sealed by old wood that only an explosion can open. Interacting while it is
 * still closed shows a hint popup in the player's language; once it is open, Interact does
 * nothing. OnExplosion hides the wood, swaps which box collider is active, plays a cue and saves a
 * flag under playerprefid. Start reads that flag, so a hatch opened earlier stays open after a
 * reload, without the cue replaying.
 */
using GameManagement;
using UnityEngine;

public class hiddenHatchDoorScript : MonoBehaviour, ICrosshair, IExplodable, IInteractive
{
	public void Interact()
	{
		if (!this.open)
		{
			// Each branch gives a title and a hint in one language; a null language, or one not
			// listed, shows nothing.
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
																	UtilityScript.ContextPopup("Sekretne strefy", "Muszę znaleźć sposób, żeby wysadzić to stare drewno.");
																}
															}
															else
															{
																UtilityScript.ContextPopup("Geheimer Bereich", "Ich muss einen Weg finden, dieses alte Holz in die Luft zu jagen.");
															}
														}
														else
														{
															UtilityScript.ContextPopup("Aree segrete", "Devo trovare un modo per far saltare in aria questo vecchio pezzo di legno");
														}
													}
													else
													{
														UtilityScript.ContextPopup("シークレットエリア", "この古い木を爆破させる必要がありそうです");
													}
												}
												else
												{
													UtilityScript.ContextPopup("비밀 지역", "이 낡은 나무를 터뜨릴 방법을 찾아야 합니다.");
												}
											}
											else
											{
												UtilityScript.ContextPopup("秘密區域", "我得想辦法炸掉這個老舊木栓");
											}
										}
										else
										{
											UtilityScript.ContextPopup("秘密区域", "得想办法炸开这根老旧的木栓");
										}
									}
									else
									{
										UtilityScript.ContextPopup("Gizli Bölgeler", "Bu eski ahşap kirişi havaya uçurmanın bir yolunu bulmam gerek");
									}
								}
								else
								{
									UtilityScript.ContextPopup("Zones secrètes", "Je dois trouver le moyen de faire sauter ça...");
								}
							}
							else
							{
								UtilityScript.ContextPopup("Секретные зоны", "Нужно найти способ подорвать эту старую деревяшку.");
							}
						}
						else
						{
							UtilityScript.ContextPopup("Áreas secretas", "Preciso encontrar uma maneira de explodir essa madeira velha");
						}
					}
					else
					{
						UtilityScript.ContextPopup("Zonas secretas", "Hay que hacer saltar por los aires el tablón.");
					}
				}
				else
				{
					UtilityScript.ContextPopup("Secret Areas", "I need to find a way to blow up this old wood");
				}
			}
		}
	}

	public void OnExplosion()
	{
		// Calling OnExplosion again repeats all of these steps, including the cue.
		this.oldWood.SetActive(false);
		this.open = true;
		FileBasedPrefs.SetInt(this.playerprefid, 1);
		this.cue.Play();
		this.col.enabled = true;
		this.bombCol.enabled = false;
	}

	private void Start()
	{
		// playerprefid is the only key for the saved state, so hatches that share an id open
		// together on load.
		if (FileBasedPrefs.GetInt(this.playerprefid, 0) == 1)
		{
			this.oldWood.SetActive(false);
			this.open = true;
			this.col.enabled = true;
			this.bombCol.enabled = false;
		}
	}

	public bool open;

	[SerializeField]
	private GameObject oldWood;

	public string playerprefid;

	[SerializeField]
	private AudioSource cue;

	[SerializeField]
	private BoxCollider col;

	[SerializeField]
	private BoxCollider bombCol;
}
