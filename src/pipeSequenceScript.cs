/*
 * Runs a four-step multiple-choice pipe minigame as a state machine with start, game, win and lose
 * states. Player input arrives through SelectItem, NextSelection and PreviousSelection, and
 * selectionIndex (1 to 4) decides which of four spots the selection icon sits on. In the start
 * state SelectItem enters the game through StartSequence; in the game state it checks the
 * highlighted choice with AnswerCheck, which either advances to the next sequence or shows the
 * lose screen. Each StartSequence call in the game state labels the four answer texts from
 * currentAnswers and records which slot holds correctAnswer. Failure returns to the start state
 * with pipeIndex at 0, so the next run begins at sequence 1.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class pipeSequenceScript : MonoBehaviour
{
    /// <summary>
    /// Count of sequences shown in this run: 1 to 4 pick a sequence object, and 5 means the player
    /// has won.
    /// </summary>
    public int pipeIndex;
    /// <summary>
    /// One-based position of the highlighted answer, kept within 1 to 4 by SelectionCheck.
    /// </summary>
    public int selectionIndex;
    public int correctAnswer;
    /// <summary>
    /// One-based slot of correctAnswer in currentAnswers. It is 0 when the value is absent, because
    /// IndexOf returns -1, and then no selection can match.
    /// </summary>
    public int correctAnswerListIndex;
    [SerializeField] public List<int> currentAnswers;



    [Header("References")]
    [SerializeField] public TextMeshProUGUI problem;
    [SerializeField] public List<TextMeshProUGUI> answers;
    [SerializeField] public GameObject selectionIcon;
    [SerializeField] public List<GameObject> selectionSpots;

    [Space]
    [Header("Pipe Sequences"), SerializeField] 
    private GameObject gameScreen;

    [SerializeField] private GameObject sequence1;
    [SerializeField] private GameObject sequence2;
    [SerializeField] private GameObject sequence3;
    [SerializeField] private GameObject sequence4;

    [SerializeField] private GameObject startScreen;
    [SerializeField] private GameObject winScreen;
    [SerializeField] private GameObject loseScreen;
    public enum States { start, game, win, lose };
    public States states;
    void Start()
    {
        selectionIndex = 1;
        // selectionSpots is indexed with selectionIndex - 1 because selectionIndex is one-based.
        selectionIcon.transform.localPosition = selectionSpots[selectionIndex - 1].transform.localPosition;
        this.states = States.start;
    }

    /// <summary>
    /// Each call in the game state advances pipeIndex by one; the fifth call hides every sequence,
    /// shows the win screen and sets the win state.
    /// </summary>
    public void StartSequence()
    {
        if (this.states == States.game)
        {
            // The increment comes before the switch, so the first call from 0 shows sequence 1.
            this.pipeIndex++;
            switch (this.pipeIndex)
            {
                case 1:
                    sequence1.SetActive(true);
                    sequence2.SetActive(false);
                    sequence3.SetActive(false);
                    sequence4.SetActive(false);
                    break;
                case 2:
                    sequence1.SetActive(false);
                    sequence2.SetActive(true);
                    sequence3.SetActive(false);
                    sequence4.SetActive(false);
                    break;
                case 3:
                    sequence1.SetActive(false);
                    sequence2.SetActive(false);
                    sequence3.SetActive(true);
                    sequence4.SetActive(false);
                    break;
                case 4:
                    sequence1.SetActive(false);
                    sequence2.SetActive(false);
                    sequence3.SetActive(false);
                    sequence4.SetActive(true);
                    break;

                case 5:
                    sequence1.SetActive(false);
                    sequence2.SetActive(false);
                    sequence3.SetActive(false);
                    sequence4.SetActive(false);
                    winScreen.SetActive(true);
                    this.states = States.win;
                    break;
            }

            // Runs after every case, including the win case, so the answer labels and
            // correctAnswerListIndex are rebuilt from the current values of currentAnswers and
            // correctAnswer each time.
            GetCorrectAnswer();
        }
        else if (this.states == States.start)
        {
            this.startScreen.SetActive(false);
            this.gameScreen.SetActive(true);
            this.states = States.game;
            // The state is already game, so this recursive call takes the first branch and shows
            // sequence 1.
            this.StartSequence();
        }
    }

    public void GetCorrectAnswer()
    {
        // Expects at least four entries in both answers and currentAnswers. Example:
        // currentAnswers [12, 8, 20, 15] gives labels "12 mm" to "15 mm", and if correctAnswer is
        // 20 then IndexOf returns 2, which becomes slot 3.
        for (int i = 0; i < 4; i++)
        {
            this.answers[i].text = this.currentAnswers[i].ToString() + " mm";
        }

        correctAnswerListIndex = this.currentAnswers.IndexOf(correctAnswer) + 1;

  
    }

    public void SelectItem()
    {
        if (this.states == States.start)
        {
            this.StartSequence();
        }
        else if (this.states == States.game)
        {
            // AnswerCheck compares the selectionIndex field with correctAnswerListIndex, so the
            // reset below has to come after this call.
            this.AnswerCheck(this.selectionIndex);
            // The icon goes back to the first spot after every answer, right or wrong.
            this.selectionIndex = 1;
            this.selectionIcon.transform.localPosition = selectionSpots[this.selectionIndex - 1].transform.localPosition;
        }
    }

    public void NextSelection()
    {
        if (this.states == States.game)
        {
            this.selectionIndex++;
            this.SelectionCheck();
        }
    }

    public void PreviousSelection()
    {
        if (this.states == States.game)
        {
            this.selectionIndex--;
            this.SelectionCheck();
        }
    }

    void SelectionCheck()
    {
        // The index wraps in both directions: 5 becomes 1 and 0 becomes 4.
        if (this.selectionIndex > 4)
        {
           this.selectionIndex = 1;
        }

        if (this.selectionIndex < 1)
        {
          this.selectionIndex = 4;
        }

        this.selectionIcon.transform.localPosition = selectionSpots[this.selectionIndex - 1].transform.localPosition;
    }

    public void AnswerCheck(int selection)
    {
        if (this.selectionIndex == this.correctAnswerListIndex)
        {
            print("correct!");
            // The state is still game, so StartSequence advances pipeIndex to the next sequence,
            // or to the win on the fifth call.
            StartSequence();
        }
        else
        {
            // The lose state makes NextSelection, PreviousSelection and SelectItem do nothing
            // until Failure sets the state back to start.
            this.states = States.lose;
            print("failure");
            this.gameScreen.SetActive(false);
            this.loseScreen.SetActive(true);
        }
    }

    public void Failure()
    {
        this.states = States.start;
        // Resetting pipeIndex to 0 lets the next StartSequence show sequence 1 again. The game
        // screen is already hidden by AnswerCheck.
        this.pipeIndex = 0;
        this.loseScreen.SetActive(false);
        this.startScreen.SetActive(true);
    }
}
