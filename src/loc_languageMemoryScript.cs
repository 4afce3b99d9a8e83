/*
 * Points a HorizontalSelector on the same GameObject at the item for the language stored in
 * progressManager, then redraws it. Start, OnEnable and each press of P run the same end-of-frame
 * Delay coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Michsky.UI.ModernUIPack;

public class loc_languageMemoryScript : MonoBehaviour
{
    private HorizontalSelector selector;

    private void Update()
	{
        if (Input.GetKeyDown(KeyCode.P))
		{
			StartCoroutine(Delay());
		}	
	}

	void Start()
    {
		StartCoroutine(Delay());
	}

	private void OnEnable()
    {
		StartCoroutine(Delay());
	}

	private IEnumerator Delay()
	{
		yield return new WaitForEndOfFrame();

		selector = this.GetComponent<HorizontalSelector>();

		// Here German is index 10 and Italian 11, so the selector's items must be in that order;
		// an unlisted language keeps the current index, but UpdateUI still runs.
		switch (progressManager.instance.language)
		{
			case "English":
				selector.index = 0;
				break;
			case "Spanish":
				selector.index = 1;
				break;
			case "Portuguese":
				selector.index = 2;
				break;
			case "Russian":
				selector.index = 3;
				break;
			case "French":
				selector.index = 4;
				break;
			case "Turkish":
				selector.index = 5;
				break;
			case "Simplified Chinese":
				selector.index = 6;
				break;
			case "Traditional Chinese":
				selector.index = 7;
				break;
			case "Korean":
				selector.index = 8;
				break;
			case "Japanese":
				selector.index = 9;
				break;
			case "German":
				selector.index = 10;
				break;
			case "Italian":
				selector.index = 11;
				break;
			case "Polish":
				selector.index = 12;
				break;
		}

		selector.UpdateUI();
	}
}
