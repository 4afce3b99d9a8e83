/*
 * Caches a child AudioSource and reads the Steam manager's initialized flag, swallowing any
 * exception that read throws.
 */
using UnityEngine;
using Steamworks;

public class dlcTest : MonoBehaviour
{
    private AudioSource source;
    void Start()
    {
        source = GetComponentInChildren<AudioSource>();

        try
        {
            bool check = SteamManager.Initialized;
        }
        catch
        {
        }
    }
    void Update()
    {
        
    }
}
