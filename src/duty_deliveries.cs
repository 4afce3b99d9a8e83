/*
 * Spawns one delivery box at each spawn point and counts them. Each CheckComplete call removes one
 * from the count, and when the count reaches zero it satisfies the move-deliveries duty by its
 * exact line.
 */
using UnityEngine;

public class duty_deliveries : MonoBehaviour
{
    public static duty_deliveries instance;
    [SerializeField] private GameObject deliveryBox;
    [SerializeField] private GameObject[] deliverySpawn;
    public int boxCount;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {

    }

    void Update()
    {
        
    }
    public void GenerateBoxes()
    {
        for(int i = 0; i < deliverySpawn.Length; i++)
        {
            GameObject g = Object.Instantiate(Resources.Load<GameObject>("Restaurant Items/Delivery Box"), deliverySpawn[i].transform.position, Quaternion.identity);
            boxCount++;
        }
    }
    public void CheckComplete()
    {
        // For example, with three spawn points the third call brings the count to 0. Later calls
        // stay clamped at 0 and call SatisfyDuty again, which ignores the line because it has
        // already been removed.
        boxCount--;
        if(boxCount <= 0)
        {
            boxCount = 0;
            dutyManagerScript.instance.SatisfyDuty("- Move deliveries near back door to indoor shelves", dutyManagerScript.Duties.move_deliveries);
        }
    }
}
