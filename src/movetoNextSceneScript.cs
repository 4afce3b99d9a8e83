/*
 * Loads the scene one build index after the active one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class movetoNextSceneScript : MonoBehaviour
{
    public void MoveNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
