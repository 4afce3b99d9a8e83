using UnityEngine;

/// <summary>
/// Abstract base for objects tied to one simulation. Start is empty and virtual so subclasses can
/// override it. The two item arrays are left for subclasses to use.
/// </summary>
public abstract class baseSimulation : MonoBehaviour
{
    //Enum defines which simulation this item used to be a part of
    public enum Simulation { burgerFarm, zoo, themePark, resort };

    //Enum defines the behavior a baseSimulation script has
    public enum Behavior { active, conflict, shutdown, decrepid };

    [SerializeField] protected bool ACM; //determines if can be trashed
    public Simulation simulation;
    public Behavior behavior;

    //Asset Containment Serialization
    //--------------------------------------------
    [Header("Asset Containment Serialization")]

    [SerializeField] protected GameObject[] disappearItems;
    [SerializeField] protected GameObject[] appearItems;
    //--------------------------------------------

    protected virtual void Start()
    {
       
    }
}
