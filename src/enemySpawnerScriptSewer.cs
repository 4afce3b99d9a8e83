using UnityEngine;
using UnityEngine.AI;

public class enemySpawnerScriptSewer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Tries 25 spawns around this point; a failed sample is not a valid spot, and no enemy is
        // spawned for it.
        for (int i = 0; i < 25; i++) {
            NavMeshHit hit;
            if (NavMesh.SamplePosition(transform.position + Random.insideUnitSphere * 50, out hit, 50, 1))
                Instantiate(Resources.Load<GameObject>("AI/Old Warehouse AI"), hit.position, Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
