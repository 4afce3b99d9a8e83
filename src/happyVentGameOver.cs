using UnityEngine;

/// <summary>
/// Spawns a game-over canvas on each entry by the object named "Main Character", with no guard
/// against repeats.
/// </summary>
public class happyVentGameOver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.transform.name == "Main Character")
        {
            // The prefab path is under Resources and must stay there for the load to succeed.
            Instantiate(Resources.Load<GameObject>("UI/Game Over Canvas"), transform.position, Quaternion.identity);
        }
    }
}
