/*
 * Checks the order in which power boxes are pulled. Each powerBoxScript reports its boxID through
 * Input, which appends it as text to currentInput and calls Calculate. Calculate compares
 * currentInput character by character with the start of correctInput. A mismatch shocks the player
 * and resets all boxes after two seconds, and a full match wakes demonicPeteyAI and turns the
 * grill on.
 */
using GameManagement;
using InControl;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class powerBoxManager : MonoBehaviour
{
    public static powerBoxManager instance;

    public string currentInput;
    public string correctInput;

    [Header("Power Boxes")]
    [SerializeField] public powerBoxScript[] boxes;
    [SerializeField] private grilltopScript grill;
    [SerializeField] private AudioSource grillSound;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Input(int id)
    {
        // A multi-digit ID appends several characters; for example, 12 adds "12".
        string idString = id.ToString();
        this.currentInput += idString;
        Calculate();
    }

    public void Calculate()
    {
        // Example with correctInput "312": "3" and "31" pass, but "32" fails at index 1.
        // correctInput is indexed by currentInput's length, so currentInput must not grow longer
        // than correctInput.
        for(int i = 0; i < this.currentInput.Length; i++)
        {
            if(this.currentInput[i] != this.correctInput[i])
            {
                print("Power Boxes do not match up");
                StartCoroutine(IncorrectSequence());
                return;
            }
        }

        print("everything looks good");
        // Only reached when every character so far matches; equality means the full sequence is
        // done.
        if(this.currentInput == correctInput)
        {
            demonicPeteyAI.instance.InitBehavior(demonicPeteyAI.Behavior.awake);
            this.grill.grillOn = true;
            this.grillSound.Play();
        }
    }

    IEnumerator IncorrectSequence()
    {
        // Costs 2 health with the "shock" cause.
        playerHudScript.instance.RemoveHealth(2, "shock");
        yield return new WaitForSeconds(2f);
        foreach (powerBoxScript box in this.boxes)
        {
            box.ResetSwitches();
        }

        // currentInput is cleared only after the delay and the box reset.
        this.currentInput = "";
    }
}
