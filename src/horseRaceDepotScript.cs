/*
 * Runs a four-horse betting machine that cycles through selection, race and results modes, with
 * one screen per mode. Selection generates random names and colours, and the forward and back
 * buttons move a 1-based horseIndex whose blip marks the pick. SelectHorse stores that horse's
 * object name and starts the race. The Race coroutine assigns random speeds, boosts the slowest
 * horse so it is fastest, runs the icons for raceTime seconds and then compares the pick with that
 * horse. A win pays three Machine Dollar objects. WinningScreen shows the result, and RestartRace
 * returns to selection after five seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameManagement;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class horseRaceDepotScript : MonoBehaviour
{
	private void Start()
	{
		// Seeds from the current millisecond, a value from 0 to 999.
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		this.mode = horseRaceDepotScript.Mode.selection;
		this.ScreenSelection();
		// ScreenSelection has already set horseIndex to 1 through GenerateHorses, so index 0 of
		// blipPositions is used here.
		this.blip.transform.position = this.blipPositions[this.horseIndex - 1].transform.position;
		this.raceTime = 15f;
		this.SwitchIndex();
	}

	private void Update()
	{
	}

	[Obsolete] 
	public void GenerateHorses()
	{
		UnityEngine.Random.seed = DateTime.Now.Millisecond;
		this.winners.Clear();
		this.horseIndex = 1;
		this.raceHorses.Clear();
		this.horseColors.Clear();
		// Exactly four horses are made, so horseText, startDest, horseIconGameObjects and
		// horseBrains each need at least four entries; names and colours are drawn independently,
		// so two horses can share a name.
		for (int i = 0; i < 4; i++)
		{
			this.raceHorses.Add(this.nameAdjectives[UnityEngine.Random.Range(0, this.nameAdjectives.Count)] + " " + this.horseNames[UnityEngine.Random.Range(0, this.horseNames.Count)]);
            this.horseColors.Add(new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
        }
		for (int j = 0; j < 4; j++)
		{
			this.horseText[j].color = this.horseColors[j];
			this.horseText[j].text = this.raceHorses[j];
		}
		for (int k = 0; k < 4; k++)
		{
			// Puts every icon back on its start line for the new round.
			this.horseIconGameObjects[k].transform.position = this.startDest[k].transform.position;
		}
	}

	public void ScreenSelection()
	{
		switch (this.mode)
		{
		case horseRaceDepotScript.Mode.selection:
			// Entering selection always draws a fresh field, including after RestartRace.
			this.GenerateHorses();
			this.screens[0].SetActive(true);
			this.screens[1].SetActive(false);
			this.screens[2].SetActive(false);
			this.loopingTrack.Play();
			break;
		case horseRaceDepotScript.Mode.race:
			this.loopingTrack.Stop();
			this.raceSong.Play();
			this.screens[0].SetActive(false);
			this.screens[1].SetActive(true);
			this.screens[2].SetActive(false);
			for (int i = 0; i < 4; i++)
			{
				this.horseIcons[i].color = this.horseColors[i];
			}
			this.RaceHorses();
			break;
		case horseRaceDepotScript.Mode.results:
			this.screens[0].SetActive(false);
			this.screens[1].SetActive(false);
			this.screens[2].SetActive(true);
			break;
		}
	}

	public void SelectHorse()
	{
		if (this.mode == horseRaceDepotScript.Mode.selection)
		{
			// selectedHorse holds the horseBrains object's name, not the generated horse name,
			// because the result is checked against winner.transform.name.
			this.selectedHorse = this.horseBrains[this.horseIndex - 1].name;
			this.mode = horseRaceDepotScript.Mode.race;
			this.ScreenSelection();
		}
	}

	public void NextHorse()
	{
		if (this.mode == horseRaceDepotScript.Mode.selection)
		{
			this.horseIndex++;
			this.SwitchIndex();
		}
	}

	public void PreviousHorse()
	{
		if (this.mode == horseRaceDepotScript.Mode.selection)
		{
			this.horseIndex--;
			this.SwitchIndex();
		}
	}

	private void SwitchIndex()
	{
		// Wraps the 1-based index, so 5 becomes 1 and 0 becomes 4.
		if (this.horseIndex > 4)
		{
			this.horseIndex = 1;
		}
		if (this.horseIndex <= 0)
		{
			this.horseIndex = 4;
		}
		this.blip.transform.position = this.blipPositions[this.horseIndex - 1].transform.position;

        // selectedHorse follows the highlight even before SelectHorse is called.
        this.selectedHorse = this.horseBrains[this.horseIndex - 1].name;
    }

	public void RaceHorses()
	{
		base.StartCoroutine(this.Race());
	}

	private IEnumerator Race()
	{
		UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
		for (int i = 0; i < 4; i++)
		{
			this.horseBrains[i].horseName = this.raceHorses[i];
			this.horseBrains[i].color = this.horseColors[i];
			this.horseBrains[i].indexValue = i + 1;
            // The float Random.Range includes both ends, so each speed is between 0.4 and 0.6.
            this.horseBrains[i].speed = UnityEngine.Random.Range(0.4f, 0.6f);
        }
		List<float> speeds = new List<float>();
		for (int n = 0; n < this.horseBrains.Length; n++)
		{
			speeds.Add(this.horseBrains[n].speed);
		}
		// After an ascending sort, speeds[0] is the slowest and speeds[3] the fastest. For
		// example, with 0.45, 0.52, 0.41 and 0.58, the third horse goes to 0.63 and is set as the
		// winner before the race begins. If several horses tie for slowest, each is boosted and
		// the last one becomes winner.
		speeds.Sort();
		for (int p = 0; p < 4; p++)
		{
			if (speeds[0] == this.horseBrains[p].speed)
			{
				this.winner = this.horseBrains[p];
				MonoBehaviour.print("Winner will be: " + this.winner.horseName);
				float speed = speeds[3] + 0.05f;
				this.horseBrains[p].speed = speed;
			}
		}
		// The two-second pause lets the race screen show before the Run animations start.
		yield return new WaitForSeconds(2f);
		foreach (RectTransform rectTransform in this.horseIconGameObjects)
		{
			rectTransform.GetComponent<Animator>().SetTrigger("Run");
		}
		for (;;)
		{
			// While time is paused, neither the countdown nor the end-of-race handling runs.
			if (Time.timeScale > 0f)
			{
				if (this.raceTime > 0f)
				{
					if (!this.giddyupSource.isPlaying)
					{
						// A new random giddyup clip is chosen only after the previous one has
						// finished.
						this.giddyupSource.clip = this.giddyupClips[UnityEngine.Random.Range(0, this.giddyupClips.Length)];
						this.giddyupSource.Play();
					}
					this.raceTime -= Time.deltaTime;
					for (int x = 0; x < 4; x++)
					{
						// Every icon moves speed*30 units per second, the old step of speed/2 per
						// frame at 60 fps, so the distance does not depend on frame rate.
						this.horseIconGameObjects[x].transform.localPosition += new Vector3(this.horseBrains[x].speed * 30f * Time.deltaTime, 0f, 0f);
					}
				}
				if (this.raceTime <= 0f)
				{
					// The result depends on the winner chosen earlier, not on where the icons
					// finish.
					Debug.Log("Winning Horse is " + this.winner.transform.name + "you chose " + this.selectedHorse);
					if (this.selectedHorse == this.winner.transform.name)
					{
						MonoBehaviour.print("Your Horse Won!");
						this.win.Play();
						this.resultsText.text = "You Won! $30";
						for (int m = 0; m < 3; m++)
						{
							// Three dollar objects are spawned, matching the $30 shown on screen.
							UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("Currency/Machine Dollar"), this.dispense.transform.position, Quaternion.identity);
						}
						try
						{
							Steamworks.SteamUserStats.SetAchievement("ACH_Horse");
							Steamworks.SteamUserStats.StoreStats();
						}
						catch
						{
							Debug.LogWarning("Cannot find steamworks!");
						}
					}
					else
					{
						MonoBehaviour.print("You lost!");
						this.lose.Play();
						this.resultsText.text = "You Lose! Try again!";
					}
					this.WinningScreen(this.winner.color, this.winner.horseName);
					// raceTime is reset here so that the next race runs for the full 15 seconds.
					this.raceTime = 15f;
					this.hasShifted = false;
					this.raceFinished = false;
					break;
				}
			}
			yield return new WaitForEndOfFrame();
		}
		yield break;
	}

	/// <summary>
	/// Switches to the results screen and schedules the return to selection.
	/// </summary>
	public void WinningScreen(Color c, string n)
	{
		this.winnerName.text = n;
		this.horseWinner.color = c;
		this.mode = horseRaceDepotScript.Mode.results;
		this.ScreenSelection();
		base.StartCoroutine(this.RestartRace());
	}

	/// <summary>
	/// Orders horses by local x position, from furthest behind to furthest ahead, and fits
	/// Comparison&lt;horseScript&gt;.
	/// </summary>
	private static int CompareTimes(horseScript horse, horseScript horse2)
	{
		return horse.transform.localPosition.x.CompareTo(horse2.transform.localPosition.x);
	}

	/// <summary>
	/// Mirrors Start after a five-second results display: GenerateHorses resets horseIndex to 1,
	/// and the blip and selection follow.
	/// </summary>
	private IEnumerator RestartRace()
	{
		yield return new WaitForSeconds(5f);
		this.mode = horseRaceDepotScript.Mode.selection;
		this.ScreenSelection();
		this.blip.transform.position = this.blipPositions[this.horseIndex - 1].transform.position;
		this.raceTime = 15f;
		this.SwitchIndex();
		yield break;
	}

	[SerializeField]
	private GameObject[] screens;

	public int horseIndex;

	[SerializeField]
	private TextMeshProUGUI[] horseText;

	[SerializeField]
	private GameObject[] startDest;

	[SerializeField]
    public List<string> nameAdjectives;

	[SerializeField]
    public List<string> horseNames;

	[SerializeField]
	private GameObject blip;

	[SerializeField]
	private List<GameObject> blipPositions;

	[SerializeField]
	private List<Image> horseIcons;

	[SerializeField]
	private RectTransform[] horseIconGameObjects;

	public float raceTime;

	[SerializeField]
	private horseScript[] horseBrains;

	private horseScript winner;

	[SerializeField]
    public List<string> raceHorses;

	[SerializeField]
    public List<Color> horseColors;

	[SerializeField]
	private Image horseWinner;

	[SerializeField]
	private TextMeshProUGUI winnerName;

	[SerializeField]
	private TextMeshProUGUI resultsText;

	[Header("Audio Stuff")]
	[SerializeField]
	private AudioSource loopingTrack;

	[SerializeField]
	private AudioSource raceSong;

	[SerializeField]
	private AudioSource win;

	[SerializeField]
	private AudioSource lose;

	[SerializeField]
	private AudioSource giddyupSource;

	[SerializeField]
	private AudioClip[] giddyupClips;

	[SerializeField]
	private GameObject dispense;

	[SerializeField]
	public List<horseScript> winners;

	private bool hasShifted;

	private bool raceFinished;

	public string selectedHorse;

	private Vector3[] startingpos;

	public horseRaceDepotScript.Mode mode;

	public enum Mode
	{
		selection,
		race,
		results
	}
}
