using UnityEngine;

/// <summary>
/// Marker so the crosshair reacts to trash bags.
/// </summary>
public class trashbagScript : MonoBehaviour, ICrosshair {
    
    // Use this for initialization
	public void Start () {
		
	}
}
