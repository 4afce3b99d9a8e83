// Replacement for the colour-blind filter package: the camera filter and its modes. Nothing is
// drawn; the mode set is kept.
using UnityEngine;

public enum ColorBlindMode
{
    Normal,
    Protanopia,
    Protanomaly,
    Deuteranopia,
    Deuteranomaly,
    Tritanopia,
    Tritanomaly,
    Achromatopsia,
    Achromatomaly
}

public class ColorBlindFilter : MonoBehaviour
{
    public ColorBlindMode mode = ColorBlindMode.Normal;
}
