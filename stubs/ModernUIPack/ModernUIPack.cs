// Replacement for the Modern UI Pack package (Michsky.UI.ModernUIPack): the notification popup,
// the horizontal selector and the button label. What each shows is kept and can be read back
// (nothing is drawn); a text component wired to it gets the same text. A selector given a tag
// keeps its index in the save (FileBasedPrefs, tag + "HSelectorValue") when the player changes it,
// and at start takes it back and runs that item's event.
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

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
            public UnityEvent onItemSelect = new UnityEvent();
        }

        public List<Item> itemList = new List<Item>();
        public int index;
        public TextMeshProUGUI label;
        public string selectorTag = "";

        internal string shownTitle = "";

        public void CreateNewItem(string title) => itemList.Add(new Item { itemTitle = title });

        void Start()
        {
            if (selectorTag == "") return;
            index = FileBasedPrefs.GetInt(selectorTag + "HSelectorValue", index);
            itemList[index].onItemSelect.Invoke();
            UpdateUI();
        }

        // The arrows: the next or previous item, wrapping round at the ends.
        public void ForwardClick() => Select(index + 1 == itemList.Count ? 0 : index + 1);

        public void PreviousClick() => Select(index == 0 ? itemList.Count - 1 : index - 1);

        void Select(int chosen)
        {
            index = chosen;
            itemList[index].onItemSelect.Invoke();
            if (selectorTag != "") FileBasedPrefs.SetInt(selectorTag + "HSelectorValue", index);
            UpdateUI();
        }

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
