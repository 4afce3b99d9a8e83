/*
 * A keypad button that reports presses to the keypadHackerScript on a parent object. An activated
 * button counts as correct once, and it also restarts the hacking sequence while fewer than four
 * correct presses are recorded. Any other press counts as a failure, but only once the hacker has
 * been placed.
 */
using UnityEngine;

public class keypadButtonScript : MonoBehaviour, ICrosshair, IInteractive
{
    keypadHackerScript hacker;
    public int number;
    bool activeButton;

    public void Interact()
    {
        if(activeButton == true)
        {
            if (hacker.correctButtonsPressed < 4)
            {
                hacker.BeginHackingSequence();
            }
            // The button is cleared before CorrectButton is called, so pressing the same button
            // again takes the failure path.
            activeButton = false;
            hacker.CorrectButton();
        }
        else
        {
            if(hacker.hasBeenPlaced == true)
            {
                hacker.Failure();
            }
        }
    }

    private void Start()
    {
        hacker = GetComponentInParent<keypadHackerScript>();
    }

    public void ActivateButton()
    {
        activeButton= true;
    }

    private void Update()
    {
    }
}
