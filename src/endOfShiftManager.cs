/*
 * Exposes itself through a static instance set in Awake and, on Start, runs GenerateScareSequence,
 * which draws a random index below the number of Scares values.
 */
using UnityEngine;

public class endOfShiftmanager : MonoBehaviour
{
    public static endOfShiftmanager instance;
    public Scares scares;

    [Header("Scare Sequence Object References")]
    [SerializeField] private GameObject[] mascots;
    [SerializeField] private GameObject[] mascotPositions;
    [SerializeField] private GameObject trash;

    public enum Scares
    {
        missing_mascot,
        throw_trash
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GenerateScareSequence();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GenerateScareSequence ()
    {
        // With two enum values, count is 2 and randScare is 0 or 1, since integer Random.Range
        // excludes its upper bound.
        int count = System.Enum.GetValues(typeof(Scares)).Length;
        int randScare = Random.Range(0, count);

        switch (count) {
            case 0: //missing_mascot
            break;

            case 1: //throw_trash
            break;
        }

    }

    public void SatisfyScareSequence ()
    {
        
    }
}
