/*
 * Glides toward pos each frame, covering deltaTime/32 of the remaining gap, about 0.05% per frame
 * at 60 fps, and turns toward it at deltaTime/8. pos starts at the object named Waypoint. AI would
 * move pos to a random point within 150 units every 7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class evilSammyAI : MonoBehaviour
{
    public bool isMoving;
    public float movetimer;
    public Vector3 pos;
    void Start()
    {
        movetimer = 15f;
        pos = GameObject.Find("Waypoint").transform.position;
    }
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime / 32f);
        Quaternion targetRotation = Quaternion.LookRotation(pos - transform.position);
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime / 8f);
    }
    IEnumerator AI()
    {
        while (true)
        {
            Vector3 newPos = transform.position + (Random.insideUnitSphere * 150f);
            pos = newPos;
            isMoving = true;
            yield return new WaitForSeconds(7f);
        }
    }
}
