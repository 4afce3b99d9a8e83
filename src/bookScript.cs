/*
 * Shows a multi-page book by swapping the second material slot of one renderer. X turns forward
 * and Z turns back, only while att_script reports attention, and both wrap around at the ends. A
 * copy that is not the apartment copy destroys itself at start when its FileBasedPrefs flag is 1.
 */
using UnityEngine;

public class bookScript : MonoBehaviour
{
    [SerializeField]
    private test_att_script att_script;
    [SerializeField]
    private Material[] pages;
    [SerializeField]
    private MeshRenderer page;
    public int pageIndex;
    private int totalPages;
    [SerializeField]
    private AudioSource pageTurnSound;
    public bool apartmentCopy;
    public string playerprefid;
    // Start is called before the first frame update
    void Start()
    {
        totalPages = pages.Length;

        if(FileBasedPrefs.GetInt(playerprefid,0) == 1 && apartmentCopy == false)
        {
            Destroy(gameObject);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.X))
        {
            TurnPage();
        }

        if(Input.GetKeyDown(KeyCode.Z))
        {
            BackPage();
        }
    }

    public void TurnPage()
    {
        if(att_script.attention == true)
        {
            // Wraps forward: with four pages, index 3 goes back to 0.
            if(pageIndex < totalPages - 1)
            {
                pageIndex += 1;
                // materials returns a copy of the array, so the edited array must be assigned back
                // for the change to show; the renderer needs at least two slots.
                Material[] newMat = page.materials;
                newMat[1] = pages[pageIndex];
                page.materials = newMat;
            }
            else
            {
                pageIndex = 0;
                Material[] newMat = page.materials;
                newMat[1] = pages[pageIndex];
                page.materials = newMat;
            }
            pageTurnSound.Play();
        }
    }

    public void BackPage()
    {
        if(att_script.attention == true)
        {
            if(pageIndex > 0)
            {
                pageIndex -= 1;
                Material[] newMat = page.materials;
                newMat[1] = pages[pageIndex];
                page.materials = newMat;
            }
            else
            {
                // Wraps backward: from index 0 to the last page.
                pageIndex = totalPages - 1;
                Material[] newMat = page.materials;
                newMat[1] = pages[pageIndex];
                page.materials = newMat;
            }
            pageTurnSound.Play();
        }
    }
}
