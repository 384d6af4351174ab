/*
 * A menu of actions over the chat: one button per item and a cancel button. Pressing an item
 * closes the menu and hands the item to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIActionMenu : MonoBehaviour
    {
        [SerializeField]
        private Text titleLabel;
        [SerializeField]
        private Button itemPrefab;
        [SerializeField]
        private Button cancelButton;

        private readonly List<Button> itemButtons = new List<Button>();

        public void Show(string title, List<UIActionMenuItemModel> items, Action<UIActionMenuItemModel> onItemSelected)
        {
            // Destroys the buttons of any earlier showing first, so calling Show again replaces
            // the items instead of adding to them.
            Close();
            titleLabel.text = title;
            foreach (UIActionMenuItemModel item in items)
            {
                // Each click handler captures its own item, so every button reports the item it
                // was made for.
                UIActionMenuItemModel model = item;
                // Buttons are cloned beside the prefab, under its parent, so they sit in the same
                // layout.
                Button button = Instantiate(itemPrefab, itemPrefab.transform.parent);
                button.name = model.id;
                button.gameObject.SetActive(true);
                Text label = button.GetComponentInChildren<Text>();
                if (label != null)
                {
                    label.text = model.text;
                }
                button.onClick.AddListener(() =>
                {
                    // The menu closes before the callback runs, so the callback can call Show
                    // again without its new buttons being destroyed.
                    Close();
                    if (onItemSelected != null)
                    {
                        onItemSelected(model);
                    }
                });
                itemButtons.Add(button);
            }
            // Listeners are cleared first so repeated showings do not stack Close handlers on the
            // cancel button.
            cancelButton.onClick.RemoveAllListeners();
            cancelButton.onClick.AddListener(Close);
            itemPrefab.gameObject.SetActive(false);
            gameObject.SetActive(true);
        }

        private void Close()
        {
            foreach (Button button in itemButtons)
            {
                Destroy(button.gameObject);
            }
            itemButtons.Clear();
            gameObject.SetActive(false);
        }
    }
}
