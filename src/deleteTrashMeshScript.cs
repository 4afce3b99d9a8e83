using UnityEngine;

public class deleteTrashMeshScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Once the Sewers flag is 1 in the save, the trash mesh is removed on every later load.
        if(FileBasedPrefs.GetInt("Sewers", 0) == 1 ){
            Destroy(gameObject);
        }
    }
}
