/*
 * Shows progressManager's notes string in this object's TextMeshPro text. The text refreshes at
 * end of frame each time the object is enabled and at once on RefreshStats; Awake records the
 * static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using GameManagement;

public class notesPageScript : MonoBehaviour
{
    TextMeshProUGUI text;
    public static notesPageScript instance;

    void Awake()
    {
        instance = this;
        text = GetComponent<TextMeshProUGUI>();
    }

    void OnEnable()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForEndOfFrame();
        if (text != null)
        {
            text.text = progressManager.instance.notes;
        }
    }

    public void RefreshStats()
    {
        text.text = progressManager.instance.notes;
    }
}
