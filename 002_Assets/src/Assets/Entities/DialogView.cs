/*
 * Adds a shared title bar to a dialog view and lets the view lock the title buttons. Fill creates
 * the title prefab under TitlePivot once and shifts its widget depths above the pivot. Block later
 * enables or disables the buttons on that title.
 */
using UnityEngine;

using Assets.NGUIUtils;

namespace Assets.Entities
{
    public class DialogView : UserInterfaceView
    {
        [SerializeField, Header("Title")]
        private UIWidget TitlePivot;

        [HideInInspector]
        public DialogTitleView TitleView;

        public struct Settings
        {
            public bool IsCloseButtonVisible;
            public bool IsInfoButtonVisible;

            public Settings(bool isCloseButtonVisible, bool isInfoButtonVisible)
            {
                IsCloseButtonVisible = isCloseButtonVisible;
                IsInfoButtonVisible = isInfoButtonVisible;
            }
        }

        public virtual void Fill(Settings settings)
        {
            // The title is built only on the first call; settings passed to later calls are
            // ignored.
            if (TitleView == null)
            {
                var titleObject = NGUITools.AddChild(TitlePivot.gameObject, Toolbox.Instance.UserInterfacesManagerController.UniPrefabs.DialogTitle);
                titleObject.transform.localPosition = Vector3.zero;

                var widgets = titleObject.GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; i++)
                {
                    // Offsets each title widget by the pivot depth, so a widget at 2 under a pivot
                    // at 10 draws at 12.
                    widgets[i].depth += TitlePivot.depth;
                }

                TitleView = titleObject.GetComponent<DialogTitleView>();

                TitleView.CloseButton.gameObject.SetActive(settings.IsCloseButtonVisible);
                TitleView.InfoButton.gameObject.SetActive(settings.IsInfoButtonVisible);
            }
        }

        public virtual void Block(bool willBeBlocked)
        {
            // Before Fill has built the title, blocking does nothing.
            if (TitleView != null)
            {
                if (TitleView.CloseButton != null)
                {
                    TitleView.CloseButton.EnableButton(!willBeBlocked);
                }

                if (TitleView.InfoButton != null)
                {
                    TitleView.InfoButton.EnableButton(!willBeBlocked);
                }
            }
        }
    }
}
