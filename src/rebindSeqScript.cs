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

	private IEnumerator KeyRebinds()
	{
		// Runs once at Start; the coroutine does not loop.
		string m_string = Input.inputString;
		// Enum.Parse throws on an empty or non-matching input string.
		print((KeyCode)Enum.Parse(typeof(KeyCode), m_string));
		yield return null;
	}
}
