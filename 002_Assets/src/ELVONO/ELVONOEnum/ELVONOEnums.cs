/*
 * Numeric codes shared by the chat client: account, action, initialization and translation states,
 * action kinds, relationship commands and lists, room settings, filters, roles and statuses, error
 * and warning codes, languages and socket event kinds. Most members carry explicit numbers, often
 * with gaps, so each name's number is fixed by its own line and not by its position. Two enums
 * have no explicit values, chat languages and socket response types. They number their members
 * from zero in declaration order, so inserting or reordering a member renumbers every later one.
 * Internal enums are visible only inside their assembly.
 */
namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Account progress codes 0 to 3; an unassigned field of this type holds StatusLoading.
    /// </summary>
    internal enum ELVONOAccountStatus
    {
        StatusLoading = 0,
        StatusLogin = 1,
        StatusRegister = 2,
        StatusLoaded = 3
    }

    /// <summary>
    /// Two history request kinds; 0 is SyncRequest, so an unassigned value reads as a sync request.
    /// </summary>
    internal enum ELVONOActionHistoryRequestType
    {
        SyncRequest = 0,
        PageRequest = 1
    }

    /// <summary>
    /// Numbering starts at 1, so an unassigned field of this type holds 0, which matches no member
    /// and fails Enum.IsDefined; the same holds for every enum here whose lowest member is above
    /// zero.
    /// </summary>
    public enum ELVONOActionState
    {
        ActionStatePending = 1,
        ActionStateSent = 2,
        ActionStatePublished = 3,
        ActionStateFailed = 4,
        ActionStateRejected = 5
    }

    /// <summary>
    /// Client action kinds use 1 to 12 with gaps, since 2, 3, 8 and 9 have no member; every member
    /// at 100 or above is named ServerGenerated, and 103 and 104 are unused.
    /// </summary>
    public enum ELVONOActionType
    {
        ActionChatMessage = 1,
        ActionKickUser = 4,
        ActionLeaveRoom = 5,
        ActionRoomInvite = 6,
        ActionRoomSettings = 7,
        ActionCancelRoomInvite = 10,
        ActionCustom = 11,
        ActionSticker = 12,
        ActionJoinRoomServerGenerated = 100,
        ActionAppRemovedUserServerGenerated = 101,
        ActionUpdateProfileServerGenerated = 102,
        ActionAppKickedUserServerGenerated = 105,
        ActionUserCanceledRequestServerGenerated = 106,
        ActionUserRejectedInviteServerGenerated = 107,
        ActionAdminRejectedRequestServerGenerated = 108,
        ActionJoinRequestServerGenerated = 109
    }

    /// <summary>
    /// Members take consecutive values from 0 in declaration order, so ChatLanguageEnglish is 10
    /// and ChatLanguageUnknown, the last, is 52; adding a language anywhere before Unknown shifts
    /// every later number, Unknown included.
    /// </summary>
    public enum ELVONOChatLanguage
    {
        ChatLanguageArabic = 0,
        ChatLanguageBosnianLatin,
        ChatLanguageBulgarian,
        ChatLanguageCatalan,
        ChatLanguageChineseSimplified,
        ChatLanguageChineseTraditional,
        ChatLanguageCroatian,
        ChatLanguageCzech,
        ChatLanguageDanish,
        ChatLanguageDutch,
        ChatLanguageEnglish,
        ChatLanguageEstonian,
        ChatLanguageFinnish,
        ChatLanguageFrench,
        ChatLanguageGerman,
        ChatLanguageGreek,
        ChatLanguageHaitianCreole,
        ChatLanguageHebrew,
        ChatLanguageHindi,
        ChatLanguageHmongDaw,
        ChatLanguageHungarian,
        ChatLanguageIndonesian,
        ChatLanguageItalian,
        ChatLanguageJapanese,
        ChatLanguageKiswahili,
        ChatLanguageKlingon,
        ChatLanguageKlingon_pIqaD,
        ChatLanguageKorean,
        ChatLanguageLatvian,
        ChatLanguageLithuanian,
        ChatLanguageMalay,
        ChatLanguageMaltese,
        ChatLanguageNorwegian,
        ChatLanguagePersian,
        ChatLanguagePolish,
        ChatLanguagePortuguese,
        /// <summary>
        /// The accented letter is a legal identifier character in C#, so the file must keep an
        /// encoding that preserves it.
        /// </summary>
        ChatLanguageQuerétaro_Otomi,
        ChatLanguageRomanian,
        ChatLanguageRussian,
        ChatLanguageSerbian_Cyrillic,
        ChatLanguageSerbian_Latin,
        ChatLanguageSlovak,
        ChatLanguageSlovenian,
        ChatLanguageSpanish,
        ChatLanguageSwedish,
        ChatLanguageThai,
        ChatLanguageTurkish,
        ChatLanguageUkrainian,
        ChatLanguageUrdu,
        ChatLanguageVietnamese,
        ChatLanguageWelsh,
        ChatLanguageYucatecMaya,
        ChatLanguageUnknown
    }

    /// <summary>
    /// Translation progress codes 0 to 3; not translated is 0 and is what an unassigned field
    /// holds.
    /// </summary>
    public enum ELVONOChatMessageTranslationState
    {
        ChatMessageTranslationStateNotTranslated = 0,
        ChatMessageTranslationStateTranslating = 1,
        ChatMessageTranslationStateTranslated = 2,
        ChatMessageTranslationStateTranslationError = 3
    }

    /// <summary>
    /// Values for IFIZZChatMessageAction.TranslationTextState, which tell which of the two texts it
    /// reports; 0 is the original.
    /// </summary>
    public enum ELVONOChatMessageTranslationTextState
    {
        ChatMessageTranslationTextStateOriginal = 0,
        ChatMessageTranslationTextStateTranslated = 1
    }

    /// <summary>
    /// Codes are grouped by hundreds: 100s for the app, 200s for users and relationships, 300s for
    /// tokens, 700s for room settings, 800s for joining rooms and mostly parameters in the 900s.
    /// ErrorCodeNone is 0, so an unassigned value reads as no error.
    /// </summary>
    public enum ELVONOErrorCode
    {
        ErrorCodeNone = 0,
        ErrorCodeInvalidAppid = 100,
        ErrorCodeAppNotFound = 101,
        ErrorCodeInvalidAppCredentials = 102,
        ErrorCodeAppDisabled = 103,
        ErrorCodeTranslationDisabled = 104,
        ErrorCodeInternalIdNotProvided = 200,
        ErrorCodeGameUserNotFound = 201,
        ErrorCodeElvonoUserNotFound = 202,
        ErrorCodeElvonoIdDuplicates = 203,
        ErrorCodeGameUserIdDuplicates = 204,
        ErrorCodeRelationshipNotFound = 205,
        ErrorCodeNotABlocker = 206,
        ErrorCodeRelationshipAlreadyExists = 207,
        ErrorCodeRelationshipAlreadyRejected = 208,
        ErrorCodeAlreadyFriends = 209,
        ErrorCodeAlreadyBlocked = 210,
        ErrorCodeMaxRelationshipLimitReached = 211,
        ErrorCodeRoomOwnerCantBeModified = 212,
        ErrorCodeNextOwnerMustBeAMemeber = 213,
        ErrorCodeOwnerCanNotPerformThisOperration = 214,
        ErrorCodeConflictingUserRoles = 215,
        ErrorCodeAlreadyFollowing = 216,
        ErrorCodeAlreadyFavourite = 217,
        ErrorCodeAnonymousUserNotPermitted = 218,
        ErrorCodeBlockedUserLimitExceeded = 219,
        ErrorCodeCanNotAddAnonymousUser = 220,
        ErrorCodeAlreadyRegistered = 221,
        ErrorCodeEmailAlreadyInUse = 222,
        ErrorCodeEmailNotInUse = 223,
        ErrorCodeUserIsBanned = 224,
        ErrorCodeUserIsBlocked = 225,
        ErrorCodeUserIsBlocker = 226,
        ErrorCodeDecodingToken = 300,
        ErrorCodeInvalidToken = 301,
        ErrorCodeTokenExpired = 302,
        ErrorCodeTokenMissing = 303,
        ErrorCodeUnauthorizedAccessToken = 304,
        ErrorCodeDbError = 400,
        ErrorCodeSocketNoUserBound = 500,
        ErrorCodePermissionDenied = 600,
        ErrorCodeRoomSettingsNotAllowed = 700,
        ErrorCodeRoomNotFound = 701,
        ErrorCodeRoomInvalidPassword = 702,
        ErrorCodeCreateGroupRoomLimitExceeded = 703,
        ErrorCodeRoomAvatarInvalid = 704,
        ErrorCodeRoomTypeDisabled = 705,
        ErrorCodeRoomJoinInvalidPassword = 800,
        ErrorCodeRoomJoinInviteRequired = 801,
        ErrorCodeRoomJoinNotAllowed = 802,
        ErrorCodeRoomJoinNotAllowedOneXOneRoom = 803,
        ErrorCodeRoomMaxUserLimit = 804,
        ErrorCodeRoomUserAlreadyAdded = 805,
        ErrorCodeRoomUserDoesNotExist = 806,
        ErrorCodeUserHasRequestedToJoinRoom = 807,
        ErrorCodeUserRejectedInvitationBefore = 808,
        /// <summary>
        /// Members from here to 819 use the shorter Error prefix, as do a few later ones, but they
        /// belong to the same code set; 818 has no member.
        /// </summary>
        ErrorOnlyOwnerCanTransferOwnership = 809,
        ErrorAnonymousUserCannotBeMadeOwner = 810,
        ErrorCannotLeaveOrKickFromGlobalRoom = 811,
        ErrorCannotLeaveOrKickFromOneXOneRoom = 812,
        ErrorOnlySuperModeCanPerformThisAction = 813,
        ErrorJoinRoomStatusAlreadyChanged = 814,
        ErrorInvalidUpdateType = 815,
        ErrorKickedFromRoom = 816,
        ErrorRoomJoinRequestDeclined = 817,
        ErrorTransientRoomJoinLimitReached = 819,
        ErrorCodeMissingParameter = 900,
        ErrorCodeInvalidParameterFormat = 901,
        ErrorCodeInvalidResponse = 902,
        ErrorRoomAlreadyJoined = 903,
        ErrorCodeDiscontinuedApiVersion = 1000,
        ErrorCodeServerMaintenance = 1001,
        ErrorCodeSelfChatNotAllowed = 2000,
        ErrorCodeNoAck = 2400,
        ErrorCodeUnKnown = 2501,
        ErrorCodeConnectionTimeout = 2502,
        ErrorCodeChatMessageMaxTextLimitExceed = 2503,
        ErrorCodeCustomMessageMaxTextLimitExceed = 2504,
        ErrorCodeTokenGenerationFailed = 2505,
        ErrorResponseParsing = 2506,
        ErrorConnectionFailure = 2507
    }

    /// <summary>
    /// Starts at 1, so the 0 in an unassigned field is not NotInitialized but a value with no
    /// member.
    /// </summary>
    public enum ELVONOInitializationState
    {
        NotInitialized = 1,
        Initializing = 2,
        Initialized = 3,
        InitializationFailed = 4
    }

    /// <summary>
    /// Values rise from Debug to Assert, so a test such as level &gt;= LogLevelWarning selects
    /// Warning, Error and Assert and drops Debug.
    /// </summary>
    public enum ELVONOLogLevel
    {
        LogLevelDebug = 0,
        LogLevelWarning = 1,
        LogLevelError = 2,
        LogLevelAssert = 3
    }

    /// <summary>
    /// Presence codes 0 to 3; offline is 0 and so is the value of an unassigned field.
    /// </summary>
    internal enum ELVONOPresence
    {
        PresenceOffline = 0,
        PresenceOnline = 1,
        PresenceAway = 2,
        PresenceBusy = 3
    }

    /// <summary>
    /// Value 0 is RelationBlock, so an unassigned command field reads as a block request; 2 and 5
    /// have no member.
    /// </summary>
    public enum ELVONORelationshipCommand
    {
        RelationBlock = 0,
        RelationSendFriendRequest = 1,
        RelationAcceptFriendRequest = 3,
        RelationRejectFriendRequest = 4,
        RelationUnBlock = 6,
        RelationCancelFriendRequest = 7,
        RelationUnFriend = 8,
        RelationFollow = 9,
        RelationUnFollow = 10,
        RelationFavouriteFriend = 11,
        RelationRemoveFavouriteFriend = 12
    }

    /// <summary>
    /// Starts at 1 and skips 6, 7 and 9.
    /// </summary>
    public enum ELVONORelationshipListType
    {
        RelationshipListTypeFriends = 1,
        RelationshipListTypeBlocked = 2,
        RelationshipListTypeFollowers = 3,
        RelationshipListTypeFavFriends = 4,
        RelationshipListTypeReceivedFriendRequests = 5,
        RelationshipListTypeSentFriendRequests = 8,
        RelationshipListTypeFollowing = 10,
        RelationshipListTypeRejectedByOthers = 11
    }

    /// <summary>
    /// Request method kinds; 0 is neither Get nor Post.
    /// </summary>
    internal enum ELVONORequestType
    {
        TypeGet = 1,
        TypePost = 2
    }

    /// <summary>
    /// Names follow ELVONORoomUserStatus, but the numbers differ below 6. A numeric cast maps filter
    /// 3, Kicked, to status 3, which has no member, and filter 4, Left, to status 4, Kicked. From 6
    /// to 10 the numbers match.
    /// </summary>
    public enum ELVONORoomFilter
    {
        RoomFilterNone = 0,
        RoomFilterInvited = 1,
        RoomFilterJoined = 2,
        RoomFilterKicked = 3,
        RoomFilterLeft = 4,
        RoomFilterDeleted = 5,
        RoomFilterJoinRequestSent = 6,
        RoomFilterJoinRequestRejected = 7,
        RoomFilterCanceledJoinRequest = 8,
        RoomFilterRejectedJoinInvitation = 9,
        RoomFilterAdminCanceledJoinRequest = 10,
        RoomFilterOwned = 11,
        RoomFilterNotOwned = 12,
        RoomFilterPrivateRoomWithFriends = 13,
        RoomFilterPrivateRoomWithNonFriends = 14
    }

    /// <summary>
    /// Join method codes 0 to 5; 0, accepted invite, is the value of an unassigned field.
    /// </summary>
    public enum ELVONORoomJoinMethod
    {
        RoomJoinMethodAcceptedInvite = 0,
        RoomJoinMethodJoinedDirectly = 1,
        RoomJoinMethodAdminAcceptedInvite = 2,
        RoomJoinMethodAdminAddedDirectly = 3,
        RoomJoinMethodAdminJoinAfterRoomCreate = 4,
        RoomJoinMethodAddedByServer = 5
    }

    /// <summary>
    /// Explicit codes 1, 2, 3, 5 and 7; 0, 4 and 6 have no member.
    /// </summary>
    public enum ELVONORoomPrivacySetting
    {
        RoomPrivacySettingPublic = 1,
        RoomPrivacySettingPrivateClosed = 2,
        RoomPrivacySettingPrivateInviteOnly = 3,
        RoomPrivacySettingPrivateInviteOnlyPassword = 5,
        RoomPrivacySettingSecret = 7
    }

    /// <summary>
    /// 0 is NotFound, which is also what an unassigned status reads as.
    /// </summary>
    public enum ELVONORoomRequestStatus
    {
        RoomRequestStatusNotFound = 0,
        RoomRequestStatusAccepted = 1,
        RoomRequestStatusRejected = 2,
        RoomRequestStatusPending = 3,
        RoomRequestStatusCancelled = 4
    }

    /// <summary>
    /// Codes 10, 11, 100, 101 and 110; 0 has no member.
    /// </summary>
    public enum ELVONORoomType
    {
        RoomTypeDefault = 10,
        RoomTypeGameRoom = 11,
        RoomTypeUserRoom = 100,
        RoomTypePrivateRoom = 101,
        RoomTypeTransientRoom = 110
    }

    /// <summary>
    /// Member is -1 and SuperModerator is 0, so an unassigned role field reads as super moderator,
    /// not as a plain member.
    /// </summary>
    public enum ELVONORoomUserRole
    {
        RoleRoomMember = -1,
        RoleRoomSuperModerator = 0,
        RoleRoomModerator = 1,
        RoleRoomListener = 2
    }

    /// <summary>
    /// Value 3 has no member, so Kicked is 4 and Left is 5.
    /// </summary>
    public enum ELVONORoomUserStatus
    {
        RoomUserStatusNotFound = 0,
        RoomUserStatusInvited = 1,
        RoomUserStatusJoined = 2,
        RoomUserStatusKicked = 4,
        RoomUserStatusLeft = 5,
        RoomUserStatusJoinRequestSent = 6,
        RoomUserStatusJoinRequestRejected = 7,
        RoomUserStatusCanceledJoinRequest = 8,
        RoomUserStatusRejectedJoinInvitation = 9,
        RoomUserStatusAdminCanceledJoinRequest = 10
    }

    /// <summary>
    /// Neither environment is 0, so an unassigned value matches neither.
    /// </summary>
    public enum FIZZSDKEnvironment
    {
        FIZZSDKSandboxEnvironment = 40333,
        FIZZSDKProductionEnvironment = 30722
    }

    public enum ELVONOSearchType
    {
        SearchTypeUser = 1,
        SearchTypeRoom = 2
    }

    /// <summary>
    /// Undefined is -1 and Active is 0, so an unassigned state field reads as Active rather than
    /// Undefined.
    /// </summary>
    public enum ELVONOState
    {
        Undefined = -1,
        Active = 0,
        SuspensionImminent = 1,
        Suspended = 2
    }

    /// <summary>
    /// Unknown is 0 and is the value of an unassigned field; Unreachable sits at 100, apart from
    /// the block 1 to 4.
    /// </summary>
    public enum ELVONOStateReason
    {
        Unknown = 0,
        Banned = 1,
        Maintenance = 2,
        ApplicationDisabled = 3,
        RateLimited = 4,
        Unreachable = 100
    }

    /// <summary>
    /// 0 is UserGenderOther, which is the value of an unassigned field.
    /// </summary>
    public enum ELVONOUserGender
    {
        UserGenderOther = 0,
        UserGenderMale = 1,
        UserGenderFemale = 2
    }

    internal enum ELVONOUserPrivacyFlags
    {
        UserPrivacyNone = 0,
        UserPrivacyFriends = 1,
        UserPrivacyEveryone = 2
    }

    internal enum ELVONOUserRole
    {
        UserRoleUser = 0,
        UserRoleModerator = 1
    }

    /// <summary>
    /// Codes 100 to 102; 0 has no member.
    /// </summary>
    public enum ELVONOWarningCode
    {
        ELVONOWarningCodeDeprecatedApiVersion = 100,
        ELVONOWarningCodeSuspensionImmitent = 101,
        ELVONOWarningCodeSuspended = 102
    }

    /// <summary>
    /// Consecutive from 0: the ELVONO_ON_ events take 0 to 12 and the result kinds take 13 to 28,
    /// ending with ELVONO_SEND_ACTION_RESULT, so inserting a member renumbers every member after it.
    /// </summary>
    internal enum ElvonoSocketResponseType
    {
        ELVONO_ON_CONNECT_EVENT = 0,
        ELVONO_ON_DISCONNECT_EVENT,
        ELVONO_ON_ERROR_EVENT,
        ELVONO_ON_RECONNECT_EVENT,
        ELVONO_ON_CONNECTION_FAILED_EVENT,
        ELVONO_ON_RELATIONSHIP_CHANGE_EVENT,
        ELVONO_ON_UPDATE_PROFILE_EVENT,
        ELVONO_ON_JOIN_ROOM_EVENT,
        ELVONO_ON_ACTION_EVENT,
        ELVONO_ON_ROOM_DELETED_EVENT,
        ELVONO_ON_FETCH_USER_PROFILES_EVENT,
        ELVONO_ON_JOIN_ROOM_REQUEST_EVENT,
        ELVONO_ON_UPDATE_USER_ROOM_REQUEST,
        ELVONO_APP_META_RESULT,
        ELVONO_FETCH_PROFILE_RESULT,
        ELVONO_PROFILE_PARSED_RESULT,
        ELVONO_SEARCH_RESULT,
        ELVONO_CREATE_ROOM_RESULT,
        ELVONO_FETCH_RELATIONSHIP_RESULT,
        ELVONO_JOIN_ROOM_RESULT,
        ELVONO_DELETE_ROOM_RESULT,
        ELVONO_FETCH_USER_PROFILES_RESULT,
        ELVONO_FETCH_ACTION_HISTORY_RESULT,
        ELVONO_UPDATE_PROFILE_SETTINGS_RESULT,
        ELVONO_CHANGE_RELATIONSHIP_RESULT,
        ELVONO_FETCH_JOIN_ROOM_PENDING_REQUEST_RESULT,
        ELVONO_UPDATE_PENDING_JOIN_ROOM_REQUEST_RESULT,
        ELVONO_UPDATE_JOIN_ROOM_REQUEST_RESULT,
        ELVONO_SEND_ACTION_RESULT
    }
}
