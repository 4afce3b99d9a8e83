/*
 * When enabled, appends a dot to the text t once a second, three times, and after a fourth second
 * calls Failure on the parent pipeSequenceScript to go back to its start screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class pipeSequence_failure : MonoBehaviour
{
    pipeSequenceScript pipes;
    [SerializeField] private TextMeshProUGUI t;
    // Start is called before the first frame update
    void Start()
    {
        this.pipes = GetComponentInParent<pipeSequenceScript>();
    }

    public void OnEnable()
    {
        StartCoroutine(RestartSequence());
    }

    IEnumerator RestartSequence()
    {
        yield return new WaitForSeconds(1f);
        // The dots are appended to whatever t already holds, so every enable adds three more.
        t.text = t.text + ".";
        yield return new WaitForSeconds(1f);
        t.text = t.text + ".";
        yield return new WaitForSeconds(1f);
        t.text = t.text + ".";
        yield return new WaitForSeconds(1f);
        this.pipes.Failure();
    }

}
