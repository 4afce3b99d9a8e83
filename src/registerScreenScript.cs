using UnityEngine;
using UnityEngine.UI;

public class registerScreenScript : MonoBehaviour
{
    /// <summary>
    /// The last instance to run Awake wins, so only one register screen should be in a scene.
    /// </summary>
    public static registerScreenScript instance;
    [SerializeField] private Text order;
    [SerializeField] private AudioSource source;
    // Start is called before the first frame update
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {  
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void AddToOrder(string text)
    {
        // Each item goes on its own line below the heading or the previous item.
        order.text += "\n";
        order.text += "•  " + text;
        source.Play();
    }

    public void ClearOrder()
    {
        // Resets to the heading only; items added afterwards append below it.
        order.text = "Current Order:";
    }

}
