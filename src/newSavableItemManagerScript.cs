/*
 * Keeps one instance across scene loads; later copies destroy themselves in Awake. The instance
 * parents saved items under the scene object named Saved Item Container and shows that container
 * only when the active scene is Apartment. AddItemToManager lists an item and reparents it at
 * once, while SaveItems reparents the whole list again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class newSavableItemManagerScript : MonoBehaviour
{
    public static newSavableItemManagerScript instance;
    [SerializeField]
    public List<GameObject> savedItems;

    GameObject savedItemContainer;

    void Awake()
    {
        // The container is looked up before the singleton check, so the surviving instance keeps
        // the container from the scene it first woke in.
        savedItemContainer = GameObject.Find("Saved Item Container");

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (SceneManager.GetActiveScene().name == "Apartment")
        {
            savedItemContainer.SetActive(true);
        }
        else
        {
            savedItemContainer.SetActive(false);
        }
    }

    public void SaveItems()
    {
        if (savedItems.Count > 0)
        {
            foreach (GameObject i in savedItems)
            {
                i.transform.parent = savedItemContainer.transform;
            }
        }
    }

    public void AddItemToManager(GameObject item)
    {
        savedItems.Add(item);
        item.transform.parent = savedItemContainer.transform;
    }

    public void RemoveItemFromManager(GameObject item)
    {
        try
        {
            // List.Remove returns false rather than throwing for an absent item, so such an item
            // is simply skipped.
            savedItems.Remove(item);
        }
        catch
        {
            Debug.LogError("Item not found in saved item list, skipping...");
        }
    }
}
