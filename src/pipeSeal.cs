/*
 * Builds a pipe gauge puzzle each time the object is enabled: two random diameters, their sum as
 * the answer, and three nearby wrong options, sent sorted to the parent pipeSequenceScript.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class pipeSeal : MonoBehaviour
{
    pipeSequenceScript pipeSeq;

    public int pipe1;
    public int pipe2;

    public int seal;

    public List<int> incorrectAnswers;
    public List<int> totalOptions;
    // Runs on every activation, so a sequence shown again after a restart gets fresh gauges.
    void OnEnable()
    {
        totalOptions.Clear();
        UnityEngine.Random.seed = DateTime.Now.Millisecond;
        pipeSeq = GetComponentInParent<pipeSequenceScript>();

        // The integer Range excludes its upper bound, so each diameter is 10 to 88 and the sum is
        // 20 to 176.
        pipe1 = UnityEngine.Random.Range(10, 89);
        pipe2 = UnityEngine.Random.Range(10, 89);

        seal = pipe1 + pipe2;

        totalOptions.Add(seal);

        for (int i = 0; i < 3; i++)
        {
            // Offsets run from -8 to 7, and the retry loop rejects duplicates, including an offset
            // of 0. Example: 34 + 51 = 85 might give the options 79, 85, 88 and 90 after sorting.
            int intConcat = seal + UnityEngine.Random.Range(-8, 8);
            while (totalOptions.Contains(intConcat))
            {
                intConcat = seal + UnityEngine.Random.Range(-8, 8);
            }
            totalOptions.Add(intConcat);
        }

        totalOptions.Sort();

        pipeSeq.correctAnswer = seal;

        pipeSeq.currentAnswers.Clear();

        foreach (int i in totalOptions)
        {
            pipeSeq.currentAnswers.Add(i);
        }

        pipeSeq.problem.text =
            "GAUGE (1): Flow Diameter " + pipe1 + " mm " + "\n" +
            "GAUGE (2): Flow Diameter " + pipe2 + " mm " + "\n";
    }
}
