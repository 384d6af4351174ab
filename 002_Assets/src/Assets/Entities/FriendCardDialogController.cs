/*
 * Builds one user card under a given parent object and places an avatar controller on the card's
 * pivot. Fill picks which parts show, and UpdateButtons works out button visibility from the
 * friendship status again each time the item updates. Presses go to FriendsManager or
 * Toolbox.VisitFriend. Removal is only requested from the owning dialog through
 * ShowFriendDialogSubmenu. Instantiate builds and links the card, and Destroy unlinks it and
 * removes the avatar and the object; until Fill is called, every button stays hidden.
 */
using System;

using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Карточка пользователя в диалоге друзей: аватар с уровнем и именем, кнопка смены дружбы
    /// (пригласить / принять), кнопка визита и кнопка удаления из друзей.
    /// </summary>
    public class FriendCardDialogController : Arch.Mvc.Controller
    {
        /// <summary>
        /// Части карточки, которые показывает Fill.
        /// </summary>
        [Flags]
        public enum IsPartsVisible
        {
            /// <summary>
            /// Flag values combine; for example UserInfo | Buttons is 3.
            /// </summary>
            None = 0,
            UserInfo = 1,
            Buttons = 2,
            RemoveOrRejectButton = 4
        }

        private const string PrefabName = "FriendsDialogFriendCard";

        private GameObject _parentObject;
        private FriendsDialogFriendCardView _view;
        private FriendAvatarController _avatarController;
        /// <summary>
        /// None until Fill is called, so UpdateButtons hides every button before then.
        /// </summary>
        private IsPartsVisible _parts = IsPartsVisible.None;

        /// <summary>
        /// Просьба диалогу показать под-панель (подтверждение удаления) для этого пользователя.
        /// </summary>
        public event Action<FriendsDialogController.SubpanelType, FriendableItem> ShowFriendDialogSubmenu;

        /// <summary>
        /// No parent controller is passed; the card's object is placed under the given GameObject
        /// instead.
        /// </summary>
        public FriendCardDialogController(FriendableItem item, GameObject parent) : base(item, null)
        {
            Prefab = Resources.Load<GameObject>(PrefabName);
            _parentObject = parent;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            // A new object is added each time this runs, so the controller is instantiated once
            // per card.
            GameObject = NGUITools.AddChild(_parentObject, Prefab);
            _view = GameObject.GetComponent<FriendsDialogFriendCardView>();

            var item = Item as FriendableItem;
            // The avatar is placed on the card's pivot, passing the pivot widget's depth.
            _avatarController = new FriendAvatarController(item, _view.FriendPivot.gameObject,
                new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.FriendsDialog, -1, -1, _view.FriendPivot.depth));
            _avatarController.Instantiate();
        }

        public override bool Instantiate()
        {
            bool isInstantiated = base.Instantiate();

            if (isInstantiated)
            {
                InstantiateController();
                LinkEvents();
            }

            return isInstantiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            var item = Item as FriendableItem;
            // Item updates, such as a changed friendship, run UpdateButtons, and the item's Block
            // event enables or disables the buttons.
            item.OnUpdate.Add(UpdateButtons);
            item.Block += BlockButtons;

            _view.TreeButtonView.Button.onClick.Add(new EventDelegate(ChangeFriendRelationship));
            _view.VisitFriendButton.onClick.Add(new EventDelegate(VisitFriend));
            _view.RemoveButton.onClick.Add(new EventDelegate(AskToRemove));
        }

        public override void UnLinkEvents()
        {
            var item = Item as FriendableItem;
            item.OnUpdate.Remove(UpdateButtons);
            item.Block -= BlockButtons;

            _view.TreeButtonView.Button.onClick.Clear();
            _view.VisitFriendButton.onClick.Clear();
            _view.RemoveButton.onClick.Clear();

            base.UnLinkEvents();
        }

        /// <summary>
        /// Показывает на карточке указанные части.
        /// </summary>
        public void Fill(IsPartsVisible parts)
        {
            // Stored so that later item updates show the same parts again.
            _parts = parts;

            bool isUserInfoVisible = (parts & IsPartsVisible.UserInfo) != 0;
            var item = Item as FriendableItem;
            // The second part is always shown. The third shows only when user info is shown and
            // the user needs help.
            _avatarController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(isUserInfoVisible, true, isUserInfoVisible && item.NeedsHelp, isUserInfoVisible));

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            if (_view == null)
            {
                return;
            }

            var item = Item as FriendableItem;
            bool areButtonsVisible = (_parts & IsPartsVisible.Buttons) != 0;

            // кнопка смены дружбы нужна, пока пользователь не друг и приглашение не отправлено нами
            bool canChangeFriendship = item.Friendship == FriendableItem.FriendshipStatusType.Unknown ||
                                       item.Friendship == FriendableItem.FriendshipStatusType.InvitedByOtherUser;
            // For example, with Buttons set and a Friend status, the change button is hidden and
            // the visit button shown. Remove shows only with the RemoveOrRejectButton flag and the
            // Friend status.
            _view.TreeButtonView.gameObject.SetActive(areButtonsVisible && canChangeFriendship);
            _view.VisitFriendButton.gameObject.SetActive(areButtonsVisible);
            _view.RemoveButton.gameObject.SetActive((_parts & IsPartsVisible.RemoveOrRejectButton) != 0 &&
                                                    item.Friendship == FriendableItem.FriendshipStatusType.Friend);
            // Enables the buttons again after every update, which ends the block set when a
            // friendship button was pressed.
            BlockButtons(false);
        }

        private void BlockButtons(bool isBlocked)
        {
            if (_view != null)
            {
                // The visit button is never disabled here.
                _view.TreeButtonView.Button.isEnabled = !isBlocked;
                _view.RemoveButton.isEnabled = !isBlocked;
            }
        }

        private void ChangeFriendRelationship()
        {
            var item = Item as FriendableItem;
            BlockButtons(true);

            // An invitation from the other user is accepted. In any other status an invitation is
            // sent, which given UpdateButtons happens for Unknown.
            if (item.Friendship == FriendableItem.FriendshipStatusType.InvitedByOtherUser)
            {
                Toolbox.Instance.FriendsManager.AcceptInvitation(item);
            }
            else
            {
                Toolbox.Instance.FriendsManager.SendInvitation(item.Id);
            }
        }

        private void VisitFriend()
        {
            Toolbox.Instance.VisitFriend(Item as FriendableItem, Toolbox.ActionType.None);
        }

        /// <summary>
        /// The card only raises the request; nothing is removed when no dialog has subscribed.
        /// </summary>
        private void AskToRemove()
        {
            if (ShowFriendDialogSubmenu != null)
            {
                ShowFriendDialogSubmenu(FriendsDialogController.SubpanelType.ConfirmRemoving, Item as FriendableItem);
            }
        }

        public override void Destroy(Arch.Mvc.Item item = null)
        {
            // Events are unlinked first, while the view's buttons still exist.
            UnLinkEvents();

            if (_avatarController != null)
            {
                _avatarController.Destroy();
                _avatarController = null;
            }

            NGUITools.Destroy(GameObject);

            base.Destroy(item);
        }
    }
}
