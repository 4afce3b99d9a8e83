using TMPro;
using UnityEngine;

/// <summary>
/// Ever wondered how we're getting all of the names of the things you put in that little bag?
/// Well here you go!
/// </summary>
public class baggedItemsScreen : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI baggedItemsText;

    public void AddItem(string item)
    {
        // Removes Unity's "(Clone)" suffix so instantiated items show their prefab name.
        string str = item.Replace("(Clone)", "");
        // Appends one bullet line per item; entries are never deduplicated and only ClearItems
        // removes them.
        baggedItemsText.text = baggedItemsText.text + "• " + str + "\n";
    }

    public void ClearItems()
    {
        baggedItemsText.text = "";
    }
}
