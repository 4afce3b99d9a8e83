/*
 * At Start, tries once to parse the text typed in that frame as a KeyCode name, ignoring case, and
 * prints any match.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class rebindSeqScript : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI actionText;

	public string lastInputKey;

	private void Start()
	{
		StartCoroutine(KeyRebinds());
	}

	private void Update()
	{
	}

	/// <summary>
	/// Runs a single pass and ends after one yield, so only the first frame's typed text is ever
	/// read.
	/// </summary>
	private IEnumerator KeyRebinds()
	{
		string m_string = Input.inputString;
		// An empty or non-matching input string prints nothing.
		KeyCode key;
		if (Enum.TryParse(m_string, true, out key))
		{
			print(key);
		}
		yield return null;
	}
}
