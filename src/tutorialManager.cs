using UnityEngine;

/// <summary>
/// Walks the tutorial shift through its steps: each finished step hides its prompt and shows the
/// next one. Cooking the first sandwich is the first step, so the first advance sets hasCooked and
/// later sandwiches no longer advance the tutorial.
/// </summary>
public class tutorialManager : MonoBehaviour
{
    public static tutorialManager instance;

    public bool hasCooked;

    [SerializeField] GameObject[] tutorialSteps;
    int tutorialIndex;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShowStep();
    }

    public void IncrementTutorial()
    {
        hasCooked = true;
        tutorialIndex++;
        ShowStep();
    }

    void ShowStep()
    {
        if (tutorialSteps == null)
        {
            return;
        }
        // Past the last step every prompt is hidden.
        for (int i = 0; i < tutorialSteps.Length; i++)
        {
            tutorialSteps[i].SetActive(i == tutorialIndex);
        }
    }
}
