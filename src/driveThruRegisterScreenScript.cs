using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On-screen list of the current drive-thru order.
/// </summary>
public class driveThruRegisterScreenScript : MonoBehaviour
{
    public static driveThruRegisterScreenScript instance;
    [SerializeField] Text order;
    [SerializeField] AudioSource source;


    private void Awake()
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

    /// <summary>
    /// Each item goes on a new line below the "Current Order:" header and plays a cue.
    /// </summary>
    public void AddToOrder(string text)
    {
        order.text += "\n";
        order.text += "• " + text;
        source.Play();
    }

    public void ClearOrder()
    {
        order.text = "Current Order:";
    }
}
