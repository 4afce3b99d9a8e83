using UnityEngine;
using UnityEngine.AI;

public class enemySpawnerScriptSewer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Spawns 25 enemies around this point; a failed sample leaves hit.position at its default,
        // and the enemy is spawned there anyway.
        for (int i = 0; i < 25; i++) {
            NavMeshHit hit;
            NavMesh.SamplePosition(transform.position + Random.insideUnitSphere * 50, out hit, 50, 1);
            Instantiate(Resources.Load<GameObject>("AI/Old Warehouse AI"), hit.position, Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
