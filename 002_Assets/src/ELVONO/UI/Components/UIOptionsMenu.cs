/*
 * Builds a pop-up menu by cloning a template button once per item under this transform, and routes
 * every button press to the single callback given to SetupMenu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIOptionsMenu : MonoBehaviour
    {
        [SerializeField]
        private UIOptionsMenuButton botton;

        private Action<string> _callback;
        private List<GameObject> _options;

        private void Awake()
        {
            // The list is created in Awake, so SetupMenu must not be called before this object has
            // first been active.
            _options = new List<GameObject> ();
        }

        public void SetupMenu(List<UIOptionsMenuItem> items, Action<string> callback)
        {
            // Removes the previous buttons. Destroy is deferred to the end of the frame, so the
            // old ones may exist briefly alongside the new ones.
            Reset ();

            _callback = callback;

            foreach (var item in items) {
                var button = Instantiate (botton);
                button.gameObject.SetActive (true);
                // Passing false keeps the clone's local layout instead of its world position, and
                // the scale is reset afterwards.
                button.transform.SetParent (transform, false);
                button.transform.localScale = Vector3.one;

                button.SetupButton (item.id, item.name, ButtonPressed);

                _options.Add (button.gameObject);
            }
        }

        private void Reset()
        {
            if (_options == null) {
                return;
            }

            foreach (var option in _options) {
                Destroy (option);
            }

            _options.Clear ();
        }

        private void ButtonPressed(string action)
        {
            // Invoked without a null check, so the callback given to SetupMenu must be non-null.
            _callback (action);
        }
    }

    public class UIOptionsMenuItem
    {
        public string id;
        public string name;
    }
}
