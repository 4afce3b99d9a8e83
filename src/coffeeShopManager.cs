using UnityEngine;

/// <summary>
/// The coffee shop's customer bookkeeping: how many customers have come in, the spots they order
/// at and the spots they leave by.
/// </summary>
public class coffeeShopManager : MonoBehaviour
{
    public static coffeeShopManager instance;

    public int totalCustomers;

    [SerializeField] public GameObject[] customerBusinessPositions;
    [SerializeField] public GameObject[] customerExitPositions;

    void Awake()
    {
        instance = this;
    }
}
