/*
 * Spawns two or three random lobby trash prefabs, from Resources "Trash/1" to "Trash/6", at random
 * spawn points and counts each one in trashCount. CheckComplete does not change the count. It
 * satisfies the lobby trash duty by its exact line only when the count is already zero or below,
 * clamping it to zero.
 */
using UnityEngine;

public class duty_LobbyTrash : MonoBehaviour
{
    public static duty_LobbyTrash instance;
    [SerializeField] private GameObject[] trashItems;
    [SerializeField] private GameObject[] trashSpawnPos;
    public int trashCount;
    private void Awake()
    {
        instance = this;
    }
    public void SpawnTrash()
    {
        int m = Random.Range(2, 4);
        for(int i = 0; i < m; i++)
        {
            trashCount++;
            GameObject g = Object.Instantiate(Resources.Load<GameObject>("Trash/" + Random.Range(1, 7)), trashSpawnPos[Random.Range(0, trashSpawnPos.Length)].transform.position, Quaternion.identity);
        }
    }
    public void CheckComplete()
    {
        if (trashCount <= 0)
        {
            trashCount = 0;
            dutyManagerScript.instance.SatisfyDuty("- Pick up and dispose of trash in lobby", dutyManagerScript.Duties.pickup_trash);
        }
    }
}
