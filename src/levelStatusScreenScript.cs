/*
 * Fills a status screen's three objective labels and three sub-labels with text in the player's
 * chosen language, then two seconds later hides the objective objects whose goals are already
 * done. Start picks one of the per-language string arrays by the language held in progressManager,
 * writes its entries into the six labels and starts LateCheck, which calls CheckProgress.
 * CheckProgress reads three completion flags from oob3Manager and can also be called again from
 * outside to hide objectives finished since.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Michsky.UI.ModernUIPack;
using TMPro;

public class levelStatusScreenScript : MonoBehaviour
{
	/// <summary>
	/// Objects hidden by CheckProgress, one per flag: objective1 for powerOn, objective2 for
	/// pipesFinished, objective3 for charlieContained.
	/// </summary>
	[SerializeField] private GameObject objective1;
	[SerializeField] private GameObject objective2;
	[SerializeField] private GameObject objective3;

	[SerializeField] private TextMeshProUGUI obj1;
	[SerializeField] private TextMeshProUGUI obj2;
	[SerializeField] private TextMeshProUGUI obj3;
	[SerializeField] private TextMeshProUGUI subobj1;
	[SerializeField] private TextMeshProUGUI subobj2;
	[SerializeField] private TextMeshProUGUI subobj3;

	private string lang;

	/// <summary>
	/// Each array needs at least six entries: indices 0 to 2 go to obj1 to obj3 and 3 to 5 go to
	/// subobj1 to subobj3, and a shorter array throws an IndexOutOfRangeException in Start.
	/// </summary>
	[Header("Language")]
	public string[] english;
	public string[] spanish;
	public string[] portuguese;
	public string[] russian;
	public string[] french;
	public string[] turkish;
	public string[] simpchin;
	public string[] tradchin;
	public string[] korean;
	public string[] japanese;
	public string[] italian;
	public string[] german;
	public string[] polish;

	public void CheckProgress()
	{
		bool power = oob3Manager.instance.powerOn;
		bool pipes = oob3Manager.instance.pipesFinished;
		bool charlie = oob3Manager.instance.charlieContained;

		// A true flag only ever deactivates its object and a false flag leaves it as it is, so an
		// objective hidden once stays hidden on later calls.
		if (power == true)
		{
			objective1.SetActive(false);
		}
		if (pipes == true)
		{
			objective2.SetActive(false);
		}
		if (charlie == true)
		{
			objective3.SetActive(false);
		}
	}

	// Start is called before the first frame update
	void Start()
    {
		// The language is read once here, so a language changed afterwards is not shown by this
		// instance.
		lang = progressManager.instance.language;
		switch (lang)
		{
			// Any language string not listed below, including null, falls through to the English
			// text.
			default:
			case "English":
				obj1.text = english[0];
				obj2.text = english[1];
				obj3.text = english[2];
				subobj1.text = english[3];
				subobj2.text = english[4];
				subobj3.text = english[5];
				break;
			case "Spanish":
				obj1.text = spanish[0];
				obj2.text = spanish[1];
				obj3.text = spanish[2];
				subobj1.text = spanish[3];
				subobj2.text = spanish[4];
				subobj3.text = spanish[5];
				break;
			case "Portuguese":
				obj1.text = portuguese[0];
				obj2.text = portuguese[1];
				obj3.text = portuguese[2];
				subobj1.text = portuguese[3];
				subobj2.text = portuguese[4];
				subobj3.text = portuguese[5];
				break;
			case "Russian":
				obj1.text = russian[0];
				obj2.text = russian[1];
				obj3.text = russian[2];
				subobj1.text = russian[3];
				subobj2.text = russian[4];
				subobj3.text = russian[5];
				break;
			case "French":
				obj1.text = french[0];
				obj2.text = french[1];
				obj3.text = french[2];
				subobj1.text = french[3];
				subobj2.text = french[4];
				subobj3.text = french[5];
				break;
			case "Turkish":
				obj1.text = turkish[0];
				obj2.text = turkish[1];
				obj3.text = turkish[2];
				subobj1.text = turkish[3];
				subobj2.text = turkish[4];
				subobj3.text = turkish[5];
				break;
			case "Simplified Chinese":
				obj1.text = simpchin[0];
				obj2.text = simpchin[1];
				obj3.text = simpchin[2];
				subobj1.text = simpchin[3];
				subobj2.text = simpchin[4];
				subobj3.text = simpchin[5];
				break;
			case "Traditional Chinese":
				obj1.text = tradchin[0];
				obj2.text = tradchin[1];
				obj3.text = tradchin[2];
				subobj1.text = tradchin[3];
				subobj2.text = tradchin[4];
				subobj3.text = tradchin[5];
				break;
			case "Korean":
				obj1.text = korean[0];
				obj2.text = korean[1];
				obj3.text = korean[2];
				subobj1.text = korean[3];
				subobj2.text = korean[4];
				subobj3.text = korean[5];
				break;
			case "Japanese":
				obj1.text = japanese[0];
				obj2.text = japanese[1];
				obj3.text = japanese[2];
				subobj1.text = japanese[3];
				subobj2.text = japanese[4];
				subobj3.text = japanese[5];
				break;
			case "Italian":
				obj1.text = italian[0];
				obj2.text = italian[1];
				obj3.text = italian[2];
				subobj1.text = italian[3];
				subobj2.text = italian[4];
				subobj3.text = italian[5];
				break;
			case "German":
				obj1.text = german[0];
				obj2.text = german[1];
				obj3.text = german[2];
				subobj1.text = german[3];
				subobj2.text = german[4];
				subobj3.text = german[5];
				break;
			case "Polish":
				obj1.text = polish[0];
				obj2.text = polish[1];
				obj3.text = polish[2];
				subobj1.text = polish[3];
				subobj2.text = polish[4];
				subobj3.text = polish[5];
				break;
		}
		StartCoroutine(LateCheck());
	}

	private IEnumerator LateCheck ()
	{
		// WaitForSeconds uses scaled time, so the check waits two game seconds and does not resume
		// while Time.timeScale is 0.
		yield return new WaitForSeconds(2f);
		CheckProgress();
	}
}
