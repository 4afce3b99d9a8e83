/*
 * Sets the TextMeshPro text on its own GameObject to one of thirteen inspector strings, chosen by
 * the "language" value read from FileBasedPrefs. Start and OnEnable both cache the component and
 * run Delay, which reads the language, waits for the end of the frame and then writes the text
 * with any exception swallowed. ForceRefresh does the same switch at once, without waiting or
 * catching.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class loc_endCredits : MonoBehaviour
{
    private TextMeshProUGUI t;

	[Header("String Information")]
	[SerializeField] public string english;
	[SerializeField] public string spanish;
	[SerializeField] public string portuguese;
	[SerializeField] public string russian;
	[SerializeField] public string french;
	[SerializeField] public string turkish;
	[SerializeField] public string simpChinese;
	[SerializeField] public string tradChinese;
	[SerializeField] public string korean;
	[SerializeField] public string japanese;
	[SerializeField] public string italian;
	[SerializeField] public string german;
	[SerializeField] public string polish;

    void Start()
    {
		t = GetComponent<TextMeshProUGUI>();
		StartCoroutine(Delay());
	}

	/// <summary>
	/// On first activation OnEnable runs before Start, so Delay is started twice and the same
	/// string is written twice.
	/// </summary>
	private void OnEnable()
    {
		t = GetComponent<TextMeshProUGUI>();
		StartCoroutine(Delay());
	}

	public void ForceRefresh()
	{
		// An unlisted language matches no case and leaves the current text untouched; t must
		// already be set by Start or OnEnable, or the assignment throws a NullReferenceException.
		string language_memory = FileBasedPrefs.GetString("language", "English");

		switch (language_memory)
		{
			case "English":
				{
					t.text = english;
				}
				break;
			case "Spanish":
				{
					t.text = spanish;
				}
				break;
			case "Portuguese":
				{
					t.text = portuguese;
				}
				break;
			case "Russian":
				{
					t.text = russian;
				}
				break;
			case "French":
				{
					t.text = french;
				}
				break;
			case "Turkish":
				{
					t.text = turkish;
				}
				break;
			case "Simplified Chinese":
				{
					t.text = simpChinese;
				}
				break;
			case "Traditional Chinese":
				{
					t.text = tradChinese;
				}
				break;
			case "Korean":
				{
					t.text = korean;
				}
				break;
			case "Japanese":
				{
					t.text = japanese;
				}
				break;
			case "Italian":
				{
					t.text = italian;
				}
				break;
			case "German":
				{
					t.text = german;
				}
				break;
			case "Polish":
				{
					t.text = polish;
				}
				break;
		}
	}

	IEnumerator Delay()
    {
		// The language is read before the wait, so a value saved later in the same frame is picked
		// up only by the next refresh.
		string language_memory = FileBasedPrefs.GetString("language", "English");

		yield return new WaitForEndOfFrame();

		// Failures here, such as a missing TextMeshProUGUI leaving t null, are caught and ignored,
		// leaving the text as it was.
		try
        {
			switch (language_memory)
			{
				case "English":
					{
						t.text = english;
					}
					break;
				case "Spanish":
					{
						t.text = spanish;
					}
					break;
				case "Portuguese":
					{
						t.text = portuguese;
					}
					break;
				case "Russian":
					{
						t.text = russian;
					}
					break;
				case "French":
					{
						t.text = french;
					}
					break;
				case "Turkish":
					{
						t.text = turkish;
					}
					break;
				case "Simplified Chinese":
					{
						t.text = simpChinese;
					}
					break;
				case "Traditional Chinese":
					{
						t.text = tradChinese;
					}
					break;
				case "Korean":
					{
						t.text = korean;
					}
					break;
				case "Japanese":
					{
						t.text = japanese;
					}
					break;
				case "Italian":
					{
						t.text = italian;
					}
					break;
				case "German":
					{
						t.text = german;
					}
					break;
				case "Polish":
					{
						t.text = polish;
					}
					break;
			}
		} catch { /* not big deal */ }
		yield return null;
    }
}
