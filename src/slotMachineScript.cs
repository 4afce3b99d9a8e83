/*
 * Runs a three-reel slot machine. StartSlots spends exactly three credits and launches three reel
 * coroutines that flick random card materials every 0.2 seconds. The right reel, which always runs
 * longest, triggers CalculateResults, and three matching cards start Jackpot, which spawns coin
 * prefabs at the dispenser. isRunning and jackpotMode block a new spin until the last one and any
 * payout finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class slotMachineScript : MonoBehaviour
{
    public bool isRunning;
    [SerializeField] MeshRenderer[] slotCards;
    [SerializeField] Material[] slotCardMats;
    [SerializeField] GameObject coinDispenser;
    /// <summary>
    /// True from a winning result until the last jackpot coin has spawned.
    /// </summary>
    bool jackpotMode;

    public int leftIndex;
    public int middleIndex;
    public int rightIndex;

    public int totalCredits;

    [Header("Sound Stuff")]
    [SerializeField] AudioSource leftCardSound;
    [SerializeField] AudioSource middleCardSound;
    [SerializeField] AudioSource rightCardSound;
    [SerializeField] AudioSource finishPickSound;
    [SerializeField] AudioSource failure;
    [SerializeField] AudioSource jackpot;
    [SerializeField] AudioSource jackpotBell;
    [SerializeField] AudioSource startSound;
    [SerializeField] public AudioSource coinSound;

    public void StartSlots()
    {
        // Credits must equal 3 exactly; a count above 3 never starts a spin, and starting resets
        // it to 0.
        if (isRunning == false && totalCredits == 3 && jackpotMode == false)
        {
            startSound.Play();
            isRunning = true;
            totalCredits = 0;
            StartCoroutine(LeftCard());
            StartCoroutine(RightCard());
            StartCoroutine(MiddleCard());
        }
    }

    IEnumerator LeftCard()
    {
        // The integer ranges give the left reel 8–15 steps, the middle 24–31 and the right 40–47.
        // At 0.2 seconds each, the reels stop in the order left, middle, right, so the right
        // reel's end is the moment all three indices are final.
        int randomItterations = Random.Range(8, 16);
        for (int i = 0; i < randomItterations; i++)
        {
            yield return new WaitForSeconds(0.2f);
            // Picks 0–3, so slotCardMats needs at least four materials and slotCards three
            // renderers.
            int randomPicker = Random.Range(0, 4);
            slotCards[0].material = slotCardMats[randomPicker];
            leftIndex = randomPicker;
            leftCardSound.Play();
        }
        finishPickSound.Play();
        yield break;
    }

    IEnumerator MiddleCard()
    {
        int randomItterations = Random.Range(24, 32);
        for (int i = 0; i < randomItterations; i++)
        {
            yield return new WaitForSeconds(0.2f);
            int randomPicker = Random.Range(0, 4);
            slotCards[1].material = slotCardMats[randomPicker];
            middleIndex = randomPicker;
            middleCardSound.Play();
        }
        finishPickSound.Play();
        yield break;
    }

    IEnumerator RightCard()
    {
        int randomItterations = Random.Range(40, 48);
        for (int i = 0; i < randomItterations; i++)
        {
            yield return new WaitForSeconds(0.2f);
            int randomPicker = Random.Range(0, 4);
            slotCards[2].material = slotCardMats[randomPicker];
            rightIndex = randomPicker;
            rightCardSound.Play();
        }
        finishPickSound.Play();
        StartCoroutine(CalculateResults());
        yield break;
    }

    IEnumerator CalculateResults()
    {
        yield return new WaitForSeconds(0.5f);
        // Only three equal cards win: 4 of the 64 combinations, a one in sixteen chance. Every
        // other result plays the failure sound.
        if (leftIndex == middleIndex)
        {
            if (middleIndex == rightIndex)
            {
                jackpotMode = true;
                jackpot.Play();
                isRunning = false;
                StartCoroutine(Jackpot());
            }
            else
            {
                failure.Play();
                isRunning = false;
            }
        }
        else
        {
            failure.Play();
            isRunning = false;
        }
        yield break;

    }


    IEnumerator Jackpot()
    {
        // Drops 30–49 coins, one every 0.2 seconds, so a payout lasts roughly 6 to 10 seconds.
        int rand = Random.Range(30, 50);
        jackpotBell.Play();
        for (int i = 0; i < rand; i++){
            yield return new WaitForSeconds(0.2f);
            Instantiate(Resources.Load<GameObject>("Currency/Coin"), coinDispenser.transform.position, Quaternion.identity);
        }
        jackpotBell.Stop();
        jackpotMode = false;
        yield break;
    }
}
