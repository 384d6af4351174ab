/*
 * The message list and input of one room. SetData shows the room's actions (messages as text rows,
 * stickers as sticker rows, others of the local user on the right), keeps the list in step with the
 * room's action events and sends what is typed as a chat message. EnableActionMessages also lists
 * the room's other actions; EnableFetchHistory fetches the room's history when the room is set and
 * when the list is pulled at the top.
 */
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIChatView : UIComponent, ICustomScrollRectDataSource
    {
        /// <summary>
        /// Row types given to CustomScrollRect: one text row for messages and other actions, and
        /// one sticker cell per side. A reused row therefore always matches the kind of object
        /// needed.
        /// </summary>
        private const int ROW_MESSAGE = 0;
        private const int ROW_LEFT_STICKER = 1;
        private const int ROW_RIGHT_STICKER = 2;

        [SerializeField]
        private CustomScrollRect scrollRect;
        [SerializeField]
        private TextWithEmoji messageRowPrefab;
        [SerializeField]
        private InputFieldWithEmoji inputField;
        [SerializeField]
        private Button sendButton;
        [SerializeField]
        private TextWithEmoji errorLabel;

        public bool EnableActionMessages { get; set; }

        public bool EnableFetchHistory { get; set; }

        private ELVONORoom room;
        /// <summary>
        /// Holds only the room's actions that IsShown accepts, in the room's order; row i of the
        /// list shows actions[i].
        /// </summary>
        private readonly List<IFIZZAction> actions = new List<IFIZZAction>();
        private UILeftStickerCellView leftStickerCell;
        private UIRightStickerCellView rightStickerCell;

        #region mono

        protected override void Awake()
        {
            base.Awake();
            // Loaded once and used as templates that new sticker rows are cloned from.
            leftStickerCell = Utils.LoadPrefabs<UILeftStickerCellView>("Widgets/Chat/LeftStickerCell");
            rightStickerCell = Utils.LoadPrefabs<UIRightStickerCellView>("Widgets/Chat/RightStickerCell");
            // The message row is the template the rows are made from, not a row itself.
            messageRowPrefab.gameObject.SetActive(false);
            // Initialize builds the rows at once; actions is still empty at that point, so the
            // list starts with no rows.
            scrollRect.Initialize(this);
        }

        /// <summary>
        /// Every subscription here is undone in OnDisable, so a disabled view does not reload on
        /// events or button presses.
        /// </summary>
        void OnEnable()
        {
            ELVONOEvents.OnChatMessageAction += OnAction;
            ELVONOEvents.OnStickerAction += OnAction;
            ELVONOEvents.OnRoomHistoryUpdate += OnRoomHistoryUpdate;
            sendButton.onClick.AddListener(SendMessage);
            // Pulling the list down past its top calls FetchHistory.
            scrollRect.pullDirection = CustomScrollRect.PullDirection.Down;
            scrollRect.onPullToRefresh.AddListener(FetchHistory);
        }

        void OnDisable()
        {
            ELVONOEvents.OnChatMessageAction -= OnAction;
            ELVONOEvents.OnStickerAction -= OnAction;
            ELVONOEvents.OnRoomHistoryUpdate -= OnRoomHistoryUpdate;
            sendButton.onClick.RemoveListener(SendMessage);
            scrollRect.onPullToRefresh.RemoveListener(FetchHistory);
        }

        #endregion

        #region public methods

        public void SetData(ELVONORoom data)
        {
            room = data;
            // The list is first filled from the room's current actions. Fetching history does not
            // change it here; the list is reloaded when OnRoomHistoryUpdate reports this room.
            ReloadActions();
            if (EnableFetchHistory && room != null)
            {
                FIZZSDKWrapper.FetchRoomHistory(room.RoomId);
            }
        }

        public void Reset()
        {
            room = null;
            actions.Clear();
            inputField.ResetText();
            HideError();
            // The list is rebuilt rather than refreshed, so no row from the previous room is
            // reused.
            scrollRect.RebuildContent();
        }

        public void MarkAllMessagesAsRead()
        {
            if (room == null || actions.Count == 0)
            {
                return;
            }
            // The id of every listed action is sent; actions that IsShown filtered out are not
            // included.
            List<string> ids = new List<string>();
            foreach (IFIZZAction action in actions)
            {
                ids.Add(action.ActionId);
            }
            FIZZSDKWrapper.MarkActionsAsRead(room.RoomId, ids);
        }

        /// <summary>
        /// The error replaces the input: the room can be read but not written to.
        /// </summary>
        public void ShowError(string message)
        {
            errorLabel.text = message;
            errorLabel.gameObject.SetActive(true);
            inputField.gameObject.SetActive(false);
            sendButton.gameObject.SetActive(false);
        }

        public void HideError()
        {
            errorLabel.gameObject.SetActive(false);
            inputField.gameObject.SetActive(true);
            sendButton.gameObject.SetActive(true);
        }

        public void UpdateConfiguration(UIChatViewConfig config)
        {
            if (config != null)
            {
                GetComponent<Image>().UpdateConfiguration(config.backgroundConfig);
            }
        }

        #endregion

        #region private methods

        private void ReloadActions()
        {
            actions.Clear();
            if (room != null && room.ActionList != null)
            {
                foreach (IFIZZAction action in room.ActionList)
                {
                    if (IsShown(action))
                    {
                        actions.Add(action);
                    }
                }
            }
            scrollRect.RefreshContent();
            // Scrolls to the last row. With no actions this passes -1, which GoToScrollItem turns
            // into a move to the top.
            scrollRect.GoToScrollItem(actions.Count - 1);
        }

        private bool IsShown(IFIZZAction action)
        {
            // Without EnableActionMessages, only chat messages and stickers are listed.
            return action != null && (EnableActionMessages || action is IFIZZChatMessageAction || action is IFIZZStickerAction);
        }

        private void SendMessage()
        {
            string message = inputField.text;
            // Whitespace-only text is not sent and stays in the field.
            if (room == null || string.IsNullOrEmpty(message) || string.IsNullOrEmpty(message.Trim()))
            {
                return;
            }
            // The field is emptied before the request completes, so the text of a failed send is
            // not restored.
            inputField.ResetText();
            FIZZSDKWrapper.ChatMessageSendRequest(message, room.RoomId, (IFIZZActionRequest request, IFIZZChatMessageAction action, ELVONOError error) =>
            {
                if (error == null)
                {
                    // On success the list is reloaded from room.ActionList; the returned action is
                    // not appended on its own.
                    ReloadActions();
                }
            });
        }

        private void FetchHistory()
        {
            if (EnableFetchHistory && room != null)
            {
                FIZZSDKWrapper.FetchRoomHistory(room.RoomId);
            }
        }

        private void OnAction(IFIZZAction action)
        {
            // Actions for other rooms are ignored, matched by RoomId.
            if (room != null && action != null && room.RoomId == action.RoomId)
            {
                ReloadActions();
            }
        }

        /// <summary>
        /// These overloads match the event signatures and forward to the common handler above.
        /// </summary>
        private void OnAction(IFIZZChatMessageAction action)
        {
            OnAction((IFIZZAction)action);
        }

        private void OnAction(IFIZZStickerAction action)
        {
            OnAction((IFIZZAction)action);
        }

        private void OnRoomHistoryUpdate(string roomId, ELVONORoom updatedRoom)
        {
            if (room != null && room.RoomId == roomId)
            {
                ReloadActions();
            }
        }

        private void OnCellAvatarClicked(int row)
        {
            // Row numbers come from the cells, so a row beyond the current actions is ignored.
            if (row >= 0 && row < actions.Count && FIZZUISDK.Instance.ProfileView != null)
            {
                FIZZUISDK.Instance.ProfileView.ShowProfile(actions[row].UserId);
            }
        }

        #endregion

        #region ICustomScrollRectDataSource

        int ICustomScrollRectDataSource.GetItemCount()
        {
            return actions.Count;
        }

        int ICustomScrollRectDataSource.GetItemType(int index)
        {
            IFIZZAction action = actions[index];
            // Stickers are split by side so a left cell is never reused for a right sticker; every
            // other action, messages or not, becomes a text row.
            if (action is IFIZZStickerAction)
            {
                return action.IsSelfAction ? ROW_RIGHT_STICKER : ROW_LEFT_STICKER;
            }
            return ROW_MESSAGE;
        }

        GameObject ICustomScrollRectDataSource.GetListItem(int index, int itemType, GameObject obj)
        {
            IFIZZAction action = actions[index];
            // The single auto-translation flag is passed as both translation arguments of the
            // cell.
            bool translation = FIZZSDKWrapper.IsAutoTranslationEnabled();
            if (itemType == ROW_MESSAGE)
            {
                // obj is the earlier row of the same type at this index. New rows are cloned from
                // the hidden template, and the scroll view sets them active.
                TextWithEmoji row = obj != null ? obj.GetComponent<TextWithEmoji>() : Instantiate(messageRowPrefab);
                IFIZZChatMessageAction message = action as IFIZZChatMessageAction;
                // A message shows as the nick, a colon and the active message text; other actions
                // use Utils.GetActionToString. Own actions are aligned right.
                row.text = message != null ? action.Nick + ": " + message.GetActiveMessage() : Utils.GetActionToString(action);
                row.alignment = action.IsSelfAction ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;
                return row.gameObject;
            }
            UIChatCellView cell = obj != null ? obj.GetComponent<UIChatCellView>()
                : (itemType == ROW_RIGHT_STICKER ? (UIChatCellView)Instantiate(rightStickerCell) : Instantiate(leftStickerCell));
            // Set on every call, because a reused cell may have shown another index before.
            cell.rowNumber = index;
            UILeftStickerCellView leftCell = cell as UILeftStickerCellView;
            if (leftCell != null)
            {
                // Only left sticker cells get the avatar handler; right sticker cells get none.
                leftCell.onCellAvatarClicked = OnCellAvatarClicked;
            }
            cell.SetData(action, translation, translation);
            return cell.gameObject;
        }

        #endregion
    }
}
