/*
 * Holds a horse's speed, index, name and color; WriteInformation sets only index and name.
 */
using UnityEngine;

public class horseScript : MonoBehaviour
{
    public float speed;

    public int indexValue;

    public string horseName;

    public Color color;

    public void WriteInformation(float t, int i, string n)
    {
        indexValue = i;
        horseName = n;
    }
}
