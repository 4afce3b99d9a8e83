using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class instructionalTvScript : MonoBehaviour
{
    [SerializeField] VideoPlayer video;
    public static instructionalTvScript instance;
    /// <summary>
    /// Index 1 must exist for PlayVideo(1).
    /// </summary>
    [SerializeField] public List<GameObject> videos;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayVideo(int number)
    {
        // Only 1 does anything; other numbers are ignored.
        switch (number)
        {
            case 0:
                
                break;


            case 1:
                videos[1].SetActive(true);
                break;
        }

    }
}
