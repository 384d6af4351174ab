/*
 * Shows one chat room as a list row: a title and avatar chosen by room type, the latest activity
 * text and time, and an unread badge. SetData looks the room up by id and LoadUI fills the row.
 * While the cell is enabled, SDK events keep it current: profile events fill the title of a
 * private room, and history, unread and translation events refresh the activity text. A tap
 * reports rowNumber through onCellPressed. The room-matching handlers read the room's id, so
 * SetData must run before those events arrive.
 */
using System;
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
  /// <summary>
  /// Represents the UI for the UIGroupCell
  /// </summary>
  internal class UIGroupCellView : UIComponent
  {
    /// <summary>
    /// Row index of this cell in its list, passed back unchanged through onCellPressed.
    /// </summary>
    public int rowNumber { get; set; }
       
    [SerializeField] private Image background;

    [SerializeField] private UIAvatar avatar;

    [SerializeField] private TextWithEmoji titleLabel;

    [SerializeField] private Text lastActivityLabel;

    [SerializeField] private Text lastActivityTimeLabel;

    [SerializeField] private RectTransform unreadCountNode;

    /// <summary>
    /// Only set for private rooms, to the other participant's id; profile events are matched
    /// against it.
    /// </summary>
    private string _otherUserId;

    private Button _button;

    /// <summary>
    /// Room shown by the cell, null until SetData. OnTranslateChatMessageActions is the only
    /// handler that checks it for null.
    /// </summary>
    private ELVONORoom _data;

    public System.Action<int> onCellPressed;

    protected override void Awake()
    {
      base.Awake();
      // The Button must sit on the same GameObject, because OnEnable and OnDisable use it to
      // attach the tap listener.
      this._button = this.gameObject.GetComponent<Button>();
    }

    private void OnEnable()
    {
      // Each subscription is removed again in OnDisable, so disabled or pooled cells stop reacting
      // to SDK events.
      ELVONOEvents.OnProfilesFetched += OnProfilesFetched;
      ELVONOEvents.OnUpdateProfile += OnUpdateProfile;
      ELVONOEvents.OnRoomHistoryUpdate += OnRoomHistoryUpdate;
      ELVONOEvents.OnUnreadStatusUpdated += OnUnreadStatusUpdated;
      ELVONOEvents.OnTranslateChatMessageActions += OnTranslateChatMessageActions;
      
      this._button.onClick.AddListener(OnCellPressed);
    }

    private void OnDisable()
    {
      ELVONOEvents.OnProfilesFetched -= OnProfilesFetched;
      ELVONOEvents.OnUpdateProfile -= OnUpdateProfile;
      ELVONOEvents.OnRoomHistoryUpdate -= OnRoomHistoryUpdate;
      ELVONOEvents.OnUnreadStatusUpdated -= OnUnreadStatusUpdated;
      ELVONOEvents.OnTranslateChatMessageActions -= OnTranslateChatMessageActions;

      this._button.onClick.RemoveListener(OnCellPressed);
    }

    public void SetData(string roomId)
    {
      // If the lookup returns null, LoadUI leaves the row unchanged.
      this._data = FIZZSDK.GetRoom(roomId);
      LoadUI();
    }

    /// <summary>
    /// Styles each child element from the config; the unread badge is left as it is.
    /// </summary>
    public void UpdateConfiguration(UIGroupCellViewConfig config)
    {
      this.background.UpdateConfiguration(config.background);
      this.avatar.UpdateConfiguration(config.avatar);
      this.titleLabel.UpdateConfiguration(config.titleLabel);
      this.lastActivityLabel.UpdateConfiguration(config.lastActivityLabel);
      this.lastActivityTimeLabel.UpdateConfiguration(config.lastActivityTimeLabel);
    }

    private void LoadUI()
    {
      if (this._data != null)
      {
        if (this._data.Type == ELVONORoomType.RoomTypePrivateRoom)
        {
          // The title shows loading text until the profile is known. A cached profile fills it at
          // once; otherwise a fetch request goes out and OnProfilesFetched fills the title and
          // avatar later.
          titleLabel.text = Registry.localization.GetText("General_Loading");
          _otherUserId = Utils.GetOneToOneRoomOtherUserId(this._data);
          ELVONOUserProfile profile = FIZZSDKWrapper.GetProfile(_otherUserId);
          if (profile != null)
          {
            this.titleLabel.text = profile.Nick;
            this.avatar.LoadAvatar(profile.Avatar);
          }
          else
          {
            FIZZSDKWrapper.FetchUserProfilesRequest(new List<string>() {_otherUserId});
          }
        }
        else if (this._data.Type == ELVONORoomType.RoomTypeTransientRoom)
        {
          // Transient rooms show their room id as the title.
          this.avatar.LoadAvatar(this._data.Avatar);
          this.titleLabel.text = this._data.RoomId;
        }
        else
        {
          this.titleLabel.text = this._data.Name;
          this.avatar.LoadAvatar(this._data.Avatar);
        }

        // The activity labels are filled before the badge, using the same status checks.
        updateRoomDetails();
        // The badge is hidden for deleted, kicked or left rooms even when unread actions exist;
        // otherwise it is shown only when unread actions exist.
        if ((this._data.IsDeleted == true) ||
            (this._data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked) ||
            (this._data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft))
        {
          unreadCountNode.gameObject.SetActive(false);
        }
        else
        {
          unreadCountNode.gameObject.SetActive(this._data.IsUnreadActionsExist);
        }
      }
    }

    /// <summary>
    /// Fills only the activity text and time and never touches the badge, so event refreshes leave
    /// its visibility as LoadUI set it.
    /// </summary>
    private void updateRoomDetails()
    {
      if ((this._data.IsDeleted == true) ||
          (this._data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked) ||
          (this._data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft))
      {
        // Kicked takes precedence over deleted, and deleted over left. For example, a room that is
        // both deleted and kicked shows "You Got Kicked"; a left room that was not deleted shows
        // "You Left".
        string statusText = this._data.IsDeleted ? Registry.localization.GetText("Group Deleted") : Registry.localization.GetText("You Left");
        statusText = this._data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked ? Registry.localization.GetText("You Got Kicked") : statusText;

        this.lastActivityLabel.text = statusText;
        this.lastActivityTimeLabel.text = string.Empty;
      }
      else if (this._data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined)
      {
        // For a joined user the latest action gives the preview text and a formatted timestamp; a
        // room with no action shows "..." and no time.
        IFIZZAction action = this._data.LatestAction;
        if (action != null)
        {
          string str = Utils.GetActionToString(action);

          this.lastActivityLabel.text = str;
          this.lastActivityTimeLabel.text = Utils.GetFormattedTimeForUnixTimeStamp(action.UnixTimeStamp, true, true);
        }
        else
        {
          this.lastActivityLabel.text = "...";
          this.lastActivityTimeLabel.text = string.Empty;
        }
      }
      else
      {
        // Any other membership status shows the placeholder with no time.
        this.lastActivityLabel.text =  "...";
        this.lastActivityTimeLabel.text = string.Empty;
      }
    }

    private void OnCellPressed()
    {
      // With no listener assigned, taps are ignored.
      if (this.onCellPressed != null)
      {
        this.onCellPressed(this.rowNumber);
      }
    }

    private void OnUpdateRoomNameAction(IFIZZRoomSettingsAction action, ELVONORoom updatedELVONORoom)
    {
      if (action.RoomId.Equals(this._data.RoomId))
      {
        if (action.DidUpdateName())
        {
          this.titleLabel.text = action.Name;
          this._data = updatedELVONORoom;
        }
      }
    }

    private void OnUpdateRoomAvatarAction(IFIZZRoomSettingsAction action, ELVONORoom updatedELVONORoom)
    {
      if (action.RoomId.Equals(this._data.RoomId))
      {
        if (action.DidUpdateAvatar())
        {
          this.avatar.LoadAvatar(action.Avatar);
          this._data = updatedELVONORoom;
        }
      }
    }

    private void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
    {
      if (action.RoomId.Equals(this._data.RoomId))
      {
        this._data = room;
        updateRoomDetails();
      }
    }

    private void OnRoomDeleted(ELVONORoom room)
    {
      if (room.RoomId.Equals(this._data.RoomId))
      {
        this._data = room;
        updateRoomDetails();
      }
    }

    private void OnProfilesFetched(List<ELVONOUserProfile> profiles)
    {
      foreach (ELVONOUserProfile profile in profiles)
      {
        // Only the profile of the other private-room participant applies; the loop stops at the
        // first match.
        if (profile.UserId.Equals(_otherUserId))
        {
          this.titleLabel.text = profile.Nick;
          this.avatar.LoadAvatar(profile.Avatar);
          break;
        }
      }
    }

    private void OnUpdateProfile(ELVONOUserProfile userProfile)
    {
      // Profile updates are applied only to private rooms, where the title comes from the other
      // user.
      if (this._data.Type == ELVONORoomType.RoomTypePrivateRoom && 
          userProfile.UserId.Equals(this._otherUserId))
      {
        this.titleLabel.text = userProfile.Nick;
        this.avatar.LoadAvatar(userProfile.Avatar);
      }
    }
    
    private void OnRoomHistoryUpdate(string roomId, ELVONORoom room)
    {
      // Refreshes the activity labels only; the title and badge stay as they are.
      if (this._data.RoomId.Equals(roomId))
      {
        updateRoomDetails();
      }
    }

    private void OnUnreadStatusUpdated(ELVONORoom room)
    {
      if (this._data.RoomId.Equals(room.RoomId))
      {
        updateRoomDetails();
      }
    }
    
    private void OnTranslateChatMessageActions(List<IFIZZChatMessageAction> translatedActions)
    {
      // Only a latest action that is a chat message can have a translated preview.
      if (_data == null ||
          _data.LatestAction == null ||
          _data.LatestAction.ActionType != ELVONOActionType.ActionChatMessage)
      {
        return;
      }

      foreach (var action in translatedActions)
      {
        // A match calls SetData, which reloads the room from the SDK and rebuilds the whole row,
        // including the translated preview.
        if (action.ActionId == _data.LatestAction.ActionId)
        {
          SetData(_data.RoomId);
        }
      }
    }
  }
}
