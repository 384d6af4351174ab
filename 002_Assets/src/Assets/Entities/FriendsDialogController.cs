/*
 * Builds and drives a friends dialog: it creates one card controller for each entry of each list
 * held by the FriendsManager, puts the cards into two shared grids and shows only the cards of the
 * selected tab. Instantiate calls Fill, which builds the cards and selects the friends tab, then
 * LinkEvents, which subscribes to manager, button, social-network and scroll events; UnLinkEvents
 * and ClearDialog undo this on close. Later changes arrive as manager events that add or remove a
 * single card and then re-run SelectTab and UpdateTabsData to refresh visibility, layout and
 * counters. Cards open a shared subpanel through their ShowFriendDialogSubmenu event, and the
 * subpanel's buttons act on the friend remembered from that call. Horizontal scroll positions are
 * saved per tab, in card widths, when a drag ends, and they are restored on the next tab switch.
 */
#region NGUI

using Assets.NGUIUtils;

#endregion
#region USINGS

using System;
using System.Collections.Generic;
using System.Linq;

using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;

using UnityEngine;

using Task = System.Threading.Tasks.Task;

#endregion

namespace Assets.Entities
{
    /// <summary>
    /// Контроллер диалогового окна с информацией о друзьях.
    /// </summary>
    public class FriendsDialogController : DialogController
    {
        #region TEMPORALLY_DATA

        /// <summary>
        /// Типы текста из под-панели в диалоге.
        /// </summary>
        public enum SubpanelType
        {
            /// <summary>
            /// Hidden turns the whole subpanel off; each other value shows exactly one of its three
            /// child objects in ShowSubpanel.
            /// </summary>
            Hidden,
            InviteFriends,
            ConfirmRemoving,
            LimitFriends
        }

        /// <summary>
        /// Типы вкладок в диалоге.
        /// </summary>
        private enum TabType
        {
            /// <summary>
            /// Only SujestingFriends is drawn in the one-line grid; every other tab shares the
            /// two-lines grid, which is how SelectTab picks the grid and which offset dictionary it
            /// reads.
            /// </summary>
            Invitations,
            Community,
            FriendsList,
            SujestingFriends,
            RecentHelpers
        }

        #endregion



        #region PROPERTIES

        /// <summary>
        /// Представление.
        /// </summary>
        private FriendsDialogView _view
        {
            // The as cast yields null when the base view is of another type, so members that use
            // _view need the view to exist as a FriendsDialogView first.
            get { return _uniView as FriendsDialogView; }
        }

        /// <summary>
        /// Модель данных объекта.
        /// </summary>
        private FriendsDialogItem _item
        {
            get { return Item as FriendsDialogItem; }
        }

        /// <summary>
        /// Таймер обновления текста подсказки для поиска новых друзей в одну строку.
        /// </summary>
        private TimerListener _updateTipPhrase = null;

        /// <summary>
        /// Текущая вкладка.
        /// </summary>
        private TabType _currentTab;

        /// <summary>
        /// Для хранения объекта контроллера сообщества.
        /// </summary>
        private CommunityIconView _communityTabView = null;

        /// <summary>
        /// Контроллеры карточек по помощи друзьям.
        /// </summary>
        private List<FriendCardDialogController> _theyNeedHelpCards = null;

        /// <summary>
        /// Контроллеры карточек по приглашениям в друзья.
        /// </summary>
        private List<FriendCardDialogController> _invitationsCards = null;

        /// <summary>
        /// Контроллеры карточек по друзьям в сообществе.
        /// </summary>
        private List<FriendCardDialogController> _communityMembersCards = null;

        /// <summary>
        /// Контроллеры карточек друзей.
        /// </summary>
        private List<FriendCardDialogController> _friendsCards = null;

        /// <summary>
        /// Контроллеры карточек предлагаемых друзей.
        /// </summary>
        private List<FriendCardDialogController> _sujestingFriendsCards = null;

        /// <summary>
        /// Контроллеры карточек последних помошников.
        /// </summary>
        private List<FriendCardDialogController> _recentHelpersCards = null;

        /// <summary>
        /// Карточки пользователей, полученные по нику.
        /// </summary>
        private List<FriendCardDialogController> _foundByNicknameUsers = null;

        /// <summary>
        /// Данные о друге, связанном с диалогом удаления.
        /// </summary>
        private FriendableItem _friendItemToRemove = null;

        /// <summary>
        /// Контроллер аватарки-друга в под-панели аватарки-друга.
        /// </summary>
        private FriendAvatarController _currentSubmenuFriendController = null;

        /// <summary>
        /// Отображается ли результат поиска.
        /// </summary>
        private bool _hasSearchByNicknameResults = false;

        /// <summary>
        /// Saved horizontal scroll offset per tab, counted in grid cells (card widths) rather than
        /// pixels; only tabs present as keys are saved and restored, which for the one-line grid is
        /// the suggested-friends tab alone.
        /// </summary>
        private Dictionary<FriendsDialogController.TabType, int> _oneLineGridCardsCountScrollOffsets;
        /// <summary>
        /// Same per-tab offsets for the two-lines grid, keyed by the four tabs whose cards are
        /// placed there.
        /// </summary>
        private Dictionary<FriendsDialogController.TabType, int> _twoLinesGridCardsCountScrollOffsets;

        #endregion



        #region CONSTRUCTOR

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="item">Модель данных для диалогового окна.</param>
        /// <param name="parent">Родительский объект.</param>
        private FriendsDialogController(FriendsDialogItem item, Controller parent) : base(item, parent)
        {
            // The prefab is loaded by name from a Resources folder when the controller is
            // constructed, before the dialog is instantiated.
            Prefab = Resources.Load<GameObject>("FriendsDialog");

            // Seeding each tab with a zero lets the save methods, which only overwrite existing
            // keys, record offsets for exactly these tabs.
            this._oneLineGridCardsCountScrollOffsets = new Dictionary<TabType, int>()
            {
                { TabType.SujestingFriends, 0 }
            };

            this._twoLinesGridCardsCountScrollOffsets = new Dictionary<TabType, int>()
            {
                { TabType.Community, 0 },
                { TabType.Invitations,  0 },
                { TabType.FriendsList, 0 },
                { TabType.RecentHelpers, 0 }
            };
        }

        #endregion



        #region POLYMORPH

        /// <summary>
        /// Создание диалога.
        /// </summary>
        /// <param name="item">Модель данных.</param>
        /// <param name="parent">Родительский объект.</param>
        /// <returns>Объект контроллера.</returns>
        public static FriendsDialogController CreateDialog(FriendsDialogItem item, Controller parent)
        {
            FriendsDialogController dialogController = null;

            // When a friends dialog is already open, that instance is reused and only its data
            // item is swapped; otherwise a new controller is built, and since the constructor is
            // private this method is the only way to create one.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof (FriendsDialogController)))
            {
                dialogController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof (FriendsDialogController)) as FriendsDialogController;
                // Only Item is replaced here; this method does not rebuild the cards of the reused
                // dialog.
                dialogController.Item = item;
            }
            else
            {
                dialogController = new FriendsDialogController(item, parent);
            }

            return dialogController;
        }

        public override void InstantiateController()
        {
            // The base call must run first, because _view.SubpanelObject only exists once the view
            // has been created.
            base.InstantiateController();

            // The black background is added as a child of the subpanel, so it is shown and hidden
            // together with the subpanel.
            NGUITools.AddChild(_view.SubpanelObject, Toolbox.Instance.UserInterfacesManagerController.UniPrefabs.DialogBackground_Black);
        }

        /// <summary>
        /// Инстанцирование диалога в UI.
        /// </summary>
        /// <returns>Удачно ли выполняется.</returns>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            // On failure the dialog is left unfilled and unlinked, and false is passed on to the
            // caller.
            if (result == true)
            {
                Fill(new DialogView.Settings(true, true));
                LinkEvents();
            }

            return result;
        }

        /// <summary>
        /// Заполнение диалога данными.
        /// </summary>
        /// <param name="settings">Параметры диалога.</param>
        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);

            _view.TitleView.Title.SetKey("friends_dialog_title");

            // Every card list is created anew here, so Fill has to run before SelectTab or any of
            // the list update handlers touch them.
            _theyNeedHelpCards = new List<FriendCardDialogController>();
            _invitationsCards = new List<FriendCardDialogController>();
            _communityMembersCards = new List<FriendCardDialogController>();
            _friendsCards = new List<FriendCardDialogController>();
            _sujestingFriendsCards = new List<FriendCardDialogController>();
            _recentHelpersCards = new List<FriendCardDialogController>();
            _foundByNicknameUsers = new List<FriendCardDialogController>();

            FriendsManager f_manager = Toolbox.Instance.FriendsManager;



            // заполнение списка приглашений

            for (int i = 0; i < f_manager.Invitations.Count; i++)
            {
                // Each card gets its position in the manager's list as its index, which ends up as
                // a suffix on the card's object name.
                FriendableItem item = f_manager.Invitations[i];
                InstantiateCardInInvitationsList(item, i);
            }

            // заполнение списка членов сообщества

            for (int i = 0; i < f_manager.CommunityMembers.Count; i++)
            {
                FriendableItem item = f_manager.CommunityMembers[i];
                InstantiateCardInCommunityMembersList(item, i);
            }

            // заполнение списка друзей

            for (int i = 0; i < f_manager.Friends.Count; i++)
            {
                FriendableItem item = f_manager.Friends[i];
                InstantiateCardInFriendsList(item, i);
            }

            // заполнение списка предполагаемых друзей

            for (int i = 0; i < f_manager.SujestingFriends.Count; i++)
            {
                FriendableItem item = f_manager.SujestingFriends[i];
                InstantiateCardInSujestingFriendsList(item, i);
            }

            // заполнение списка помощников

            for (int i = 0; i < f_manager.RecentHelpers.Count; i++)
            {
                FriendableItem item = f_manager.RecentHelpers[i];
                // The as cast hands null to the card for any helper that is not an
                // ExtendedHelpFriendableItem.
                InstantiateCardInRecentHelpersList(item as ExtendedHelpFriendableItem, i);
            }

            // подготовительные операции

            _hasSearchByNicknameResults = false;

            // Order matters: the lists above must exist before SelectTab iterates them, and the
            // subpanel is hidden before the friends tab is selected, so Fill opens the dialog on
            // the friends list without an overlay.
            ShowSubpanel(SubpanelType.Hidden, null);
            SelectTab(TabType.FriendsList);
            // Counters and the community tab icon are refreshed after the tab is selected;
            // UpdateTabsData does not depend on which tab is current.
            UpdateTabsData();
            _view.FillSocials();
            FillRewardForInviting();
        }

        /// <summary>
        /// Инстанцирование карточки о помощниках, которым надо помочь.
        /// </summary>
        /// <param name="currentUserData">Данные о пользователе.</param>
        /// <param name="index">Порядковый индекс объекта.</param>
        private void InstantiateCardInRecentHelpersList(FriendableItem currentUserData, int index)
        {
            // Recent helpers share the two-lines grid with the invitations, community and friends
            // cards; SelectTab later sets which of these groups is visible.
            FriendCardDialogController controller = new FriendCardDialogController(currentUserData, _view.TwoLinesGrid.gameObject);
            controller.Instantiate();

            controller.Fill(FriendCardDialogController.IsPartsVisible.UserInfo | FriendCardDialogController.IsPartsVisible.Buttons);
            // The card raises ShowFriendDialogSubmenu to open the shared subpanel for its user;
            // the list owns the controller until Destroy is called on it.
            controller.ShowFriendDialogSubmenu += ShowSubpanel;
            // Appends the index as four zero-padded digits, so index 7 gives the suffix "0007" and
            // index 123 gives "0123", and names of cards built in one Fill compare in index order;
            // cards added by the update handlers always get index 0 and so end in "0000".
            controller.GameObject.name += index.ToString("D4");

            _recentHelpersCards.Add(controller);
        }

        /// <summary>
        /// Инстанцирование карточки друга (предположительного).
        /// </summary>
        /// <param name="currentUserData">Данные о пользователе.</param>
        /// <param name="index">Порядковый индекс объекта.</param>
        private void InstantiateCardInSujestingFriendsList(FriendableItem currentUserData, int index)
        {
            // Suggested friends go to the one-line grid, the same grid that holds the nickname
            // search results.
            FriendCardDialogController controller = new FriendCardDialogController(currentUserData, _view.OneLineGrid.gameObject);
            controller.Instantiate();

            controller.Fill(FriendCardDialogController.IsPartsVisible.UserInfo | FriendCardDialogController.IsPartsVisible.Buttons);
            controller.ShowFriendDialogSubmenu += ShowSubpanel;
            controller.GameObject.name += index.ToString("D4");

            _sujestingFriendsCards.Add(controller);
        }

        /// <summary>
        /// Инстанцирование карточки друга.
        /// </summary>
        /// <param name="currentUserData">Данные о пользователе.</param>
        /// <param name="index">Порядковый индекс объекта.</param>
        private void InstantiateCardInFriendsList(FriendableItem currentUserData, int index)
        {
            FriendCardDialogController controller = new FriendCardDialogController(currentUserData, _view.TwoLinesGrid.gameObject);
            controller.Instantiate();

            // Friend cards get only the remove/reject button flag, unlike the other lists, which
            // show user info and buttons.
            controller.Fill(FriendCardDialogController.IsPartsVisible.RemoveOrRejectButton);
            controller.ShowFriendDialogSubmenu += ShowSubpanel;
            controller.GameObject.name += index.ToString("D4");

            _friendsCards.Add(controller);
        }

        /// <summary>
        /// Инстанцирование карточки друга сообщества.
        /// </summary>
        /// <param name="currentUserData">Данные о пользователе.</param>
        /// <param name="index">Порядковый индекс объекта.</param>
        private void InstantiateCardInCommunityMembersList(FriendableItem currentUserData, int index)
        {
            // Community member cards use the same two-lines grid and parts as the invitation
            // cards.
            FriendCardDialogController controller = new FriendCardDialogController(currentUserData, _view.TwoLinesGrid.gameObject);
            controller.Instantiate();

            controller.Fill(FriendCardDialogController.IsPartsVisible.UserInfo | FriendCardDialogController.IsPartsVisible.Buttons);
            controller.ShowFriendDialogSubmenu += ShowSubpanel;
            controller.GameObject.name += index.ToString("D4");

            _communityMembersCards.Add(controller);
        }

        /// <summary>
        /// Инстанцирование карточки друга в приглашениях.
        /// </summary>
        /// <param name="currentUserData">Данные о пользователе.</param>
        /// <param name="index">Порядковый индекс объекта.</param>
        private void InstantiateCardInInvitationsList(FriendableItem currentUserData, int index)
        {
            FriendCardDialogController controller = new FriendCardDialogController(currentUserData, _view.TwoLinesGrid.gameObject);
            controller.Instantiate();

            controller.Fill(FriendCardDialogController.IsPartsVisible.UserInfo | FriendCardDialogController.IsPartsVisible.Buttons);
            controller.ShowFriendDialogSubmenu += ShowSubpanel;
            controller.GameObject.name += index.ToString("D4");

            _invitationsCards.Add(controller);
        }

        /// <summary>
        /// Инстанцирование карточки друга из списка результатов поиска по нику.
        /// </summary>
        /// <param name="currentUserData">Данные о пользователе.</param>
        /// <param name="index">Порядковый индекс объекта.</param>
        private void InstantiateCardInSearchByNicknameResultsList(FriendableItem currentUserData, int index)
        {
            // Search results share the one-line grid with suggested friends; SelectTab shows one
            // group or the other depending on _hasSearchByNicknameResults.
            FriendCardDialogController controller = new FriendCardDialogController(currentUserData, _view.OneLineGrid.gameObject);
            controller.Instantiate();

            controller.Fill(FriendCardDialogController.IsPartsVisible.UserInfo | FriendCardDialogController.IsPartsVisible.Buttons);
            controller.ShowFriendDialogSubmenu += ShowSubpanel;
            controller.GameObject.name += index.ToString("D4");

            _foundByNicknameUsers.Add(controller);
        }

        #endregion



        #region DIALOG_LOGIC

        /// <summary>
        /// Выбор вкладки.
        /// </summary>
        /// <param name="tabType">Тип вкладки.</param>
        private void SelectTab(TabType tabType)
        {
            // The current tab is stored first because the scroll offset lookup below and the list
            // update handlers rely on it.
            _currentTab = tabType;

            // установка цвета текста на вкладках

            _view.TabCommunity.TextLabel.color = tabType == TabType.Community ? Color.white : UnityColorExt.BlockedColor;
            _view.TabInvitations.TextLabel.color = tabType == TabType.Invitations ? Color.white : UnityColorExt.BlockedColor;
            _view.TabFriendsList.TextLabel.color = tabType == TabType.FriendsList ? Color.white : UnityColorExt.BlockedColor;
            _view.TabRecentHelpers.TextLabel.color = tabType == TabType.RecentHelpers ? Color.white : UnityColorExt.BlockedColor;
            _view.TabSujestingFriends.TextLabel.color = tabType == TabType.SujestingFriends ? Color.white : UnityColorExt.BlockedColor;

            // Any running tip-refresh listener is removed on every tab switch; only the
            // suggested-friends case below starts it again through UpdateOneLineTitle.
            StopTipUpdateTimer();

            // Only the suggested-friends tab needs extra work here; the other cases are empty.
            switch (tabType)
            {
                case TabType.Community:
                    break;
                case TabType.Invitations:
                    break;
                case TabType.FriendsList:
                    break;
                case TabType.RecentHelpers:
                    break;
                case TabType.SujestingFriends:
                    // переключаем иконку поиска и кнопку очистки результатов
                    _view.OneLineSearchStatusIcon.gameObject.SetActive(!_hasSearchByNicknameResults);
                    _view.OneLineSearchButtonClear.gameObject.SetActive(_hasSearchByNicknameResults);

                    // Sets the title and subtitle for the current search state, and in the
                    // no-results state registers again the timer that was stopped above.
                    UpdateOneLineTitle();
                    break;
            }

            //
            // делаем видимыми только активные элементы (карточки)
            //
            int count = 0;

            // count ends as the number of cards made visible for the selected tab: six friends on
            // the friends tab give 6, and every other list adds 0. The restored scroll offset
            // below is capped against this count.
            for (int i = 0; i < _invitationsCards.Count; i++)
            {
                _invitationsCards[i].GameObject.SetActive(tabType == TabType.Invitations);
                count += tabType == TabType.Invitations ? 1 : 0;
            }

            for (int i = 0; i < _communityMembersCards.Count; i++)
            {
                _communityMembersCards[i].GameObject.SetActive(tabType == TabType.Community);
                count += tabType == TabType.Community ? 1 : 0;
            }

            for (int i = 0; i < _friendsCards.Count; i++)
            {
                _friendsCards[i].GameObject.SetActive(tabType == TabType.FriendsList);
                count += tabType == TabType.FriendsList ? 1 : 0;
            }

            for (int i = 0; i < _foundByNicknameUsers.Count; i++)
            {
                // On the suggested tab the two card groups exclude each other: result cards show
                // only while _hasSearchByNicknameResults is true, suggested cards only while it is
                // false.
                _foundByNicknameUsers[i].GameObject.SetActive(tabType == TabType.SujestingFriends && _hasSearchByNicknameResults);
                count += tabType == TabType.SujestingFriends && _hasSearchByNicknameResults ? 1 : 0;
            }

            for (int i = 0; i < _sujestingFriendsCards.Count; i++)
            {
                _sujestingFriendsCards[i].GameObject.SetActive(tabType == TabType.SujestingFriends && _hasSearchByNicknameResults == false);
                count += tabType == TabType.SujestingFriends && _hasSearchByNicknameResults == false ? 1 : 0;
            }

            for (int i = 0; i < _recentHelpersCards.Count; i++)
            {
                _recentHelpersCards[i].GameObject.SetActive(tabType == TabType.RecentHelpers);
                count += tabType == TabType.RecentHelpers ? 1 : 0;
            }

            //
            // в зависимости от списка, делаем активной сетку с этим списком и деактивной другую
            // во избежании конфликта drag-and-drop с ScrollView
            //
            bool isOneLineList = tabType == TabType.SujestingFriends;
            _view.OneLineObject.gameObject.SetActive(isOneLineList);
            _view.TwoLinesObject.gameObject.SetActive(!isOneLineList);

            // 
            // пересчитываем позиции объектов в активной сетке
            // 
            
            if (isOneLineList)
            {
                // The grid is re-laid after the visibility changes above, and ResetPosition
                // returns the scroll view to its start, so the following Scroll moves from a known
                // origin.
                _view.OneLineGrid.Reposition();
                _view.ScrollViewOneLine.ResetPosition();

                // Tabs missing from the dictionary fall back to offset 0.
                int scrollOffset = this._oneLineGridCardsCountScrollOffsets.ContainsKey(this._currentTab) ? this._oneLineGridCardsCountScrollOffsets[this._currentTab] : 0;
                // An offset larger than the number of visible cards is replaced by half that
                // count, keeping its sign; with integer division, 5 cards and a saved -8 give -5 /
                // 2 = -2, and 0 cards give 0, so RoundToInt receives an already whole number.
                if (Mathf.Abs(scrollOffset) > Mathf.Abs(count))
                {
                    scrollOffset = Mathf.RoundToInt(scrollOffset < 0 ? -count / 2 : count / 2);
                }

                // The offset in cells is turned back into a distance by multiplying by the cell
                // width, so -2 cells of width 110 scroll by -220.
                _view.ScrollViewOneLine.Scroll(_view.OneLineGrid.cellWidth * scrollOffset);
            }
            else
            {
                _view.TwoLinesGrid.Reposition();
                this._view.ScrollViewTwoLine.ResetPosition();

                // Same lookup and cap as the one-line branch, read from the two-lines dictionary.
                int scrollOffset = this._twoLinesGridCardsCountScrollOffsets.ContainsKey(this._currentTab) ? this._twoLinesGridCardsCountScrollOffsets[this._currentTab] : 0;
                if (Mathf.Abs(scrollOffset) > Mathf.Abs(count))
                {
                    scrollOffset = Mathf.RoundToInt(scrollOffset < 0 ? -count / 2 : count / 2);
                }

                // The two-lines grid's cell width converts the stored cell count back into a
                // scroll distance.
                _view.ScrollViewTwoLine.Scroll(_view.TwoLinesGrid.cellWidth * scrollOffset);
            }
        }

        /// <summary>
        /// Обновление элементов с информацией о наградах.
        /// </summary>
        private void FillRewardForInviting()
        {
            // The reward block is switched off every time, and the bottom grid is repositioned so
            // its remaining items are laid out without it.
            _view.RewardForInvitingObject.SetActive(false);

            _view.BottomGrid.Reposition();
        }

        /// <summary>
        /// Показать запрет на поиск новых друзей.
        /// </summary>
        private void ShowReachedFriendsLimitPanel(FriendableItem friendableItem)
        {
            // MakeBlock(false) is called on the card's item before the limit panel opens; null is
            // passed on, so the remembered friend and the subpanel avatar stay as they were.
            friendableItem.MakeBlock(false);
            ShowSubpanel(SubpanelType.LimitFriends, null);
        }

        /// <summary>
        /// Отображение одного из подменю-вариантов.
        /// </summary>
        /// <param name="type">Тип подменю.</param>
        /// <param name="friendItemToWorkWith">Данные о друге, с которым работает подменю.</param>
        private void ShowSubpanel(SubpanelType type, FriendableItem friendItemToWorkWith)
        {
            // For each non-hidden type exactly one child panel is active; Hidden turns off the
            // container and all three children.
            _view.SubpanelObject.SetActive(type != SubpanelType.Hidden);
            _view.SubpanelInviteObject.SetActive(type == SubpanelType.InviteFriends);
            _view.SubpanelConfirmObject.SetActive(type == SubpanelType.ConfirmRemoving);
            _view.SubpanelFriendsLimitObject.SetActive(type == SubpanelType.LimitFriends);

            // A null friend leaves _friendItemToRemove and the current avatar untouched, which is
            // how the close buttons and the limit panel change panels without forgetting the
            // friend.
            if (friendItemToWorkWith != null)
            {
                // The invite button reads this field too, so it holds the friend of whichever
                // subpanel was last opened with an item.
                _friendItemToRemove = friendItemToWorkWith;

                // The previous avatar is destroyed before a new one is built, so at most one
                // avatar lives under ConfirmFriendPivot.
                if (_currentSubmenuFriendController != null)
                {
                    _currentSubmenuFriendController.Destroy();
                    _currentSubmenuFriendController = null;
                }

                // The avatar is parented to the confirm pivot and takes the pivot's depth, so it
                // draws at the subpanel's depth.
                _currentSubmenuFriendController = new FriendAvatarController(friendItemToWorkWith, _view.ConfirmFriendPivot.gameObject, new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.FriendsDialog, 8, 146, _view.ConfirmFriendPivot.depth));
                _currentSubmenuFriendController.Instantiate();
                _currentSubmenuFriendController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(true, true, false, false));
            }
        }

        /// <summary>
        /// Обновление состояния диалога.
        /// </summary>
        public override void Update()
        {
            // Nothing beyond the base update runs here; the periodic subtitle refresh comes from
            // the timer listener instead.
            base.Update();
        }

        /// <summary>
        /// Обновить заголовок для сетки с 1 линией.
        /// </summary>
        private void UpdateOneLineTitle()
        {
            if (_hasSearchByNicknameResults == false)
            {
                // Without search results, the title names the suggested list and the subtitle
                // shows the time until the suggestions refresh, formatted by TimeUtils from the
                // player's data.
                _view.OneLineTitle.text = Localization.Get("friends_dialog_suggested_friends_title");
                _view.OneLineSubtitle.gameObject.SetActive(true);
                _view.OneLineSubtitle.text = string.Format(Localization.Get("friends_dialog_tip_phrase_find_friend"), TimeUtils.FormatTime(Toolbox.Instance.PlayerObserverData.PlayerData.TimeToUpdateSujestingFriends, 2, true, " "));

                // Registers this method again with TimerDispatcher and keeps the handle, so
                // StopTipUpdateTimer can remove it when the tab changes or the dialog closes.
                _updateTipPhrase = TimerDispatcher.Instance.AddListner(1, UpdateOneLineTitle);
            }
            else
            {
                // With results, the title carries the number of found users formatted with N0, so
                // group separators follow the current culture; 1234 shows as 1,234 under an
                // English culture. The subtitle is hidden.
                _view.OneLineTitle.text = string.Format(Localization.Get("friends_dialog_suggested_friends_results"), _foundByNicknameUsers.Count.ToString("N0"));
                _view.OneLineSubtitle.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Прекратить обновление текста подсказки.
        /// </summary>
        private void StopTipUpdateTimer()
        {
            // Nothing happens if no listener was ever registered.
            if (_updateTipPhrase != null)
            {
                TimerDispatcher.Instance.RemoveListener(_updateTipPhrase);
            }
        }

        /// <summary>
        /// Обновление информации в правом верхнем углу каждой из вкладок.
        /// </summary>
        private void UpdateTabsData()
        {
            // заполнение информации на вкладке Приглашения
            int invitationsCount = Toolbox.Instance.FriendsManager.Invitations.Count(x => x.Friendship == FriendableItem.FriendshipStatusType.InvitedByOtherUser);
            // Only invitations sent by other users are counted, so the badge hides at zero even
            // when the list holds invitations of another status.
            _view.TabInvitations.CounterObject.SetActive(invitationsCount > 0);
            _view.TabInvitations.CounterLabel.text = invitationsCount.ToString();

            CommunityItem currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
            // заполнение информации на вкладке Сообщество
            _view.TabCommunity.Button.enabled = currentCommunity != null;
            // With a community, the tab button is enabled and its icon pivot shown; without one,
            // the button is disabled and the placeholder icon is shown instead.
            _view.TabCommunity.CommunityIconPivot.gameObject.SetActive(currentCommunity != null);
            _view.TabCommunity.IconObject.SetActive(currentCommunity == null);

            if (currentCommunity != null)
            {
                // если контроллер уже существует, то обновляем его опции отображения, иначе инстанцируем
                if (_communityTabView != null)
                {
                    // The icon view is created once and afterwards only updated, so repeated calls
                    // from the list handlers do not stack icons under the pivot.
                    _communityTabView.SetIconView(currentCommunity.Icon);
                }
                else
                {
                    _communityTabView = currentCommunity.Icon.CreateController(_view.TabCommunity.CommunityIconPivot);
                }
            }
        }

        /// <summary>
        /// Обновить список помощников.
        /// </summary>
        /// <param name="itemToAdd">Элемент, добавлямый в список.</param>
        /// <param name="itemToRemove">Элемент, удаляемый из списка.</param>
        private void UpdateRecentHelpersList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (itemToAdd != null)
            {
                // The new card is built with index 0, so its name suffix is "0000"; the add runs
                // before the removal, so one call can swap an entry.
                InstantiateCardInRecentHelpersList(itemToAdd, 0);
            }

            if (itemToRemove != null)
            {
                // Cards are matched by user Id rather than by reference; if no card has that Id,
                // the list is left as it is.
                int indexOfItemToRemove = _recentHelpersCards.FindIndex(x => (x.Item as FriendableItem).Id.IsEqual(itemToRemove.Id));

                if (indexOfItemToRemove >= 0)
                {
                    // Destroy is called while the list still holds the card, and only then is the
                    // entry removed.
                    _recentHelpersCards[indexOfItemToRemove].Destroy();
                    _recentHelpersCards.RemoveAt(indexOfItemToRemove);
                }
            }

            // Selecting the current tab again shows or hides the new card for the tab on screen
            // and lays out the grid again; UpdateTabsData then refreshes counters and the
            // community icon.
            SelectTab(_currentTab);
            UpdateTabsData();
        }

        /// <summary>
        /// Обновить список друзей в сообществе.
        /// </summary>
        /// <param name="itemToAdd">Элемент, добавлямый в список.</param>
        /// <param name="itemToRemove">Элемент, удаляемый из списка.</param>
        private void UpdateCommunityMembersList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (itemToAdd != null)
            {
                // Same add-then-remove pattern as the recent helpers handler, applied to community
                // member cards.
                InstantiateCardInCommunityMembersList(itemToAdd, 0);
            }

            if (itemToRemove != null)
            {
                int indexOfItemToRemove = _communityMembersCards.FindIndex(x => (x.Item as FriendableItem).Id.IsEqual(itemToRemove.Id));

                if (indexOfItemToRemove >= 0)
                {
                    _communityMembersCards[indexOfItemToRemove].Destroy();
                    _communityMembersCards.RemoveAt(indexOfItemToRemove);
                }
            }

            SelectTab(_currentTab);
            UpdateTabsData();
        }

        /// <summary>
        /// Обновить список предлагаемых друзей.
        /// </summary>
        /// <param name="itemToAdd">Элемент, добавлямый в список.</param>
        /// <param name="itemToRemove">Элемент, удаляемый из списка.</param>
        private void UpdateSujestingFriendsList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (itemToAdd != null)
            {
                // Same pattern for suggested cards, which live in the one-line grid.
                InstantiateCardInSujestingFriendsList(itemToAdd, 0);
            }

            if (itemToRemove != null)
            {
                int indexOfItemToRemove = _sujestingFriendsCards.FindIndex(x => (x.Item as FriendableItem).Id.IsEqual(itemToRemove.Id));

                if (indexOfItemToRemove >= 0)
                {
                    _sujestingFriendsCards[indexOfItemToRemove].Destroy();
                    _sujestingFriendsCards.RemoveAt(indexOfItemToRemove);
                }
            }

            SelectTab(_currentTab);
            UpdateTabsData();
        }

        /// <summary>
        /// Обновить список приглашений.
        /// </summary>
        /// <param name="itemToAdd">Элемент, добавлямый в список.</param>
        /// <param name="itemToRemove">Элемент, удаляемый из списка.</param>
        private void UpdateInvitationsList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (itemToAdd != null)
            {
                // Same pattern for invitation cards; the UpdateTabsData call below also refreshes
                // the invitations badge.
                InstantiateCardInInvitationsList(itemToAdd, 0);
            }

            if (itemToRemove != null)
            {
                int indexOfItemToRemove = _invitationsCards.FindIndex(x => (x.Item as FriendableItem).Id.IsEqual(itemToRemove.Id));

                if (indexOfItemToRemove >= 0)
                {
                    _invitationsCards[indexOfItemToRemove].Destroy();
                    _invitationsCards.RemoveAt(indexOfItemToRemove);
                }
            }

            SelectTab(_currentTab);
            UpdateTabsData();
        }

        /// <summary>
        /// Обновить список друзей.
        /// </summary>
        /// <param name="itemToAdd">Элемент, добавлямый в список.</param>
        /// <param name="itemToRemove">Элемент, удаляемый из списка.</param>
        private void UpdateFriendsList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (itemToAdd != null)
            {
                // Same pattern for friend cards.
                InstantiateCardInFriendsList(itemToAdd, 0);
            }

            if (itemToRemove != null)
            {
                int indexOfItemToRemove = _friendsCards.FindIndex(x => (x.Item as FriendableItem).Id.IsEqual(itemToRemove.Id));

                if (indexOfItemToRemove >= 0)
                {
                    _friendsCards[indexOfItemToRemove].Destroy();
                    _friendsCards.RemoveAt(indexOfItemToRemove);
                }
            }

            SelectTab(_currentTab);
            UpdateTabsData();
        }

        /// <summary>
        /// Обновить при изменении членства в сообществе.
        /// </summary>
        /// <param name="hasBecomeMember">Был ли игрок принят в сообщество.</param>
        private void CommunityMembershipChanged(bool hasBecomeMember)
        {
            // Only losing membership forces a switch to the friends list; gaining it leaves the
            // current tab, and neither case refreshes the tab headers here.
            if (hasBecomeMember == false)
            {
                SelectTab(TabType.FriendsList);
            }
        }

        /// <summary>
        /// Обновление результатов поиска пользователя по нику.
        /// </summary>
        /// <param name="foundUsersData">Найденные пользователи.</param>
        /// <param name="showSearchResults">Отображать ли результаты поиска.</param>
        private void UpdateSearchByNicknameResults(List<FriendableItem> foundUsersData, bool showSearchResults)
        {
            // The flag is set first so that SelectTab below decides which of the two card groups
            // to show on the suggested tab.
            _hasSearchByNicknameResults = showSearchResults;

            // All previous result cards are destroyed on every call, so results never pile up
            // between searches.
            for (int i = 0; i < _foundByNicknameUsers.Count; i++)
            {
                _foundByNicknameUsers[i].Destroy();
            }
            _foundByNicknameUsers.Clear();

            // A null or empty list leaves no result cards; if showSearchResults is still true, the
            // title then reports zero results.
            if (foundUsersData != null && foundUsersData.Count > 0)
            {
                for (int i = 0; i < foundUsersData.Count; i++)
                {
                    InstantiateCardInSearchByNicknameResultsList(foundUsersData[i], i);
                }
            }

            // Re-applies visibility and layout; the title is refreshed only when the
            // suggested-friends tab is the current one.
            SelectTab(_currentTab);
        }



        #region SCROLLVIEW_POSITION_SAVING

        /// <summary>
        /// Runs when a drag on the one-line scroll view ends; the clip offset is divided by the
        /// cell width and rounded, so a clip x of -330 with 110-wide cells stores -3.
        /// </summary>
        private void SaveOneLineScrollOffset()
        {
            // Tabs not seeded in the constructor are skipped, so the suggested-friends tab is the
            // only one that keeps a one-line offset.
            if (this._oneLineGridCardsCountScrollOffsets.ContainsKey(this._currentTab))
            {
                this._oneLineGridCardsCountScrollOffsets[this._currentTab] = Mathf.RoundToInt(this._view.ScrollViewOneLine.panel.clipOffset.x / this._view.OneLineGrid.cellWidth);
            }
        }

        /// <summary>
        /// Same conversion for the two-lines scroll view, stored under the tab that is current when
        /// the drag ends.
        /// </summary>
        private void SaveTwoLinesScrollOffset()
        {
            if (this._twoLinesGridCardsCountScrollOffsets.ContainsKey(this._currentTab))
            {
                this._twoLinesGridCardsCountScrollOffsets[this._currentTab] = Mathf.RoundToInt(this._view.ScrollViewTwoLine.panel.clipOffset.x / this._view.TwoLinesGrid.cellWidth);
            }
        }

        #endregion

        #endregion



        #region DEVELOP_LOGIC

        /// <summary>
        /// Закрытие диалога.
        /// </summary>
        protected override void ClearDialog()
        {
            // The base clearing runs first, then the tip timer is stopped so no listener outlives
            // the dialog.
            base.ClearDialog();
            StopTipUpdateTimer();

            // Every card controller is destroyed before the lists are cleared below.
            for (int i = 0; i < _theyNeedHelpCards.Count; i++)
            {
                _theyNeedHelpCards[i].Destroy();
            }

            for (int i = 0; i < _invitationsCards.Count; i++)
            {
                _invitationsCards[i].Destroy();
            }

            for (int i = 0; i < _communityMembersCards.Count; i++)
            {
                _communityMembersCards[i].Destroy();
            }

            for (int i = 0; i < _friendsCards.Count; i++)
            {
                _friendsCards[i].Destroy();
            }

            for (int i = 0; i < _sujestingFriendsCards.Count; i++)
            {
                _sujestingFriendsCards[i].Destroy();
            }

            for (int i = 0; i < _recentHelpersCards.Count; i++)
            {
                _recentHelpersCards[i].Destroy();
            }

            for (int i = 0; i < _foundByNicknameUsers.Count; i++)
            {
                _foundByNicknameUsers[i].Destroy();
            }

            // Both the manager's remembered nickname and the input field are reset, so the next
            // opening starts without a search.
            Toolbox.Instance.FriendsManager.LastSearchedNickname = null;
            _view.OneLineSearchInput.value = null;

            _theyNeedHelpCards.Clear();
            _invitationsCards.Clear();
            _communityMembersCards.Clear();
            _friendsCards.Clear();
            _sujestingFriendsCards.Clear();
            _recentHelpersCards.Clear();
            _foundByNicknameUsers.Clear();

            // Drops the remembered friend, so the subpanel buttons have no target until a card
            // opens the subpanel again.
            _friendItemToRemove = null;

            // The subpanel avatar is destroyed if one was created.
            if (_currentSubmenuFriendController != null)
            {
                _currentSubmenuFriendController.Destroy();
            }



            // Saved offsets go back to 0 for every seeded tab, so the next opening starts scrolled
            // to the beginning; values are written by position through ElementAt rather than
            // inside a foreach over the dictionary.
            if (this._oneLineGridCardsCountScrollOffsets != null)
            {
                for (int i = 0; i < this._oneLineGridCardsCountScrollOffsets.Count; i++)
                {
                    KeyValuePair<FriendsDialogController.TabType, int> item = this._oneLineGridCardsCountScrollOffsets.ElementAt(i);
                    this._oneLineGridCardsCountScrollOffsets[item.Key] = 0;
                }
            }

            if (this._oneLineGridCardsCountScrollOffsets != null)
            {
                for (int i = 0; i < this._twoLinesGridCardsCountScrollOffsets.Count; i++)
                {
                    KeyValuePair<FriendsDialogController.TabType, int> item = this._twoLinesGridCardsCountScrollOffsets.ElementAt(i);
                    this._twoLinesGridCardsCountScrollOffsets[item.Key] = 0;
                }
            }

            // Asks Unity to unload assets that are no longer referenced, now that the cards are
            // gone.
            Resources.UnloadUnusedAssets();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // The click closures below capture this manager reference.
            FriendsManager f_manager = Toolbox.Instance.FriendsManager;
            // Each manager list event drives one add/remove handler; every += here needs the
            // matching -= in UnLinkEvents, otherwise a second LinkEvents call would run each
            // handler twice.
            f_manager.OnUpdateFriendsList += UpdateFriendsList;
            f_manager.OnUpdateInvitationsList += UpdateInvitationsList;
            f_manager.OnUpdateSujestingFriendsList += UpdateSujestingFriendsList;
            f_manager.OnUpdateCommunityMembersList += UpdateCommunityMembersList;
            f_manager.OnUpdateRecentHelpersList += UpdateRecentHelpersList;
            f_manager.OnNotifyFriendsLimitReached += ShowReachedFriendsLimitPanel;
            f_manager.OnSetSearchResults += UpdateSearchByNicknameResults;

            // Each tab button selects its tab through a closure, which re-applies visibility,
            // layout and the saved scroll offset.
            _view.TabCommunity.Button.onClick.Add(new EventDelegate(() => SelectTab(TabType.Community)));
            _view.TabInvitations.Button.onClick.Add(new EventDelegate(() => SelectTab(TabType.Invitations)));
            _view.TabFriendsList.Button.onClick.Add(new EventDelegate(() => SelectTab(TabType.FriendsList)));
            _view.TabRecentHelpers.Button.onClick.Add(new EventDelegate(() => SelectTab(TabType.RecentHelpers)));
            _view.TabSujestingFriends.Button.onClick.Add(new EventDelegate(() => SelectTab(TabType.SujestingFriends)));

            // The search sends the current input text to the manager; results come back through
            // OnSetSearchResults into UpdateSearchByNicknameResults.
            _view.OneLineSearchButtonConfirm.onClick.Add(new EventDelegate(() => f_manager.SearchByNickname(_view.OneLineSearchInput.value)));
            // Clearing resets the stored nickname and the input, then shows the suggestions again
            // by passing no results.
            _view.OneLineSearchButtonClear.onClick.Add(new EventDelegate(() =>
            {
                f_manager.LastSearchedNickname = null;
                _view.OneLineSearchInput.value = null;
                UpdateSearchByNicknameResults(null, false);
            }));
            _view.SubpanelCloseButton.onClick.Add(new EventDelegate(() => ShowSubpanel(SubpanelType.Hidden, null)));
            // Both confirm buttons act on the friend remembered by the last ShowSubpanel call with
            // a non-null item, then hide the subpanel.
            _view.SubpanelInviteButton.onClick.Add(new EventDelegate(() =>
            {
                f_manager.SendInvitation(_friendItemToRemove.Id);
                ShowSubpanel(SubpanelType.Hidden, null);
            }));
            _view.SubpanelConfirmYesButton.onClick.Add(new EventDelegate(() =>
            {
                f_manager.RemoveFriend(_friendItemToRemove.Id);
                ShowSubpanel(SubpanelType.Hidden, null);
            }));
            _view.SubpanelFriendsLimitCancelButton.onClick.Add(new EventDelegate(() => ShowSubpanel(SubpanelType.Hidden, null)));

            // The social buttons call the managers' LogIn directly; login, cancel and logout
            // events all refill the social block of the view.
            _view.FacebookButton.onClick.Add(new EventDelegate(Toolbox.Instance.AllSocialNetworksManager.FacebookManager.LogIn));
            _view.KongregateButton.onClick.Add(new EventDelegate(Toolbox.Instance.AllSocialNetworksManager.KongregateManager.LogIn));

            Toolbox.Instance.AllSocialNetworksManager.FacebookManager.OnLogIn += _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.FacebookManager.OnLogCancel += _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.FacebookManager.OnLogOut += _view.FillSocials;

            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.OnLogIn += _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.OnLogCancel += _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.OnLogOut += _view.FillSocials;

            // Losing community membership moves the dialog to the friends tab through
            // CommunityMembershipChanged.
            Toolbox.Instance.DynamicData.AirTempleItem.OnCommunityMebershipChanged += CommunityMembershipChanged;

            // Offsets are saved only when a drag finishes, so scrolling by other means is not
            // recorded.
            _view.ScrollViewOneLine.onDragFinished += this.SaveOneLineScrollOffset;
            _view.ScrollViewTwoLine.onDragFinished += this.SaveTwoLinesScrollOffset;
        }

        /// <summary>
        /// Отвязать события
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            // отписка от событий менеджера друзей
            FriendsManager f_manager = Toolbox.Instance.FriendsManager;
            // Each removal mirrors a subscription made in LinkEvents, so the closed dialog no
            // longer reacts to manager events.
            f_manager.OnUpdateFriendsList -= UpdateFriendsList;
            f_manager.OnUpdateInvitationsList -= UpdateInvitationsList;
            f_manager.OnUpdateSujestingFriendsList -= UpdateSujestingFriendsList;
            f_manager.OnUpdateCommunityMembersList -= UpdateCommunityMembersList;
            f_manager.OnUpdateRecentHelpersList -= UpdateRecentHelpersList;
            f_manager.OnNotifyFriendsLimitReached -= ShowReachedFriendsLimitPanel;
            f_manager.OnSetSearchResults -= UpdateSearchByNicknameResults;

            // Click lists are cleared as a whole rather than unsubscribed one by one, which also
            // removes any other delegate attached to these buttons.
            _view.OneLineSearchButtonConfirm.onClick.Clear();
            _view.OneLineSearchButtonClear.onClick.Clear();
            _view.SubpanelCloseButton.onClick.Clear();
            _view.SubpanelInviteButton.onClick.Clear();
            _view.SubpanelConfirmYesButton.onClick.Clear();
            _view.SubpanelFriendsLimitCancelButton.onClick.Clear();

            _view.TabCommunity.Button.onClick.Clear();
            _view.TabInvitations.Button.onClick.Clear();
            _view.TabFriendsList.Button.onClick.Clear();
            _view.TabRecentHelpers.Button.onClick.Clear();
            _view.TabSujestingFriends.Button.onClick.Clear();

            _view.FacebookButton.onClick.Clear();
            _view.KongregateButton.onClick.Clear();

            // Removing _view.FillSocials matches on target and method, so it only detaches the
            // handler while _view is the same view instance that was linked.
            Toolbox.Instance.AllSocialNetworksManager.FacebookManager.OnLogIn -= _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.FacebookManager.OnLogCancel -= _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.FacebookManager.OnLogOut -= _view.FillSocials;

            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.OnLogIn -= _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.OnLogCancel -= _view.FillSocials;
            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.OnLogOut -= _view.FillSocials;

            // Unsubscribes the membership handler so it no longer changes tabs on a closed dialog.
            Toolbox.Instance.DynamicData.AirTempleItem.OnCommunityMebershipChanged -= CommunityMembershipChanged;

            // Drag handlers are detached last, so no offset is saved after the dialog is unlinked.
            _view.ScrollViewOneLine.onDragFinished -= this.SaveOneLineScrollOffset;
            _view.ScrollViewTwoLine.onDragFinished -= this.SaveTwoLinesScrollOffset;
        }

        #endregion
    }
}
