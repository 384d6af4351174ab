/*
 * Base for the controllers of dialogs. A dialog is registered with the UserInterfacesManager,
 * which decides whether it may open now; its object is made once under the dialogs parent (with
 * the background its item asks for) and kept for the next opening, so closing only hides it and
 * clears what the dialog filled in. The item's CloseThisDialog closes it, its ItemUpdating
 * refreshes it, and the title's close and info buttons call Close and ShowInfo.
 */
using System;
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Subclasses build on the dialog life cycle kept here. They override ClearDialog to undo their
    /// own filling and ShowInfo to react to the title's info button, and can override Fill and
    /// Block.
    /// </summary>
    public abstract class DialogController : UserInterfaceController
    {
        /// <summary>
        /// The DialogView found on the dialog object when it is first made. When the prefab has
        /// none this stays null, and Fill and Block then skip the view.
        /// </summary>
        protected DialogView _uniView;
        /// <summary>
        /// Made once, together with the dialog object, and only if the item asked for a background
        /// at that first creation. Later openings reuse it and only switch it on or off.
        /// </summary>
        protected GameObject _background;
        /// <summary>
        /// The DoTweenAlpha component of the dialog object, read once when the object is first
        /// made.
        /// </summary>
        protected DoTweenAlpha _dialogTweenAlpha;

        /// <summary>
        /// The item whose CloseThisDialog and ItemUpdating events are subscribed, kept so the same
        /// instance can be unsubscribed later. It is set back to null once unsubscribed, so
        /// unlinking twice does nothing.
        /// </summary>
        private DialogItem _linkedItem;

        public DialogController(Item item, Controller parent) : base(item, parent)
        {
        }

        /// <summary>
        /// A dialog that was closed keeps its object but hidden, so this reports false for it as
        /// well as for one never built.
        /// </summary>
        public bool DialogNowActive
        {
            get { return GameObject != null && GameObject.activeSelf; }
        }

        /// <summary>
        /// The order matters: base first, then registration with the manager, which may refuse.
        /// Only when both succeed is the object made or reused and the item linked, so false means
        /// nothing was shown.
        /// </summary>
        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                result = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.RegistrateDialog(this);
            }

            if (result)
            {
                InstantiateController();
                // Linking happens after the object exists, so CloseThisDialog and ItemUpdating
                // only ever reach a built dialog.
                LinkItem();
            }
            return result;
        }

        /// <summary>
        /// The first opening creates the object under the dialogs parent. Later openings take the
        /// else branch, reuse the kept object and move it to the end of the parent's children.
        /// </summary>
        public override void InstantiateController()
        {
            base.InstantiateController();

            var uimController = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController;
            var dialogItem = Item as DialogItem;

            if (GameObject == null)
            {
                // The background is only created here, at first creation, so a dialog first built
                // without one never gets one on later openings.
                if (dialogItem != null && dialogItem.NeedBackground)
                {
                    _background = NGUITools.AddChild(uimController.GameObject, FindBackgroundPrefab(dialogItem.BackgroundType));
                }

                GameObject = NGUITools.AddChild(uimController.GameObject, Prefab);
                GameObject.transform.localPosition = Vector3.zero;
                _uniView = FindView(typeof(DialogView)) as DialogView;
                _dialogTweenAlpha = GameObject.GetComponent<DoTweenAlpha>();

                // Reported only on first creation; reopening the kept object does not report it
                // again.
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.SetDialogAsAlreadyOpened(this);
            }
            else
            {
                GameObject.transform.SetAsLastSibling();
            }

            // Shown when the item is not a DialogItem or asks for a background, and kept next to
            // the dialog among the parent's children after a reuse has moved the dialog to the
            // end.
            if (_background != null)
            {
                _background.SetActive(dialogItem == null || dialogItem.NeedBackground);
                _background.transform.SetSiblingIndex(GameObject.transform.GetSiblingIndex());
            }

            GameObject.SetActive(true);

            // The open animation plays only when the prefab has a FadeInOutDialog and
            // PlayAnimation is set; otherwise the dialog simply appears.
            var openAnimation = GameObject.GetComponent<FadeInOutDialog>();
            if (openAnimation != null && PlayAnimation)
            {
                openAnimation.OpenWindow();
            }
        }

        /// <summary>
        /// Any background type other than the three listed falls back to the black background
        /// prefab.
        /// </summary>
        private GameObject FindBackgroundPrefab(DialogItem.Background backgroundType)
        {
            var uniPrefabs = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UniPrefabs;
            switch (backgroundType)
            {
                case DialogItem.Background.GeneralWhite:
                    return uniPrefabs.DialogBackground_White;
                case DialogItem.Background.GeneralTransparent:
                    return uniPrefabs.DialogBackground_Transparent;
                case DialogItem.Background.GeneralBlue:
                    return uniPrefabs.DialogBackground_Blue;
                default:
                    return uniPrefabs.DialogBackground_Black;
            }
        }

        /// <summary>
        /// The title's handlers are cleared before being added, so filling the kept object again
        /// does not stack handlers and run Close twice per click.
        /// </summary>
        public virtual void Fill(DialogView.Settings settings)
        {
            if (_uniView != null)
            {
                _uniView.Fill(settings);

                if (_uniView.TitleView != null)
                {
                    _uniView.TitleView.CloseButton.onClick.Clear();
                    _uniView.TitleView.CloseButton.onClick.Add(new EventDelegate(() =>
                    {
                        PlaySound(AudioEffectsController.ButtonClick);
                        // Close only asks the item to close. The hiding itself happens when the
                        // item raises CloseThisDialog.
                        Close();
                    }));
                    _uniView.TitleView.InfoButton.onClick.Clear();
                    _uniView.TitleView.InfoButton.onClick.Add(new EventDelegate(ShowInfo));
                }
            }
        }

        /// <summary>
        /// The base only plays the click sound; subclasses override it to show their info.
        /// </summary>
        protected virtual void ShowInfo()
        {
            PlaySound(AudioEffectsController.ButtonClick);
        }

        /// <summary>
        /// Does nothing when the item is not a DialogItem, because only a DialogItem raises the
        /// event that leads to hiding.
        /// </summary>
        public void Close()
        {
            var dialogItem = Item as DialogItem;
            if (dialogItem != null)
            {
                dialogItem.Close();
            }
        }

        /// <summary>
        /// Colliders are turned off while blocked and back on when unblocked, so input stops
        /// together with the view's blocked look.
        /// </summary>
        public virtual void Block(bool willBeBlocked)
        {
            if (_uniView != null)
            {
                _uniView.Block(willBeBlocked);
            }
            TurnCollidersOn(!willBeBlocked);
        }

        /// <summary>
        /// The background is hidden at once. The dialog object is hidden by the base only after the
        /// close animation ends when one plays, otherwise immediately.
        /// </summary>
        public override void Hide(Item item = null)
        {
            if (_background != null)
            {
                _background.SetActive(false);
            }

            var closeAnimation = GameObject != null ? GameObject.GetComponent<FadeInOutDialog>() : null;
            if (closeAnimation != null && PlayAnimation)
            {
                closeAnimation.CloseWindow(() => base.Hide(item));
            }
            else
            {
                base.Hide(item);
            }
        }

        /// <summary>
        /// Undoes what the dialog filled in, so the kept object can be opened again.
        /// </summary>
        protected virtual void ClearDialog()
        {
            RestoreSorting();
        }

        #region Item

        /// <summary>
        /// Unlinks first, so instantiating the same controller again does not subscribe the
        /// handlers twice.
        /// </summary>
        private void LinkItem()
        {
            UnLinkItem();
            _linkedItem = Item as DialogItem;
            if (_linkedItem != null)
            {
                _linkedItem.CloseThisDialog += HandleCloseThisDialog;
                _linkedItem.ItemUpdating += Update;
            }
        }

        private void UnLinkItem()
        {
            if (_linkedItem != null)
            {
                _linkedItem.CloseThisDialog -= HandleCloseThisDialog;
                _linkedItem.ItemUpdating -= Update;
                _linkedItem = null;
            }
        }

        /// <summary>
        /// Unlinking the item comes first, so its events no longer reach a dialog that is closing.
        /// Close callbacks run last, after the dialog has been cleared and hidden (its fade may
        /// still be running), and the object is kept for the next opening.
        /// </summary>
        private void HandleCloseThisDialog(DialogItem item)
        {
            UnLinkItem();
            PlaySound(_closeInterfaceSoundName);
            UnLinkEvents();
            ClearDialog();
            Hide(item);
            RunCloseCallbacks();
        }

        #endregion

        /// <summary>
        /// Unlike Hide, this removes the dialog and background objects for good, after
        /// unsubscribing from the item.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            UnLinkItem();
            if (_background != null)
            {
                UnityEngine.Object.Destroy(_background);
            }
            if (GameObject != null)
            {
                UnityEngine.Object.Destroy(GameObject);
            }
            base.Destroy(item);
        }
    }
}
