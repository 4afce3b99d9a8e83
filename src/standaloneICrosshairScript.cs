using UnityEngine;

/// <summary>
/// Added to finished food so the crosshair fills when it is looked at; it carries no data.
/// </summary>
public class standaloneICrosshairScript : MonoBehaviour, ICrosshair
{

}
