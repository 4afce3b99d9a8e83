/*
 * Runs a pipe-fitting puzzle in which loose pipes that enter triggers are pulled into fixed slots.
 * pipeTriggerScript calls AddPipe with a one-based slot index. AddPipe freezes the pipe's physics,
 * counts it, shuts off that slot's trigger, hologram and steam, and starts a 1.5-second pull that
 * Update carries out. Only one pipe may move at a time; a pipe offered during a pull or after
 * completion gets a localized popup instead. At three pipes CompletePuzzle saves the playerpref
 * key as 1, and on later loads Start reads that key and calls Finish to show the completed layout
 * straight away.
 */
using GameManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pipeSystemScript : MonoBehaviour
{
    public string playerpref;
    public bool isFinished;

    /// <summary>
    /// Number of accepted pipes; three or more completes the puzzle.
    /// </summary>
    private int finishedPipeCount;

    [SerializeField] private GameObject[] completedPipesPos;
    [SerializeField] private GameObject[] pipeTriggers;
    [SerializeField] private GameObject[] pipeHolos;
    [SerializeField] private GameObject[] steam;

    [SerializeField] private GameObject[] finishedPipes;
    [SerializeField] private GameObject[] findablePipes;

    [SerializeField] private AudioSource[] steamReleaseSFX;
    [SerializeField] private AudioSource[] pipeConnect;

    public bool isLerping;
    public float lerpTimer;

    public GameObject currentGameObject;
    public int currentPipePositionIndex;

    void Start()
    {
        lerpTimer = 1.5f;

        // A saved completion skips the puzzle: Finish shows the finished pipes and hides the
        // triggers, steam, holograms and loose pipes.
        if (FileBasedPrefs.GetInt(playerpref, 0) == 1)
        {
            Finish();
        }
    }

    private void Finish()
    {
        foreach (GameObject pipe in finishedPipes)
        {
            pipe.SetActive(true);
        }

        foreach (GameObject trigger in pipeTriggers)
        {
            trigger.SetActive(false);
        }

        foreach (GameObject particle in steam)
        {
            particle.SetActive(false);
        }

        foreach (GameObject holo in pipeHolos)
        {
            holo.SetActive(false);
        }

        foreach (GameObject findable in findablePipes)
        {
            findable.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isLerping == true)
        {
            lerpTimer -= Time.deltaTime;

            // When the 1.5 s runs out, movement stops and the pipe stays where the last slerp left
            // it; the timer is reset for the next pipe.
            if (lerpTimer <= 0)
            {
                this.isLerping = false;
                lerpTimer = 1.5f;
            }

            // Each frame covers a share (deltaTime × 12) of the remaining gap, about 0.2 at 60
            // fps, so the pipe eases in. The slot index is one-based, hence the -1.
            this.currentGameObject.transform.position = Vector3.Slerp(this.currentGameObject.transform.position, this.completedPipesPos[this.currentPipePositionIndex - 1].transform.position, Time.deltaTime * 12f);
            this.currentGameObject.transform.rotation = Quaternion.Slerp(this.currentGameObject.transform.rotation, this.completedPipesPos[this.currentPipePositionIndex - 1].transform.rotation, Time.deltaTime * 12f);
        }
    }

    public void AddPipe(int pipe, GameObject g_pipe, int pipePosIndex)
    {
        // Blocks a second pipe while one is still moving, and blocks every pipe once the puzzle is
        // finished. Both cases lead to the popup below.
        if (this.isLerping == false && this.isFinished == false)
        {
            this.currentPipePositionIndex = pipePosIndex;
            this.currentGameObject = g_pipe;
            // Turning off the collider and making the body kinematic stops physics from fighting
            // the pull and stops the pipe from re-entering a trigger.
            g_pipe.GetComponent<CapsuleCollider>().enabled = false;

            Rigidbody body;
            body = g_pipe.GetComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;

            // The count rises before CompletePuzzle runs, so the third pipe completes the puzzle
            // in this same call. isLerping is set afterwards, so that pipe still moves into place.
            ++this.finishedPipeCount;

            CompletePuzzle();

            this.isLerping = true;

            pipeTriggers[this.currentPipePositionIndex - 1].SetActive(false);
            pipeHolos[this.currentPipePositionIndex - 1].SetActive(false);
            // Loops over the child transforms of the slot's steam object; every child needs a
            // ParticleSystem component.
            foreach (Transform particle in steam[this.currentPipePositionIndex - 1].transform)
            {
                particle.GetComponent<ParticleSystem>().Stop();
            }
            steamReleaseSFX[this.currentPipePositionIndex - 1].Play();
            pipeConnect[this.currentPipePositionIndex - 1].Play();
        }
        else
        {
            // Languages not listed here show no popup.
            switch (progressManager.instance.language)
            {
                    case "English":
                    UtilityScript.ContextPopup("Slow Down!", "One pipe at a time, please...");
                    break;
                    case "Spanish":
                    UtilityScript.ContextPopup("¡Más despacio!", "No más de una tubería a la vez.");
                    break;
                    case "Portuguese":
                    UtilityScript.ContextPopup("Devagar", "Um cano por vez...");
                    break;
                    case "Russian":
                    UtilityScript.ContextPopup("Не спешите!", "По одной трубе за раз, пожалуйста...");
                    break;
                    case "French":
                    UtilityScript.ContextPopup("Pas si vite\u00A0!", "Une canalisation à la fois, s'il te plaît");
                    break;
                    case "Turkish":
                    UtilityScript.ContextPopup("Yavaşla!", "Tek seferde tek boru, lütfen...");
                    break;
                    case "Simplified Chinese":
                    UtilityScript.ContextPopup("慢慢来！", "一次仅限一根…");
                    break;
                    case "Traditional Chinese":
                    UtilityScript.ContextPopup("慢慢來！", "一次處理一個流程，拜託...");
                    break;
                    case "Korean":
                    UtilityScript.ContextPopup("천천히!", "한 번에 파이프 한 개씩 하세요...");
                    break;
                    case "Japanese":
                    UtilityScript.ContextPopup("早すぎます！", "材料はひとつずつしか入れられません");
                    break;
                    case "German":
                    UtilityScript.ContextPopup("Nur mit der Ruhe!", "Ein Rohr nach dem anderen, bitte ...");
                    break;
                    case "Italian":
                    UtilityScript.ContextPopup("Rallenta!", "Un tubo alla volta, per favore...");
                    break;
                    case "Polish":
                    UtilityScript.ContextPopup("Zwolnij!", "Po jednej rurze naraz, proszę...");
                    break;
            }
        }
    }

    public void CompletePuzzle()
    {
        // isFinished, set here, makes every later AddPipe call take the popup branch.
        if (this.finishedPipeCount >= 3)
        {
            this.isFinished = true;
            FileBasedPrefs.SetInt(this.playerpref, 1);
            oob3Manager.instance.FinishObjective(2);
            oob3Manager.instance.SayClip(oob3Manager.Clips.pipes);
            // Wait plays the not_contained clip ten seconds after the pipes clip.
            StartCoroutine(Wait());
            UtilityScript.AssignObjective("CONTAIN CHARLIE");
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(10f);
        oob3Manager.instance.SayClip(oob3Manager.Clips.not_contained);
    }
}
