using UnityEngine;
using UnityEngine.SceneManagement;

public class BuildManager : MonoBehaviour
{

	public GameObject WebGLCanvas;
	public GameObject WarningPanel;
    // Use this for initialization
    void Awake()
	{
		
	}
	// Update is called once per frame
	void Update()
	{
		
		// F1 loads the first scene in the build settings from anywhere.
		if (Input.GetKeyDown(KeyCode.F1))
		{
			SceneManager.LoadScene(0);
		}
	}
}
