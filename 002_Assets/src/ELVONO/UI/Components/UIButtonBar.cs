/*
 * A row of tab buttons. SetupTabs makes one button per item from the tab prefab, selects the tab
 * whose data is given (the first one when none matches) and reports it through onBarItemPressed;
 * pressing a tab reports that tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIButtonBar : MonoBehaviour
    {
        [Serializable]
        public class BarItemEvent : UnityEvent<UIButtonBarItemModel>
        {
        }

        [SerializeField]
        private Button tabPrefab;

        public BarItemEvent onBarItemPressed = new BarItemEvent();

        private readonly List<Button> tabs = new List<Button>();

        /// <summary>
        /// With silent set, the selected tab is marked but not reported.
        /// </summary>
        public void SetupTabs(List<UIButtonBarItemModel> items, string selectedData, bool silent)
        {
            foreach (Button tab in tabs)
            {
                if (tab != null)
                {
                    Destroy(tab.gameObject);
                }
            }
            tabs.Clear();
            // The prefab is the template the tabs are made from, not a tab itself.
            tabPrefab.gameObject.SetActive(false);
            if (items == null || items.Count == 0)
            {
                return;
            }
            UIButtonBarItemModel selected = items[0];
            foreach (UIButtonBarItemModel item in items)
            {
                UIButtonBarItemModel model = item;
                Button tab = Instantiate(tabPrefab, transform);
                tab.name = model.data;
                tab.gameObject.SetActive(true);
                Text label = tab.GetComponentInChildren<Text>();
                if (label != null)
                {
                    label.text = model.text;
                }
                tab.onClick.AddListener(() => Select(model, false));
                tabs.Add(tab);
                if (!string.IsNullOrEmpty(selectedData) && selectedData.Equals(model.data))
                {
                    selected = model;
                }
            }
            Select(selected, silent);
        }

        private void Select(UIButtonBarItemModel model, bool silent)
        {
            foreach (Button tab in tabs)
            {
                tab.interactable = tab.name != model.data;
            }
            if (!silent)
            {
                onBarItemPressed.Invoke(model);
            }
        }
    }
}
