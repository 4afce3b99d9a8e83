/*
 * Displays a multi-page manual on a mesh by replacing material slot 2 of its renderer with the
 * page material for the current index, taken from the list that matches progressManager's language
 * string. Usage reads mouse and InControl input: a right click or left bumper turns forward, and a
 * left click or Action3 release turns back. isBeingUsed blocks further turns until Timer counts
 * usageTimer down to zero and clears it. Update refreshes the input device every frame and shows
 * the stats or notes overlay while the page index is 4 or 5. Start caches the renderer and audio
 * source, so it must run before any page is turned.
 */
using System.Collections;
using System.Collections.Generic;
using GameManagement;
using InControl;
using UnityEngine;

public class employeeManualScript : MonoBehaviour, ICrosshair, IUsable
{
	/// <summary>
	/// Length in seconds of the lock after a page turn, set in the Inspector. Timer counts it down
	/// and then restores it from usageTimerMem.
	/// </summary>
	public float usageTimer;

	/// <summary>
	/// Starting value of usageTimer, saved in Start. It stays 0 if usageTimer was not set above
	/// zero.
	/// </summary>
	private float usageTimerMem;

	public bool isOut;

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened manual.
	/// </summary>
	public static employeeManualScript instance;

	public int currentPage;

	/// <summary>
	/// Copied from the English list's count in Start, so every language list needs at least this
	/// many materials or a turn will index past its end.
	/// </summary>
	[HideInInspector]
	public int pageCount;

	[SerializeField]
	private AudioClip[] pageTurnSounds;

	/// <summary>
	/// Plays on every turn made by the three turning methods. It is separate from tick.
	/// </summary>
	private AudioSource source;

	/// <summary>
	/// Renderer whose material slot 2 shows the current page, so the mesh needs at least three
	/// material slots.
	/// </summary>
	private MeshRenderer page;

	/// <summary>
	/// English page materials, one per index. Its count fixes pageCount for all languages.
	/// </summary>
	[SerializeField]
	public List<Material> pages;

	[SerializeField]
	public List<Material> spanishPages;

	[SerializeField]
	public List<Material> portPages;

	[SerializeField]
	public List<Material> russianPages;

	[SerializeField]
	public List<Material> frenchPages;

	[SerializeField]
	public List<Material> turkishPages;

	[SerializeField]
	public List<Material> simpChin;

	[SerializeField]
	public List<Material> tradChin;

	[SerializeField]
	public List<Material> koreanPages;

	[SerializeField]
	public List<Material> japanesePages;

	[SerializeField]
	public List<Material> italianPages;

	[SerializeField]
	public List<Material> germanPages;

	[SerializeField]
	public List<Material> polishPages;

	/// <summary>
	/// Played only through Tick, separately from the page-turn source.
	/// </summary>
	[SerializeField]
	private AudioSource tick;

	[SerializeField]
	public GameObject firstButton;

	/// <summary>
	/// Replaced every frame in Update by the active InControl device. Usage reads its bumper and
	/// Action3 state.
	/// </summary>
	private InputDevice id;

	/// <summary>
	/// Recomputed every frame in Update: true only on page index 4, and it drives statsText.
	/// </summary>
	public bool statPage;

	[SerializeField]
	private GameObject statsText;

	/// <summary>
	/// Recomputed every frame in Update: true only on page index 5, and it drives notesText.
	/// </summary>
	public bool notesPage;

	[SerializeField]
	private GameObject notesText;

	/// <summary>
	/// Text elements that LanguageRefreshPages forces to refresh after the language changes.
	/// </summary>
	[Header("Localization stuff")]
	[SerializeField]
	private loc_textElement[] tabs;

	/// <summary>
	/// Usage does nothing unless this is true, and Start clears it.
	/// </summary>
	public bool usable { get; set; }

	/// <summary>
	/// Set when an input is accepted and cleared by Timer, so only one turn happens per usageTimer
	/// period.
	/// </summary>
	public bool isBeingUsed { get; set; }

	private void Awake()
	{
		instance = this;
	}

	public void Tick()
	{
		tick.Play();
	}

	/// <summary>
	/// Called by the item system while the manual is held, and meant to run once per frame, because
	/// it reads "pressed this frame" and "released" edges. It relies on id having been set by
	/// Update.
	/// </summary>
	public void Usage()
	{
		if (usable)
		{
			// Forward input. It is ignored while a recording plays or while the lock from an
			// earlier turn is still active.
			if (Input.GetMouseButtonDown(1) || id.LeftBumper)
			{
				if (playerHudScript.instance.isPlayingRecording || isBeingUsed)
				{
					return;
				}
				// The lock is set even on the last page, where no turn follows. For example, with
				// 6 pages and currentPage 5, a right click only starts the lock.
				isBeingUsed = true;
				if (currentPage != pageCount - 1)
				{
					// The turn, its sound and the page art for the active language are handled by
					// TurnPageForward.
					TurnPageForward();
				}
			}
			// Return early unless there is backward input, so the forward-only path ends here.
			if (!Input.GetMouseButtonDown(0) && !id.Action3.WasReleased)
			{
				return;
			}
			// If forward input was accepted in this same frame, isBeingUsed is already true, so a
			// simultaneous backward press is skipped.
			if (!playerHudScript.instance.isPlayingRecording && !isBeingUsed)
			{
				isBeingUsed = true;
				if (currentPage != 0)
				{
					TurnPageBackwards();
				}
			}
		}
	}

	/// <summary>
	/// Advances one page, plays the turn sound, and shows the new material for the active language.
	/// It does nothing on the last page (pageCount - 1).
	/// </summary>
	public void TurnPageForward()
	{
		if (currentPage != pageCount - 1)
		{
			currentPage++;
			source.Play();
			string language = progressManager.instance.language;
			// An unmatched language string still advances currentPage and plays the sound, but the
			// displayed material stays unchanged.
			switch (language)
			{
			case "English":
			{
				// Renderer.materials returns an array rather than the live slots, so the array is
				// edited and assigned back for the change to take effect.
				Material[] materials = page.materials;
				materials[2] = pages[currentPage];
				page.materials = materials;
				break;
			}
			case "Spanish":
			{
				Material[] materials = page.materials;
				materials[2] = spanishPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Portuguese":
			{
				Material[] materials = page.materials;
				materials[2] = portPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Russian":
			{
				Material[] materials = page.materials;
				materials[2] = russianPages[currentPage];
				page.materials = materials;
				break;
			}
			case "French":
			{
				Material[] materials = page.materials;
				materials[2] = frenchPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Turkish":
			{
				Material[] materials = page.materials;
				materials[2] = turkishPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Simplified Chinese":
			{
				Material[] materials = page.materials;
				materials[2] = simpChin[currentPage];
				page.materials = materials;
				break;
			}
			case "Traditional Chinese":
			{
				Material[] materials = page.materials;
				materials[2] = tradChin[currentPage];
				page.materials = materials;
				break;
			}
			case "Korean":
			{
				Material[] materials = page.materials;
				materials[2] = koreanPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Japanese":
			{
				Material[] materials = page.materials;
				materials[2] = japanesePages[currentPage];
				page.materials = materials;
				break;
			}
			case "Italian":
			{
				Material[] materials = page.materials;
				materials[2] = italianPages[currentPage];
				page.materials = materials;
				break;
			}
			case "German":
			{
				Material[] materials = page.materials;
				materials[2] = germanPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Polish":
			{
				Material[] materials = page.materials;
				materials[2] = polishPages[currentPage];
				page.materials = materials;
				break;
			}
			}
		}
	}

	/// <summary>
	/// Mirrors TurnPageForward: it steps back one page with sound and material update, and does
	/// nothing on page 0.
	/// </summary>
	public void TurnPageBackwards()
	{
		if (currentPage != 0)
		{
			currentPage--;
			source.Play();
			string language = progressManager.instance.language;
			// As in TurnPageForward, an unknown language leaves the old material showing while the
			// index still changes.
			switch (language)
			{
			case "English":
			{
				Material[] materials = page.materials;
				materials[2] = pages[currentPage];
				page.materials = materials;
				break;
			}
			case "Spanish":
			{
				Material[] materials = page.materials;
				materials[2] = spanishPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Portuguese":
			{
				Material[] materials = page.materials;
				materials[2] = portPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Russian":
			{
				Material[] materials = page.materials;
				materials[2] = russianPages[currentPage];
				page.materials = materials;
				break;
			}
			case "French":
			{
				Material[] materials = page.materials;
				materials[2] = frenchPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Turkish":
			{
				Material[] materials = page.materials;
				materials[2] = turkishPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Simplified Chinese":
			{
				Material[] materials = page.materials;
				materials[2] = simpChin[currentPage];
				page.materials = materials;
				break;
			}
			case "Traditional Chinese":
			{
				Material[] materials = page.materials;
				materials[2] = tradChin[currentPage];
				page.materials = materials;
				break;
			}
			case "Korean":
			{
				Material[] materials = page.materials;
				materials[2] = koreanPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Japanese":
			{
				Material[] materials = page.materials;
				materials[2] = japanesePages[currentPage];
				page.materials = materials;
				break;
			}
			case "Italian":
			{
				Material[] materials = page.materials;
				materials[2] = italianPages[currentPage];
				page.materials = materials;
				break;
			}
			case "German":
			{
				Material[] materials = page.materials;
				materials[2] = germanPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Polish":
			{
				Material[] materials = page.materials;
				materials[2] = polishPages[currentPage];
				page.materials = materials;
				break;
			}
			}
		}
	}

	private void Start()
	{
		// pageCount comes only from the English list. For example, 6 English materials mean the
		// forward methods stop at index 5 in every language.
		pageCount = pages.Count;
		page = GetComponent<MeshRenderer>();
		isBeingUsed = false;
		usable = false;
		currentPage = 0;
		source = GetComponent<AudioSource>();
		// A zero or negative timer is reported but not corrected. usageTimerMem then keeps its
		// default of 0.
		if (usageTimer <= 0f)
		{
			Debug.LogError("Usage Timer for Item: ''" + transform.name + "'' Not set!");
		}
		else
		{
			usageTimerMem = usageTimer;
		}
	}

	/// <summary>
	/// Polls the device and syncs the two overlays to the current page every frame, so an overlay
	/// follows any change of currentPage, including a jump made by GotoPage.
	/// </summary>
	private void Update()
	{
		id = InputManager.ActiveDevice;
		// Index 4 is the stats page: statsText is shown there and hidden on every other page.
		if (currentPage == 4)
		{
			statPage = true;
		}
		else
		{
			statPage = false;
		}
		if (statPage)
		{
			statsText.SetActive(true);
		}
		else
		{
			statsText.SetActive(false);
		}
		// Index 5 is the notes page and works the same way with notesText.
		if (currentPage == 5)
		{
			notesPage = true;
		}
		else
		{
			notesPage = false;
		}
		if (notesPage)
		{
			notesText.SetActive(true);
		}
		else
		{
			notesText.SetActive(false);
		}
	}

	/// <summary>
	/// Counts down only while locked. When the remaining time reaches zero or less, it restores the
	/// saved length and unlocks. For example, with usageTimer 0.5 at 60 fps, the lock clears after
	/// about 30 frames.
	/// </summary>
	private void Timer()
	{
		if (isBeingUsed)
		{
			usageTimer -= Time.deltaTime;
			if (usageTimer <= 0f)
			{
				usageTimer = usageTimerMem;
				isBeingUsed = false;
			}
		}
	}

	public void OnEquip()
	{
	}

	public void OnThrow()
	{
	}

	/// <summary>
	/// Coroutine that reads the 24 page flags first, waits one second, and then adds each collected
	/// page. The flags are captured before the wait, so changes made during that second are not
	/// seen.
	/// </summary>
	private IEnumerator RefreshPages()
	{
		int page1 = progressManager.instance.page1;
		int page2 = progressManager.instance.page2;
		int page3 = progressManager.instance.page3;
		int page4 = progressManager.instance.page4;
		int page5 = progressManager.instance.page5;
		int page6 = progressManager.instance.page6;
		int page7 = progressManager.instance.page7;
		int page8 = progressManager.instance.page8;
		int page9 = progressManager.instance.page9;
		int page10 = progressManager.instance.page10;
		int page11 = progressManager.instance.page11;
		int page12 = progressManager.instance.page12;
		int page13 = progressManager.instance.page13;
		int page14 = progressManager.instance.page14;
		int page15 = progressManager.instance.page15;
		int page16 = progressManager.instance.page16;
		int page17 = progressManager.instance.page17;
		int page18 = progressManager.instance.page18;
		int page19 = progressManager.instance.page19;
		int page20 = progressManager.instance.page20;
		int page21 = progressManager.instance.page21;
		int page22 = progressManager.instance.page22;
		int page23 = progressManager.instance.page23;
		int page24 = progressManager.instance.page24;
		_ = progressManager.instance.e7Page1;
		_ = progressManager.instance.e7Page2;
		_ = progressManager.instance.e7Page3;
		_ = progressManager.instance.e7Page4;
		yield return new WaitForSeconds(1f);
		// A flag counts as collected only when it equals exactly 1. The material is loaded from
		// Resources by a path ending in the page number, for example ".../Collected Pages/" + 7
		// for page7, and passed to UtilityScript.AddPage.
		if (page1 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 1));
		}
		if (page2 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 2));
		}
		if (page3 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 3));
		}
		if (page4 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 4));
		}
		if (page5 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 5));
		}
		if (page6 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 6));
		}
		if (page7 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 7));
		}
		if (page8 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 8));
		}
		if (page9 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 9));
		}
		if (page10 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 10));
		}
		if (page11 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 11));
		}
		if (page12 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 12));
		}
		if (page13 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 13));
		}
		if (page14 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 14));
		}
		if (page15 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 15));
		}
		if (page16 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 16));
		}
		if (page17 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 17));
		}
		if (page18 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 18));
		}
		if (page19 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 19));
		}
		if (page20 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 20));
		}
		if (page21 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 21));
		}
		if (page22 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 22));
		}
		if (page23 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 23));
		}
		if (page24 == 1)
		{
			UtilityScript.AddPage(Resources.Load<Material>("Collectibles/Findable Pages/Collected Pages/" + 24));
		}
	}

	/// <summary>
	/// Re-shows the current page in the newly chosen language without changing the index or playing
	/// a sound. It then refreshes the localized tabs. It needs Start to have run, since it uses the
	/// cached renderer.
	/// </summary>
	public void LanguageRefreshPages()
	{
		string language = progressManager.instance.language;
		// The same slot-2 swap as the turning methods, indexed by the unchanged currentPage, so
		// that index must exist in the new language's list.
		switch (language)
		{
		case "English":
		{
			Material[] materials = page.materials;
			materials[2] = pages[currentPage];
			page.materials = materials;
			break;
		}
		case "Spanish":
		{
			Material[] materials = page.materials;
			materials[2] = spanishPages[currentPage];
			page.materials = materials;
			break;
		}
		case "Portuguese":
		{
			Material[] materials = page.materials;
			materials[2] = portPages[currentPage];
			page.materials = materials;
			break;
		}
		case "Russian":
		{
			Material[] materials = page.materials;
			materials[2] = russianPages[currentPage];
			page.materials = materials;
			break;
		}
		case "French":
		{
			Material[] materials = page.materials;
			materials[2] = frenchPages[currentPage];
			page.materials = materials;
			break;
		}
		case "Turkish":
		{
			Material[] materials = page.materials;
			materials[2] = turkishPages[currentPage];
			page.materials = materials;
			break;
		}
		case "Simplified Chinese":
		{
			Material[] materials = page.materials;
			materials[2] = simpChin[currentPage];
			page.materials = materials;
			break;
		}
		case "Traditional Chinese":
		{
			Material[] materials = page.materials;
			materials[2] = tradChin[currentPage];
			page.materials = materials;
			break;
		}
		case "Korean":
		{
			Material[] materials = page.materials;
			materials[2] = koreanPages[currentPage];
			page.materials = materials;
			break;
		}
		case "Japanese":
		{
			Material[] materials = page.materials;
			materials[2] = japanesePages[currentPage];
			page.materials = materials;
			break;
		}
		case "Italian":
		{
			Material[] materials = page.materials;
			materials[2] = italianPages[currentPage];
			page.materials = materials;
			break;
		}
		case "German":
		{
			Material[] materials = page.materials;
			materials[2] = germanPages[currentPage];
			page.materials = materials;
			break;
		}
		case "Polish":
		{
			Material[] materials = page.materials;
			materials[2] = polishPages[currentPage];
			page.materials = materials;
			break;
		}
		}
		// Each element in tabs must be assigned, since ForceRefresh is called on every entry.
		loc_textElement[] array = tabs;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].ForceRefresh();
		}
	}

	/// <summary>
	/// Jumps straight to pagenumber with sound and a log line. A call with the page already shown
	/// does nothing. pagenumber must be a valid index in the active language's list. Unlike the
	/// step methods, there is no check against pageCount here.
	/// </summary>
	public void GotoPage(int pagenumber)
	{
		if (currentPage != pagenumber)
		{
			currentPage = pagenumber;
			source.Play();
			print("turning page");
			string language = progressManager.instance.language;
			// As in the other methods, an unknown language string changes the index without
			// updating the material.
			switch (language)
			{
			case "English":
			{
				Material[] materials = page.materials;
				materials[2] = pages[currentPage];
				page.materials = materials;
				break;
			}
			case "Spanish":
			{
				Material[] materials = page.materials;
				materials[2] = spanishPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Portuguese":
			{
				Material[] materials = page.materials;
				materials[2] = portPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Russian":
			{
				Material[] materials = page.materials;
				materials[2] = russianPages[currentPage];
				page.materials = materials;
				break;
			}
			case "French":
			{
				Material[] materials = page.materials;
				materials[2] = frenchPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Turkish":
			{
				Material[] materials = page.materials;
				materials[2] = turkishPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Simplified Chinese":
			{
				Material[] materials = page.materials;
				materials[2] = simpChin[currentPage];
				page.materials = materials;
				break;
			}
			case "Traditional Chinese":
			{
				Material[] materials = page.materials;
				materials[2] = tradChin[currentPage];
				page.materials = materials;
				break;
			}
			case "Korean":
			{
				Material[] materials = page.materials;
				materials[2] = koreanPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Japanese":
			{
				Material[] materials = page.materials;
				materials[2] = japanesePages[currentPage];
				page.materials = materials;
				break;
			}
			case "Italian":
			{
				Material[] materials = page.materials;
				materials[2] = italianPages[currentPage];
				page.materials = materials;
				break;
			}
			case "German":
			{
				Material[] materials = page.materials;
				materials[2] = germanPages[currentPage];
				page.materials = materials;
				break;
			}
			case "Polish":
			{
				Material[] materials = page.materials;
				materials[2] = polishPages[currentPage];
				page.materials = materials;
				break;
			}
			}
		}
	}
}
