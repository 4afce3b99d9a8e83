/*
 * Keeps this object over the Main Character horizontally, at its own height, by snapping to the
 * player's x and z at start and then every 7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class weatherFollowScript : MonoBehaviour
{
    GameObject player;
    void Start()
    {
        player = GameObject.Find("Main Character");
        StartCoroutine(WeatherFollow());

        transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
    }

    IEnumerator WeatherFollow()
    {
        while (true)
        {
            // Between snaps the object stays put, so it can be up to 7 seconds' movement behind
            // the player.
            yield return new WaitForSeconds(7f);
            transform.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
        }
    }
}
