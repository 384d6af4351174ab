/*
 * Holds the shared set of static callback fields through which chat notifications are published:
 * connection, service status, rooms, broadcast actions, user profiles, search results and
 * relationships. Each field starts as an empty delegate, so raising it before anyone subscribes
 * does nothing instead of throwing a null reference. Listeners attach handlers with +=, and the
 * code that has a notification invokes the field directly. Because these are plain public fields
 * rather than events, any code can also replace or invoke them.
 */
using System;
using System.Collections.Generic;

using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Actions;

namespace ELVONO.Events
{
	/// <summary>
	/// Sealed and holding only static fields, so callers use the fields through the type name and
	/// an instance carries no state.
	/// </summary>
	public sealed class ELVONOEvents 
	{
		/// <summary>
		/// Fired when ELVONO connects to the service.
		/// </summary>
		public static Action OnElvonoConnected = delegate {  };

		/// <summary>
		/// Fired when ELVONO disconnects.
		/// </summary>
		public static Action OnElvonoDisconnected = delegate {  };

	    /// <summary>
	    /// The three service-status callbacks share the ELVONOStatus payload, so one handler method
	    /// can be attached to any of them.
	    /// </summary>
	    public static Action<ELVONOStatus> OnServiceActive = delegate { };

        public static Action<ELVONOStatus> OnServiceSuspensionImminent = delegate { };

        public static Action<ELVONOStatus> OnServiceSuspended = delegate { };

        /// <summary>
        /// Room notifications.
        /// </summary>
        public static Action<ELVONORoom> OnRoomJoined = delegate { };

		public static Action<ELVONORoom> OnRoomCreated = delegate { };

		public static Action<ELVONORoom> OnMemberListUpdated = delegate { };

        public static Action<ELVONORoom> OnUnreadStatusUpdated = delegate { };

        public static Action<ELVONORoom> OnRoomActive = delegate { };

        public static Action<ELVONORoom> OnRoomInviteReceived = delegate { };

        public static Action<ELVONORoom> OnRoomDeleted = delegate { };

        public static Action<ELVONORoom> OnRoomLeft = delegate { };

        /// <summary>
        /// Carries a list rather than a single room, so one call can hand a handler several
        /// ELVONOPendingJoinRoomRequestInfo entries at once.
        /// </summary>
        public static Action<List<ELVONOPendingJoinRoomRequestInfo>> OnPendingJoinRoomRequestsUpdated = delegate { };

        public static Action<ELVONORoom> OnJoinRequestUpdated = delegate { };

        /// <summary>
        /// Passes a string alongside the room, and the meaning of that string is set by whoever
        /// raises the callback.
        /// </summary>
        public static Action<string, ELVONORoom> OnRoomHistoryUpdate = delegate { };

        /// <summary>
        /// Broadcast notifications.
        /// </summary>
        public static Action<IFIZZCustomAction> OnCustomAction = delegate { };

		public static Action<IFIZZStickerAction> OnStickerAction = delegate { };

		public static Action<IFIZZChatMessageAction> OnChatMessageAction = delegate { };

		/// <summary>
		/// From here to the end of the broadcast group, most callbacks pair the action with an
		/// ELVONORoom, while the custom, sticker and chat-message callbacks above carry only the
		/// action.
		/// </summary>
		public static Action<IFIZZKickUserAction, ELVONORoom> OnKickUserAction = delegate { };

        public static Action<IFIZZAppKickedUserAction, ELVONORoom> OnAppKickedUserAction = delegate { };

        public static Action<IFIZZJoinRoomAction, ELVONORoom> OnJoinRoomAction = delegate { };

        public static Action<IFIZZJoinRequestAction, ELVONORoom> OnJoinRoomRequestAction = delegate { };

        public static Action<IFIZZLeaveRoomAction, ELVONORoom> OnLeaveRoomAction = delegate { };

		public static Action<IFIZZAppRemovedUserAction, ELVONORoom> OnAppRemovedUserAction = delegate { };

		/// <summary>
		/// The name, password, settings, limit and avatar callbacks all take
		/// IFIZZRoomSettingsAction, so a handler cannot tell them apart by argument type and should
		/// be attached to the field for the setting it needs.
		/// </summary>
		public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomNameAction = delegate { };

		public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomPasswordAction = delegate { };

		public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomSettingsAction = delegate { };

        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomLimitAction = delegate { };

        public static Action<IFIZZRoomSettingsAction, ELVONORoom> OnUpdateRoomAvatarAction = delegate { };
        
		public static Action<IFIZZRoomInviteAction, ELVONORoom> OnRoomInviteAction = delegate { };

		public static Action<IFIZZCancelRoomInviteAction, ELVONORoom> OnCancelRoomInviteAction = delegate { };

        /// <summary>
        /// Delivers a batch of chat-message actions in one call, rather than one action per call as
        /// OnChatMessageAction does.
        /// </summary>
        public static Action<List<IFIZZChatMessageAction>> OnTranslateChatMessageActions = delegate { };

        public static Action<IFIZZAdminRejectedRequestAction, ELVONORoom> OnAdminRejectedRequestAction = delegate { };

        public static Action<IFIZZUserCanceledRequestAction, ELVONORoom> OnUserCanceledRequestAction = delegate { };

        public static Action<IFIZZUserRejectedInviteAction, ELVONORoom> OnUserRejectedInviteAction = delegate { };


        /// <summary>
        /// User profile notifications.
        /// </summary>
        public static Action<ELVONOUserProfile> OnUpdateProfile = delegate { };

		/// <summary>
		/// Delivers a list of profiles per call, whereas OnUpdateProfile delivers one.
		/// </summary>
		public static Action<List<ELVONOUserProfile>> OnProfilesFetched = delegate { };

        /// <summary>
        /// Nick and mood updates carry only a string and avatar updates only an ELVONOAvatarInfo,
        /// not a full ELVONOUserProfile.
        /// </summary>
        public static Action<string> OnProfileNickUpdate = delegate { };

        public static Action<string> OnProfileMoodUpdate = delegate { };

        public static Action<ELVONOAvatarInfo> OnProfileAvatarUpdate = delegate { };

        /// <summary>
        /// Search notifications
        /// </summary>
        public static Action<ELVONOUserSearchResult, IFIZZSearchRequest> OnSearchUserResult = delegate { };

        /// <summary>
        /// Like the user search callback, hands back the IFIZZSearchRequest together with the
        /// result, so a handler can match each result to its request.
        /// </summary>
        public static Action<ELVONORoomSearchResult, IFIZZSearchRequest> OnSearchRoomResult = delegate { };

        /// <summary>
        /// Relationship notifications
        /// </summary>
        public static Action OnRelationshipsAvailable = delegate { };

        /// <summary>
        /// Unlike OnRelationshipsAvailable, which carries no data, this passes the list of
        /// ELVONORelationshipListChange entries.
        /// </summary>
        public static Action<List<ELVONORelationshipListChange>> OnRelationshipsChanged = delegate { };
    }
}
