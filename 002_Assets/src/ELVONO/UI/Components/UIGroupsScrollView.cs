/*
 * Keeps an ordered list of room ids for one room type and serves it to a CustomScrollRect as its
 * data source, with an optional join cell in the first row. SetData replaces the list, rebuilds
 * the id lookup, refreshes the scroll view one frame later and starts a repeating timer. While the
 * component is enabled, room events from ELVONOEvents go to CheckForChangeInRoom, which may move a
 * room to the top and marks the view dirty. The timer then refreshes the view at most once per
 * second. AddorRemoveGroup edits the list directly and refreshes at once. Disabling clears the
 * list and lookup, removes the handlers and stops the timer, so SetData must be called again after
 * re-enabling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ELVONO.ELVONOEnum;
using ELVONO.UI.Components.Extentions;
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
	public class UIGroupsScrollView : UIComponent, ICustomScrollRectDataSource
	{
		[Serializable]
		public class GroupSelectedEvent : UnityEngine.Events.UnityEvent<string>
		{
		}

		[SerializeField]
		private UnityEngine.UI.Image background;

		[SerializeField]
		private CustomScrollRect scrollRect;

		public GroupSelectedEvent onGroupSelected;

		public UnityEngine.Events.UnityEvent onGroupJoinSelected;

		private UIGroupCellView groupCellView;

		private UIGroupJoinCellView groupJoinCellView;

		/// <summary>
		/// Room ids in display order; index 0 is the top room row, below the join cell when that is
		/// shown.
		/// </summary>
		private List<string> _data;

		/// <summary>
		/// Ids present in _data, for constant-time membership checks; key and value are the same
		/// id, and every add or remove on _data must be mirrored here.
		/// </summary>
		private Dictionary<string, string> _dataLookUp;

		/// <summary>
		/// Latest action of the room that was first in the list when SetData last ran; incoming
		/// action timestamps are compared against it.
		/// </summary>
		private Actions.IFIZZAction _latestAction;

		private ELVONORoomType _roomType;

		private bool _enableJoinCell;

		/// <summary>
		/// Set by room events and cleared by RefreshScrollContent, so a burst of events costs a
		/// single refresh.
		/// </summary>
		private bool _isDirty;

		private const int CELL_HEIGHT = 120;

		public ELVONORoomType RoomType
		{
			get
			{
				return _roomType;
			}
			set
			{
				_roomType = value;
			}
		}

		public bool EnableJoinCell
		{
			get
			{
				return _enableJoinCell;
			}
			set
			{
				_enableJoinCell = value;
			}
		}

		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}

		private void OnEnable()
		{
			// Each subscription here has a matching removal in OnDisable; adding a handler to one
			// method without the other leaves it attached to the static events after the component
			// is disabled.
			Events.ELVONOEvents.OnCustomAction += OnCustomAction;
			Events.ELVONOEvents.OnStickerAction += OnStickerAction;
			Events.ELVONOEvents.OnChatMessageAction += OnChatMessageAction;
			Events.ELVONOEvents.OnKickUserAction += OnKickUserAction;
			Events.ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
			Events.ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
			Events.ELVONOEvents.OnJoinRoomRequestAction += OnJoinRoomRequestAction;
			Events.ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
			Events.ELVONOEvents.OnRoomDeleted += OnRoomDeleted;
			Events.ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
			Events.ELVONOEvents.OnUpdateRoomNameAction += OnUpdateRoomNameAction;
			Events.ELVONOEvents.OnUpdateRoomSettingsAction += OnUpdateRoomSettingsAction;
			Events.ELVONOEvents.OnUpdateRoomLimitAction += OnUpdateRoomLimitAction;
			Events.ELVONOEvents.OnUpdateRoomAvatarAction += OnUpdateRoomAvatarAction;
			Events.ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
			Events.ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
			Events.ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
			Events.ELVONOEvents.OnUserCanceledRequestAction += OnUserCanceledRequestAction;
			Events.ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
			Events.ELVONOEvents.OnRoomHistoryUpdate += OnRoomHistoryUpdate;
		}

		private void OnDisable()
		{
			// After re-enabling, the list stays empty until SetData runs again.
			_data.Clear();
			_dataLookUp.Clear();
			Events.ELVONOEvents.OnCustomAction -= OnCustomAction;
			Events.ELVONOEvents.OnStickerAction -= OnStickerAction;
			Events.ELVONOEvents.OnChatMessageAction -= OnChatMessageAction;
			Events.ELVONOEvents.OnKickUserAction -= OnKickUserAction;
			Events.ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
			Events.ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
			Events.ELVONOEvents.OnJoinRoomRequestAction -= OnJoinRoomRequestAction;
			Events.ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
			Events.ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;
			Events.ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
			Events.ELVONOEvents.OnUpdateRoomNameAction -= OnUpdateRoomNameAction;
			Events.ELVONOEvents.OnUpdateRoomSettingsAction -= OnUpdateRoomSettingsAction;
			Events.ELVONOEvents.OnUpdateRoomLimitAction -= OnUpdateRoomLimitAction;
			Events.ELVONOEvents.OnUpdateRoomAvatarAction -= OnUpdateRoomAvatarAction;
			Events.ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
			Events.ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
			Events.ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
			Events.ELVONOEvents.OnUserCanceledRequestAction -= OnUserCanceledRequestAction;
			Events.ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
			Events.ELVONOEvents.OnRoomHistoryUpdate -= OnRoomHistoryUpdate;
			// Stops the repeating RefreshScrollContent call started by SetData.
			CancelInvoke();
		}

		public void SetData(List<string> rooms, bool resetScroll = true)
		{
			// The caller's list is stored by reference, not copied, so the inserts and removes
			// below also change the caller's list.
			_data = rooms;
			GenerateLookUps();
			StartCoroutine(LoadRooms(resetScroll));
			CancelInvoke("RefreshScrollContent");
			// The method is named by string, so renaming RefreshScrollContent silently stops the
			// timer. The first run comes after 5 seconds, then one run per second, and the cancel
			// above keeps repeated SetData calls from stacking timers.
			InvokeRepeating("RefreshScrollContent", 5f, 1f);
		}

		public void UpdateConfiguration(UIGroupsScrollViewConfig config)
		{
			background.UpdateConfiguration(config.background);
		}

		private void Initialize()
		{
			_data = new List<string>();
			_dataLookUp = new Dictionary<string, string>();
			// Registers this object as the source the scroll rect reads items from, through
			// GetItemCount, GetItemType and GetListItem below.
			scrollRect.Initialize(this);
			scrollRect.RebuildContent();
			LoadCellPrefab();
		}

		private IEnumerator LoadRooms(bool resetScroll)
		{
			// Waits one frame, so the refresh runs after the frame in which SetData was called.
			yield return null;
			scrollRect.RefreshContent();
			// Jumps to the first item only when the caller asked for it and the list has an item
			// to jump to.
			if (resetScroll && _data.Count > 0)
			{
				scrollRect.StopMovement();
				scrollRect.GoToScrollItem(0);
			}
		}

		private void GenerateLookUps()
		{
			_dataLookUp.Clear();
			for (int i = 0; i < _data.Count; i++)
			{
				// Dictionary.Add throws if the same id appears twice in the list.
				_dataLookUp.Add(_data[i], _data[i]);
				if (i == 0)
				{
					// Only the first room's latest action is kept as the reference timestamp.
					_latestAction = FIZZSDKWrapper.GetRoom(_data[i]).LatestAction;
				}
			}
		}

		private void CheckForChangeInRoom(string roomId, Actions.IFIZZAction action, ELVONO.Models.ELVONORoom updatedRoom)
		{
			// Guards against events that arrive before the list exists.
			if (_data == null)
			{
				return;
			}
			if (_dataLookUp.ContainsKey(roomId))
			{
				// A room moves to the top when there is no reference action, or when the incoming
				// timestamp sorts after the reference, e.g. "150" against "149". A null action
				// never moves it. Either way, the view is marked dirty for the next timed refresh.
				if (_latestAction == null || (action != null && string.Compare(action.UnixTimeStamp, _latestAction.UnixTimeStamp) > 0))
				{
					_data.Remove(roomId);
					_data.Insert(0, roomId);
				}
				_isDirty = true;
			}
		}

		private void LoadCellPrefab()
		{
			groupCellView = Utils.LoadPrefabs<UIGroupCellView>("Widgets/Groups/GroupCellView");
			groupJoinCellView = Utils.LoadPrefabs<UIGroupJoinCellView>("Widgets/Groups/JoinGroupCellView");
		}

		public void AddorRemoveGroup(ELVONO.Models.ELVONORoom room)
		{
			if (!(room == null))
			{
				// Joined, kicked and left rooms of this view's type go to the top. A new id is
				// added to both the lookup and the list, and a known id is moved from its current
				// position to index 0.
				if (room.Type == _roomType && (room.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined || room.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked || room.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft))
				{
					if (!_dataLookUp.ContainsKey(room.RoomId))
					{
						_dataLookUp.Add(room.RoomId, room.RoomId);
						_data.Insert(0, room.RoomId);
						scrollRect.RefreshContent();
					}
					else
					{
						_data.Remove(room.RoomId);
						_data.Insert(0, room.RoomId);
						scrollRect.RefreshContent();
					}
				}
				else if (room.Type == _roomType && room.UserStatus == ELVONORoomUserStatus.RoomUserStatusInvited && _dataLookUp.ContainsKey(room.RoomId))
				{
					// A listed room of this type whose status is now invited is removed from both
					// collections.
					_dataLookUp.Remove(room.RoomId);
					_data.Remove(room.RoomId);
					scrollRect.RefreshContent();
				}
			}
		}

		private void OnGroupCellPressed(int index)
		{
			if (onGroupSelected != null)
			{
				// The index is a position in _data, already shifted past the join cell by
				// GetListItem.
				onGroupSelected.Invoke(_data[index]);
			}
		}

		private void OnJoinCellPressed()
		{
			if (onGroupJoinSelected != null)
			{
				onGroupJoinSelected.Invoke();
			}
		}

		private void RefreshScrollContent()
		{
			if (_isDirty)
			{
				scrollRect.RefreshContent();
			}
			_isDirty = false;
		}

		public GameObject GetListItem(int index, int itemType, GameObject obj)
		{
			// A null obj means there is no cell to reuse, so a new one is made from the prefab for
			// the item type; otherwise the given cell is rebound.
			if (obj == null)
			{
				if (itemType == 0)
				{
					obj = UnityEngine.Object.Instantiate(groupJoinCellView.gameObject);
				}
				else
				{
					obj = UnityEngine.Object.Instantiate(groupCellView.gameObject);
				}
			}
			if (itemType == 0)
			{
				UIGroupJoinCellView component = obj.GetComponent<UIGroupJoinCellView>();
				// The handler is assigned, not added, so a reused cell keeps exactly one press
				// handler.
				component.onCellPressed = OnJoinCellPressed;
				if (_roomType == ELVONORoomType.RoomTypeTransientRoom)
				{
					component.SetText(Registry.localization.GetText("Group_TitleJoinTransientGroup"), Registry.localization.GetText("Group_DescJoinTransientGroup"));
				}
				else
				{
					component.SetText(Registry.localization.GetText("Group_TitleJoinGroup"), Registry.localization.GetText("Group_DescJoinGroup"));
				}
			}
			else if (itemType == 1)
			{
				UIGroupCellView component2 = obj.GetComponent<UIGroupCellView>();
				component2.onCellPressed = OnGroupCellPressed;
				// With the join cell on, row 0 is the join cell and row i shows _data[i - 1]. For
				// example, with three rooms GetItemCount returns 4 and index 2 shows _data[1].
				component2.rowNumber = (_enableJoinCell ? (index - 1) : index);
				component2.SetData(_data[(_enableJoinCell ? (index - 1) : index)]);
			}
			return obj;
		}

		public int GetItemCount()
		{
			int count = _data.Count;
			if (_enableJoinCell)
			{
				count++;
			}
			return count;
		}

		/// <summary>
		/// Type 0 is the join cell and occupies index 0 only when it is enabled; every other row is
		/// type 1, a room cell.
		/// </summary>
		public int GetItemType(int index)
		{
			if (_enableJoinCell)
			{
				if (index == 0)
				{
					return 0;
				}
				return 1;
			}
			return 1;
		}

		private void OnChatMessageAction(Actions.IFIZZChatMessageAction action)
		{
			CheckForChangeInRoom(action.RoomId, action, null);
		}

		private void OnStickerAction(Actions.IFIZZStickerAction action)
		{
			CheckForChangeInRoom(action.RoomId, action, null);
		}

		private void OnCustomAction(Actions.IFIZZCustomAction action)
		{
			CheckForChangeInRoom(action.RoomId, action, null);
		}

		private void OnKickUserAction(Actions.IFIZZKickUserAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnAppKickedUserAction(Actions.IFIZZAppKickedUserAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnJoinRoomAction(Actions.IFIZZJoinRoomAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnJoinRoomRequestAction(Actions.IFIZZJoinRequestAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnLeaveRoomAction(Actions.IFIZZLeaveRoomAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnRoomDeleted(ELVONO.Models.ELVONORoom room)
		{
			// A room event carries no action of its own, so the room's latest action supplies the
			// timestamp.
			CheckForChangeInRoom(room.RoomId, room.LatestAction, room);
		}

		private void OnAppRemovedUserAction(Actions.IFIZZAppRemovedUserAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUpdateRoomNameAction(Actions.IFIZZRoomSettingsAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUpdateRoomSettingsAction(Actions.IFIZZRoomSettingsAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUpdateRoomLimitAction(Actions.IFIZZRoomSettingsAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUpdateRoomAvatarAction(Actions.IFIZZRoomSettingsAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnRoomInviteAction(Actions.IFIZZRoomInviteAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnCancelRoomInviteAction(Actions.IFIZZCancelRoomInviteAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnAdminRejectedRequestAction(Actions.IFIZZAdminRejectedRequestAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUserCanceledRequestAction(Actions.IFIZZUserCanceledRequestAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUserRejectedInviteAction(Actions.IFIZZUserRejectedInviteAction action, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(action.RoomId, action, room);
		}

		private void OnUpdateProfileAction(Actions.IFIZZUpdateProfileAction action)
		{
			CheckForChangeInRoom(action.RoomId, action, null);
		}

		private void OnRoomHistoryUpdate(string roomId, ELVONO.Models.ELVONORoom room)
		{
			CheckForChangeInRoom(roomId, room.LatestAction, room);
		}
	}
}
