using System.Collections.Generic;
using UnityEngine;

public class pawnShopScript : MonoBehaviour
{
    public static pawnShopScript instance;
    [SerializeField]
    public List<GameObject> pawnItemPositions;

    int pawnPlacementIndex;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Each call uses the next slot. There is no wrap or bounds check, so calls beyond the number
    /// of positions go past the end of the list.
    /// </summary>
    public void AddPawnItems(GameObject item)
    {
        Instantiate(item, pawnItemPositions[pawnPlacementIndex].transform.position, Quaternion.identity);
        pawnPlacementIndex++;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
