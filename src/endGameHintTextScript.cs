using UnityEngine;

public class endGameHintTextScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The hint stays only when the Sewers key is set to a non-zero value.
        if (FileBasedPrefs.GetInt("Sewers", 0) == 0) {
            Destroy(gameObject);
        }
    }

    
}
