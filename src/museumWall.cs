using UnityEngine;

public class museumWall : MonoBehaviour, IExplodable
{
    [SerializeField]
    string playerpref;

    [SerializeField]
    ParticleSystem particle;
    public void OnExplosion()
    {
        // Records the destruction first so that Start removes the wall the next time the scene
        // loads.
        FileBasedPrefs.SetInt(playerpref, 1);
        // Unparents the particle effect so it outlives the wall it belonged to.
        particle.transform.parent = null;
        particle.Play();
        Destroy(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        //If the wall has been destroyed before we don't want to render it again
        if (FileBasedPrefs.GetInt(playerpref, 0) == 1)
        {
            Destroy(gameObject);
        }
    }
}
