// Replacement for the Modern UI Pack package (Michsky.UI.ModernUIPack): the notification popup,
// the horizontal selector and the button label. What each shows is kept and can be read back
// (nothing is drawn); a text component wired to it gets the same text.
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Michsky.UI.ModernUIPack
{
    public class NotificationManager : MonoBehaviour
    {
        public string title = "";
        public string description = "";
        public float timer = 3f;

        internal string shownTitle = "";
        internal string shownDescription = "";
        internal bool isOn;
        [NonSerialized] Coroutine closing;

        public void UpdateUI()
        {
            shownTitle = title;
            shownDescription = description;
        }

        // Opens the popup; it closes by itself after `timer` seconds of game time.
        public void OpenNotification()
        {
            isOn = true;
            if (closing != null) StopCoroutine(closing);
            closing = StartCoroutine(CloseAfterTimer());
        }

        public void CloseNotification()
        {
            isOn = false;
            if (closing != null) StopCoroutine(closing);
            closing = null;
        }

        IEnumerator CloseAfterTimer()
        {
            yield return new WaitForSeconds(timer);
            closing = null;
            CloseNotification();
        }
    }

    public class HorizontalSelector : MonoBehaviour
    {
        [Serializable]
        public class Item
        {
            public string itemTitle = "";
        }

        public List<Item> itemList = new List<Item>();
        public int index;
        public TextMeshProUGUI label;

        internal string shownTitle = "";

        public void CreateNewItem(string title) => itemList.Add(new Item { itemTitle = title });

        // Shows the item at index; like the package, it throws when index is outside the list.
        public void UpdateUI()
        {
            shownTitle = itemList[index].itemTitle;
            if (label != null) label.text = shownTitle;
        }
    }

    public class ButtonManager : MonoBehaviour
    {
        public string buttonText = "Button";
    }
}
