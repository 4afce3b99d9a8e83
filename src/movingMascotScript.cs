/*
 * After a random countdown, moves the object to a nearby NavMesh point, but only while no camera
 * renders it and only after day 1.
 */
using UnityEngine;
using UnityEngine.AI;
using GameManagement;

public class movingMascotScript : MonoBehaviour
{
    float timer;
    bool canTeleport;
    int day;
    void Start()
    {
        timer = Random.Range(30, 180);
        day = progressManager.instance.currentDay;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        // Once the timer runs out it is not reset until a move is attempted, so the move fires on
        // the first frame the object is off-screen; Random.Range with ints gives 30 to 179
        // seconds.
        if(timer <= 0)
        {
            if(canTeleport && day > 1)
            {
                NavMeshHit hit;
                // Samples within 15 units of a random offset, with area mask 1 (area 0 only); if
                // no point is found the object stays put but the timer still restarts.
                if (NavMesh.SamplePosition(transform.position + Random.insideUnitSphere * 15, out hit, 15f, 1))
                    transform.position = hit.position;
                timer = Random.Range(30, 180);
            }
        }
    }

    void OnBecameVisible()
    {
        canTeleport = false;
    }
    void OnBecameInvisible()
    {
        canTeleport = true;
    }
}
