/*
 * Plays distant explosions only when city chaos is on and defeatCharlie is 1. After 8 seconds, and
 * then every 15 to 29 seconds, it picks a random explosion object, moves the single audio source
 * there, plays a random clip and activates that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class distantExplosionSystem : MonoBehaviour
{
    [SerializeField] private AudioSource explosionSource;
    [SerializeField] private AudioClip[] explosionSounds;
    [SerializeField] private GameObject[] explosions;
    void Start()
    {
        if(cityChaosScript.instance.chaos && progressManager.instance.defeatCharlie == 1)
        {
            StartCoroutine(DistantExplosions());
        } 
    }
    void Update()
    {
        
    }

    private IEnumerator DistantExplosions()
    {
        yield return new WaitForSeconds(8);
        int x = Random.Range(0, explosions.Length);
        explosionSource.transform.position = explosions[x].transform.position;
        explosionSource.clip = explosionSounds[Random.Range(0, explosionSounds.Length)];
        explosionSource.Play();
        explosions[x].SetActive(true);
        while (true)
        {
            // The integer overload excludes 30. The loop runs for as long as the coroutine keeps
            // running on this object.
            yield return new WaitForSeconds(Random.Range(15, 30));
            int i = Random.Range(0, explosions.Length);
            explosionSource.transform.position = explosions[i].transform.position;
            explosionSource.clip = explosionSounds[Random.Range(0, explosionSounds.Length)];
            explosionSource.Play();
            explosions[i].SetActive(true);
        }
    }
}
