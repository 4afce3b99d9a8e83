/*
 * Marks the scare as used, then spawns the falling light prefab at a randomly chosen marker's
 * position with no rotation.
 */
using UnityEngine;

public class lightFallScareScript : MonoBehaviour, IScary
{
    public bool hasHappened { get; set; }
    [SerializeField] private GameObject[] lightFallPos;
    [SerializeField] private GameObject fallingLight;

    public void StartScare()
    {
        hasHappened = true;
        Instantiate(fallingLight, lightFallPos[Random.Range(0, lightFallPos.Length)].transform.position, Quaternion.identity);
    }
}
