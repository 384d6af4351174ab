/*
 * Declares the protocol-buffer enumerations used in game messages. Most feature areas (friends,
 * garbage, kinoroom, kitchen, laboratory, leaderboard, library, light temple) have a Function enum
 * that names a requested operation and an Error enum that names a failure code; location has only
 * an Error enum here. A few other enums hold descriptive values: element slots, garbage subtypes,
 * leaderboard sort orders, letter kinds and bonus quests. protobuf-net reads the ProtoContract and
 * ProtoEnum attributes to give each member a schema name and an integer; only that integer is
 * serialized, so peers must agree on the Value numbers. Every enum here starts at 1 and none
 * defines 0.
 */
using ProtoBuf;

namespace Assets.Entities
{
    /// <summary>
    /// Four slots numbered 1 to 4. Each C# constant equals its ProtoEnum Value, so casting a member
    /// to int gives the number sent on the wire.
    /// </summary>
    [ProtoContract(Name = "ElementType")]
    public enum ElementType
    {
        [ProtoEnum(Name = "HEAD", Value = 1)]
        HEAD = 1,
        [ProtoEnum(Name = "FACE", Value = 2)]
        FACE = 2,
        [ProtoEnum(Name = "BODY", Value = 3)]
        BODY = 3,
        [ProtoEnum(Name = "LEGS", Value = 4)]
        LEGS = 4,
    }

    /// <summary>
    /// Failure codes for friend operations. Codes 3 to 11 line up with FriendFunction operations 2
    /// to 10, so in this numbering each error is its function number plus one. For example,
    /// FRIEND_GET_ALL_FRIENDS is 6 and FRIEND_FAILED_GET_ALL_FRIENDS is 7.
    /// </summary>
    [ProtoContract(Name = "FriendError")]
    public enum FriendError
	{
        /// <summary>
        /// Unlike most Error enums below, which put INCORRECT_ID at 3, this enum uses 1 for the
        /// incorrect-id code.
        /// </summary>
        [ProtoEnum(Name = "FRIEND_INCORRECT_ID", Value = 1)]
        FRIEND_INCORRECT_ID = 1,        
        [ProtoEnum(Name = "FRIEND_MISSING_DATA", Value = 2)]
        FRIEND_MISSING_DATA = 2,        
        /// <summary>
        /// The FAILED_ codes keep the same order as the matching FriendFunction members. Inserting
        /// one in the middle would shift that pairing and change the wire value of every later
        /// member.
        /// </summary>
        [ProtoEnum(Name = "FRIEND_FAILED_SEND_FRIENDSHIP_INVITATION", Value = 3)]
        FRIEND_FAILED_SEND_FRIENDSHIP_INVITATION = 3,        
        [ProtoEnum(Name = "FRIEND_FAILED_ACCEPT_FRIENDSHIP_INVITATION", Value = 4)]
        FRIEND_FAILED_ACCEPT_FRIENDSHIP_INVITATION = 4,        
        [ProtoEnum(Name = "FRIEND_FAILED_REJECT_FRIENDSHIP_INVITATION", Value = 5)]
        FRIEND_FAILED_REJECT_FRIENDSHIP_INVITATION = 5,        
        [ProtoEnum(Name = "FRIEND_FAILED_REMOVE_FRIEND", Value = 6)]
        FRIEND_FAILED_REMOVE_FRIEND = 6,        
        [ProtoEnum(Name = "FRIEND_FAILED_GET_ALL_FRIENDS", Value = 7)]
        FRIEND_FAILED_GET_ALL_FRIENDS = 7,        
        [ProtoEnum(Name = "FRIEND_FAILED_GET_INVITATIONS", Value = 8)]
        FRIEND_FAILED_GET_INVITATIONS = 8,        
        [ProtoEnum(Name = "FRIEND_FAILED_GET_SUJESTING_FRIENDS", Value = 9)]
        FRIEND_FAILED_GET_SUJESTING_FRIENDS = 9,        
        [ProtoEnum(Name = "FRIEND_FAILED_GET_COMMUNITY_MEMBERS", Value = 10)]
        FRIEND_FAILED_GET_COMMUNITY_MEMBERS = 10,        
        [ProtoEnum(Name = "FRIEND_FAILED_GET_RECENT_HELPERS", Value = 11)]
        FRIEND_FAILED_GET_RECENT_HELPERS = 11,        
        /// <summary>
        /// This code sits at 12, after the FAILED_ block, while most other Error enums put
        /// INCORRECT_FUNCTION at 2. The same meaning therefore has a different number per enum.
        /// </summary>
        [ProtoEnum(Name = "FRIEND_INCORRECT_FUNCTION", Value = 12)]
        FRIEND_INCORRECT_FUNCTION = 12,        
	}

    /// <summary>
    /// Three relation states, numbered 1 to 3. The FRIEND_ prefix keeps these names distinct from
    /// FriendFunction and FriendError members, because in a .proto schema enum value names share
    /// one scope within the package.
    /// </summary>
    [ProtoContract(Name = "FriendFriendshipStatusType")]
	public enum FriendFriendshipStatusType
	{
        [ProtoEnum(Name = "FRIEND_UNKNOWN", Value = 1)]
        FRIEND_UNKNOWN = 1,        
        [ProtoEnum(Name = "FRIEND_INVITED", Value = 2)]
        FRIEND_INVITED = 2,        
        [ProtoEnum(Name = "FRIEND_FRIEND", Value = 3)]
        FRIEND_FRIEND = 3,        
	}
    /// <summary>
    /// Operations 2 to 10 each have a FAILED_ code in FriendError. Members 11 to 15, the
    /// FRIEND_HAS_ group and FRIEND_FIND_BY_NICKNAME, have no matching FailedError code.
    /// </summary>
    [ProtoContract(Name = "FriendFunction")]
    public enum FriendFunction
	{
        /// <summary>
        /// The NONE member is 1, not 0. Because no member is 0, default(FriendFunction) is the
        /// unnamed value 0, and Enum.IsDefined returns false for it. The same holds for every enum
        /// in this namespace.
        /// </summary>
        [ProtoEnum(Name = "FRIEND_NONE", Value = 1)]
        FRIEND_NONE = 1,        
        [ProtoEnum(Name = "FRIEND_SEND_FRIENDSHIP_INVITATION", Value = 2)]
        FRIEND_SEND_FRIENDSHIP_INVITATION = 2,        
        [ProtoEnum(Name = "FRIEND_ACCEPT_FRIENDSHIP_INVITATION", Value = 3)]
        FRIEND_ACCEPT_FRIENDSHIP_INVITATION = 3,        
        [ProtoEnum(Name = "FRIEND_REJECT_FRIENDSHIP_INVITATION", Value = 4)]
        FRIEND_REJECT_FRIENDSHIP_INVITATION = 4,        
        [ProtoEnum(Name = "FRIEND_REMOVE_FRIEND", Value = 5)]
        FRIEND_REMOVE_FRIEND = 5,        
        [ProtoEnum(Name = "FRIEND_GET_ALL_FRIENDS", Value = 6)]
        FRIEND_GET_ALL_FRIENDS = 6,        
        [ProtoEnum(Name = "FRIEND_GET_INVITATIONS", Value = 7)]
        FRIEND_GET_INVITATIONS = 7,        
        [ProtoEnum(Name = "FRIEND_GET_SUJESTING_FRIENDS", Value = 8)]
        FRIEND_GET_SUJESTING_FRIENDS = 8,        
        [ProtoEnum(Name = "FRIEND_GET_COMMUNITY_MEMBERS", Value = 9)]
        FRIEND_GET_COMMUNITY_MEMBERS = 9,        
        [ProtoEnum(Name = "FRIEND_GET_RECENT_HELPERS", Value = 10)]
        FRIEND_GET_RECENT_HELPERS = 10,        
        /// <summary>
        /// The FRIEND_HAS_ members 11 to 14 follow the same action order as 2, 3, 4 and 5 (send,
        /// accept, reject, remove), but they use their own numbers.
        /// </summary>
        [ProtoEnum(Name = "FRIEND_HAS_SENT_INVITATION", Value = 11)]
        FRIEND_HAS_SENT_INVITATION = 11,        
        [ProtoEnum(Name = "FRIEND_HAS_ACCEPT_INVITATION", Value = 12)]
        FRIEND_HAS_ACCEPT_INVITATION = 12,        
        [ProtoEnum(Name = "FRIEND_HAS_REJECT_INVITATION", Value = 13)]
        FRIEND_HAS_REJECT_INVITATION = 13,        
        [ProtoEnum(Name = "FRIEND_HAS_REMOVE_FROM_FRIENDS", Value = 14)]
        FRIEND_HAS_REMOVE_FROM_FRIENDS = 14,        
        [ProtoEnum(Name = "FRIEND_FIND_BY_NICKNAME", Value = 15)]
        FRIEND_FIND_BY_NICKNAME = 15,        
	}
	
    /// <summary>
    /// Has a single member at 1. A new kind must take 2 or higher so that existing messages keep
    /// their meaning.
    /// </summary>
    [ProtoContract(Name = "FriendHelpType")]
	public enum FriendHelpType
	{
        [ProtoEnum(Name = "FRIEND_HELP_RESTORE_PLANT", Value = 1)]
        FRIEND_HELP_RESTORE_PLANT = 1,        
	}

    /// <summary>
    /// Reuses the first three codes of the other feature Error enums in a fixed order: 1 missing
    /// data, 2 incorrect function, 3 incorrect id. Because FriendError numbers these differently, a
    /// raw code can only be read together with its enum type.
    /// </summary>
    [ProtoContract(Name = "GarbageError")]
    public enum GarbageError
    {
        [ProtoEnum(Name = "GARBAGE_MISSING_DATA", Value = 1)]
        GARBAGE_MISSING_DATA = 1,

        [ProtoEnum(Name = "GARBAGE_INCORRECT_FUNCTION", Value = 2)]
        GARBAGE_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "GARBAGE_INCORRECT_ID", Value = 3)]
        GARBAGE_INCORRECT_ID = 3,

        /// <summary>
        /// ALREADY_BURN (4), NOTHING_TO_ACCELERATE (5) and BURNING_NOT_FINISHED (6) are separate
        /// codes. A caller can therefore tell these rejections apart by number alone.
        /// </summary>
        [ProtoEnum(Name = "GARBAGE_ALREADY_BURN", Value = 4)]
        GARBAGE_ALREADY_BURN = 4,

        [ProtoEnum(Name = "GARBAGE_NOTHING_TO_ACCELERATE", Value = 5)]
        GARBAGE_NOTHING_TO_ACCELERATE = 5,

        [ProtoEnum(Name = "GARBAGE_BURNING_NOT_FINISHED", Value = 6)]
        GARBAGE_BURNING_NOT_FINISHED = 6,

        [ProtoEnum(Name = "GARBAGE_IMPOSSIBLE_REQUIREMENT", Value = 7)]
        GARBAGE_IMPOSSIBLE_REQUIREMENT = 7,

        [ProtoEnum(Name = "GARBAGE_INCORRECT_TYPE", Value = 8)]
        GARBAGE_INCORRECT_TYPE = 8,
    }

    /// <summary>
    /// Numbers here do not line up with GarbageError. For example, 2 is GARBAGE_START_BURN in this
    /// enum but GARBAGE_INCORRECT_FUNCTION in the error enum, so equal numbers across the pair mean
    /// nothing.
    /// </summary>
    [ProtoContract(Name = "GarbageFunction")]
    public enum GarbageFunction
    {
        [ProtoEnum(Name = "GARBAGE_NONE", Value = 1)]
        GARBAGE_NONE = 1,

        [ProtoEnum(Name = "GARBAGE_START_BURN", Value = 2)]
        GARBAGE_START_BURN = 2,

        [ProtoEnum(Name = "GARBAGE_ACCELERATE_BURN", Value = 3)]
        GARBAGE_ACCELERATE_BURN = 3,

        [ProtoEnum(Name = "GARBAGE_GATHER_ASH", Value = 4)]
        GARBAGE_GATHER_ASH = 4,

        [ProtoEnum(Name = "GARBAGE_GENERATE_AFTER_TIME", Value = 5)]
        GARBAGE_GENERATE_AFTER_TIME = 5,

        /// <summary>
        /// LIST is the last member of each feature Function enum that has it: Garbage 6, Kinoroom
        /// 3, Kitchen 21, Laboratory 6, Leaderboard 4, Library 7, LightTemple 5. Its number depends
        /// on how many operations come before it.
        /// </summary>
        [ProtoEnum(Name = "GARBAGE_LIST", Value = 6)]
        GARBAGE_LIST = 6,
    }

    /// <summary>
    /// Five subtypes numbered 1 to 5. The _GARBAGE suffix, rather than a prefix, keeps these names
    /// apart from GarbageError and GarbageFunction members in the shared schema scope.
    /// </summary>
    [ProtoContract(Name = "GarbageSubtype")]
    public enum GarbageSubtype
    {
        [ProtoEnum(Name = "WOOD_GARBAGE", Value = 1)]
        WOOD_GARBAGE = 1,

        [ProtoEnum(Name = "MUD_GARBAGE", Value = 2)]
        MUD_GARBAGE = 2,

        [ProtoEnum(Name = "CLOUD_GARBAGE", Value = 3)]
        CLOUD_GARBAGE = 3,

        [ProtoEnum(Name = "ROCKS_GARBAGE", Value = 4)]
        ROCKS_GARBAGE = 4,

        [ProtoEnum(Name = "BURNING_GARBAGE", Value = 5)]
        BURNING_GARBAGE = 5,
    }

    /// <summary>
    /// Uses the common 1–2–3 opening (missing data, incorrect function, incorrect id) and then one
    /// feature-specific code at 4.
    /// </summary>
    [ProtoContract(Name = "KinoroomError")]
    public enum KinoroomError
    {
        [ProtoEnum(Name = "KINOROOM_MISSING_DATA", Value = 1)]
        KINOROOM_MISSING_DATA = 1,

        [ProtoEnum(Name = "KINOROOM_INCORRECT_FUNCTION", Value = 2)]
        KINOROOM_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "KINOROOM_INCORRECT_ID", Value = 3)]
        KINOROOM_INCORRECT_ID = 3,

        [ProtoEnum(Name = "KINOROOM_ADS_NOT_AVAILABLE_YET", Value = 4)]
        KINOROOM_ADS_NOT_AVAILABLE_YET = 4,
    }

    /// <summary>
    /// The smallest Function enum: NONE, one action at 2, and LIST at 3.
    /// </summary>
    [ProtoContract(Name = "KinoroomFunction")]
    public enum KinoroomFunction
    {
        [ProtoEnum(Name = "KINOROOM_NONE", Value = 1)]
        KINOROOM_NONE = 1,

        [ProtoEnum(Name = "KINOROOM_WATCH_ADVERTISING", Value = 2)]
        KINOROOM_WATCH_ADVERTISING = 2,

        [ProtoEnum(Name = "KINOROOM_LIST", Value = 3)]
        KINOROOM_LIST = 3,
    }

    /// <summary>
    /// Two quest kinds numbered 1 and 2, both carrying the KITCHEN_BONUS_QUEST_ prefix.
    /// </summary>
    [ProtoContract(Name = "KitchenBonusQuest")]
    public enum KitchenBonusQuest
    {
        [ProtoEnum(Name = "KITCHEN_BONUS_QUEST_STARS", Value = 1)]
        KITCHEN_BONUS_QUEST_STARS = 1,

        [ProtoEnum(Name = "KITCHEN_BONUS_QUEST_DISHES", Value = 2)]
        KITCHEN_BONUS_QUEST_DISHES = 2,
    }

    /// <summary>
    /// Opens with the same 1–2–3 codes as GarbageError and KinoroomError, then adds five
    /// kitchen-specific codes from 4 to 8.
    /// </summary>
    [ProtoContract(Name = "KitchenError")]
    public enum KitchenError
    {
        [ProtoEnum(Name = "KITCHEN_MISSING_DATA", Value = 1)]
        KITCHEN_MISSING_DATA = 1,

        [ProtoEnum(Name = "KITCHEN_INCORRECT_FUNCTION", Value = 2)]
        KITCHEN_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "KITCHEN_INCORRECT_ID", Value = 3)]
        KITCHEN_INCORRECT_ID = 3,

        [ProtoEnum(Name = "KITCHEN_IMPOSSIBLE_REQUIREMENT", Value = 4)]
        KITCHEN_IMPOSSIBLE_REQUIREMENT = 4,

        [ProtoEnum(Name = "KITCHEN_HAVE_NOT_RECIPES", Value = 5)]
        KITCHEN_HAVE_NOT_RECIPES = 5,

        [ProtoEnum(Name = "KITCHEN_INCORRECT_TYPE", Value = 6)]
        KITCHEN_INCORRECT_TYPE = 6,

        /// <summary>
        /// Codes 7 and 8 apply to recipes. Their numbers do not match KitchenFunction members with
        /// the same number, such as 7 KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP.
        /// </summary>
        [ProtoEnum(Name = "KITCHEN_RECIPE_IS_NOT_AVAILABLE", Value = 7)]
        KITCHEN_RECIPE_IS_NOT_AVAILABLE = 7,

        [ProtoEnum(Name = "KITCHEN_RECIPE_ALREADY_HELPED", Value = 8)]
        KITCHEN_RECIPE_ALREADY_HELPED = 8,
    }

    /// <summary>
    /// The largest Function enum, with 21 members. RECIPE_OF_THE_DAY operations take 3 to 9 and 12
    /// to 15, and EXPERIMENTAL operations take 10, 11, 16, 17, 19 and 20. The values are not
    /// grouped by prefix.
    /// </summary>
    [ProtoContract(Name = "KitchenFunction")]
    public enum KitchenFunction
    {
        [ProtoEnum(Name = "KITCHEN_NONE", Value = 1)]
        KITCHEN_NONE = 1,

        [ProtoEnum(Name = "KITCHEN_RESTORE", Value = 2)]
        KITCHEN_RESTORE = 2,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_COOK", Value = 3)]
        KITCHEN_RECIPE_OF_THE_DAY_COOK = 3,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_CLAIM", Value = 4)]
        KITCHEN_RECIPE_OF_THE_DAY_CLAIM = 4,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_CANCEL", Value = 5)]
        KITCHEN_RECIPE_OF_THE_DAY_CANCEL = 5,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_ACCELERATE", Value = 6)]
        KITCHEN_RECIPE_OF_THE_DAY_ACCELERATE = 6,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP", Value = 7)]
        KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP = 7,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_PUT_INGREDIENT_TO_FRIEND_RECIPE_CELL", Value = 8)]
        KITCHEN_RECIPE_OF_THE_DAY_PUT_INGREDIENT_TO_FRIEND_RECIPE_CELL = 8,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_REFRESH", Value = 9)]
        KITCHEN_RECIPE_OF_THE_DAY_REFRESH = 9,

        [ProtoEnum(Name = "KITCHEN_EXPERIMENTAL_MAKE", Value = 10)]
        KITCHEN_EXPERIMENTAL_MAKE = 10,

        [ProtoEnum(Name = "KITCHEN_EXPERIMENTAL_ACCELERATE", Value = 11)]
        KITCHEN_EXPERIMENTAL_ACCELERATE = 11,

        /// <summary>
        /// The numbering goes back to RECIPE_OF_THE_DAY after the EXPERIMENTAL pair at 10 and 11,
        /// so a member's number shows nothing about its group.
        /// </summary>
        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_CLAIM_QUEST", Value = 12)]
        KITCHEN_RECIPE_OF_THE_DAY_CLAIM_QUEST = 12,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_GET_RECIPE", Value = 13)]
        KITCHEN_RECIPE_OF_THE_DAY_GET_RECIPE = 13,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_HAS_BEEN_PUTTED_INGREDIENT", Value = 14)]
        KITCHEN_RECIPE_OF_THE_DAY_HAS_BEEN_PUTTED_INGREDIENT = 14,

        [ProtoEnum(Name = "KITCHEN_RECIPE_OF_THE_DAY_THANK_LETTER", Value = 15)]
        KITCHEN_RECIPE_OF_THE_DAY_THANK_LETTER = 15,

        [ProtoEnum(Name = "KITCHEN_EXPERIMENTAL_NEW_STAGE", Value = 16)]
        KITCHEN_EXPERIMENTAL_NEW_STAGE = 16,

        [ProtoEnum(Name = "KITCHEN_EXPERIMENTAL_READ_NEW_STAGE_MESSAGE", Value = 17)]
        KITCHEN_EXPERIMENTAL_READ_NEW_STAGE_MESSAGE = 17,

        /// <summary>
        /// This member carries the EXPERIMENTAL word at the end instead of after KITCHEN_, yet it
        /// sits between the EXPERIMENTAL members 17 and 19.
        /// </summary>
        [ProtoEnum(Name = "KITCHEN_WATCH_ADS_EXPERIMENTAL", Value = 18)]
        KITCHEN_WATCH_ADS_EXPERIMENTAL = 18,

        [ProtoEnum(Name = "KITCHEN_EXPERIMENTAL_DISH_READY", Value = 19)]
        KITCHEN_EXPERIMENTAL_DISH_READY = 19,

        [ProtoEnum(Name = "KITCHEN_EXPERIMENTAL_DISH_CLAIM", Value = 20)]
        KITCHEN_EXPERIMENTAL_DISH_CLAIM = 20,

        /// <summary>
        /// LIST holds the highest value, 21. A new operation has to take an unused number, such as
        /// 22, because renumbering LIST or any other member would change what existing peers read.
        /// </summary>
        [ProtoEnum(Name = "KITCHEN_LIST", Value = 21)]
        KITCHEN_LIST = 21,
    }

    /// <summary>
    /// Starts with the shared 1–2–3 codes, then adds codes 4 and 5 for craft and character checks.
    /// </summary>
    [ProtoContract(Name = "LaboratoryError")]
    public enum LaboratoryError
    {
        [ProtoEnum(Name = "LABORATORY_MISSING_DATA", Value = 1)]
        LABORATORY_MISSING_DATA = 1,

        [ProtoEnum(Name = "LABORATORY_INCORRECT_FUNCTION", Value = 2)]
        LABORATORY_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "LABORATORY_INCORRECT_ID", Value = 3)]
        LABORATORY_INCORRECT_ID = 3,

        [ProtoEnum(Name = "LABORATORY_INCORRECT_CRAFT", Value = 4)]
        LABORATORY_INCORRECT_CRAFT = 4,

        [ProtoEnum(Name = "LABORATORY_INCORRECT_CHARACTER", Value = 5)]
        LABORATORY_INCORRECT_CHARACTER = 5,
    }

    /// <summary>
    /// PUT_ON (4) and TAKE_OFF (5) are adjacent opposite actions. ASSEMBLY_CRAFT at 3 comes before
    /// them.
    /// </summary>
    [ProtoContract(Name = "LaboratoryFunction")]
    public enum LaboratoryFunction
    {
        [ProtoEnum(Name = "LABORATORY_NONE", Value = 1)]
        LABORATORY_NONE = 1,

        [ProtoEnum(Name = "LABORATORY_RESTORE", Value = 2)]
        LABORATORY_RESTORE = 2,

        [ProtoEnum(Name = "LABORATORY_ASSEMBLY_CRAFT", Value = 3)]
        LABORATORY_ASSEMBLY_CRAFT = 3,

        [ProtoEnum(Name = "LABORATORY_CRAFT_PUT_ON", Value = 4)]
        LABORATORY_CRAFT_PUT_ON = 4,

        [ProtoEnum(Name = "LABORATORY_CRAFT_TAKE_OFF", Value = 5)]
        LABORATORY_CRAFT_TAKE_OFF = 5,

        [ProtoEnum(Name = "LABORATORY_LIST", Value = 6)]
        LABORATORY_LIST = 6,
    }

    /// <summary>
    /// Code 3 is INCORRECT_POSITION rather than the INCORRECT_ID used at 3 by most other Error
    /// enums, so reading 3 as an id error would be wrong for this enum.
    /// </summary>
    [ProtoContract(Name = "LeaderboardError")]
    public enum LeaderboardError
    {
        [ProtoEnum(Name = "LEADERBOARD_MISSING_DATA", Value = 1)]
        LEADERBOARD_MISSING_DATA = 1,

        [ProtoEnum(Name = "LEADERBOARD_INCORRECT_FUNCTION", Value = 2)]
        LEADERBOARD_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "LEADERBOARD_INCORRECT_POSITION", Value = 3)]
        LEADERBOARD_INCORRECT_POSITION = 3,
    }

    /// <summary>
    /// FETCH (2) and MOVE (3) are the only actions. LIST closes the enum at 4.
    /// </summary>
    [ProtoContract(Name = "LeaderboardFunction")]
    public enum LeaderboardFunction
    {
        [ProtoEnum(Name = "LEADERBOARD_NONE", Value = 1)]
        LEADERBOARD_NONE = 1,

        [ProtoEnum(Name = "LEADERBOARD_FETCH", Value = 2)]
        LEADERBOARD_FETCH = 2,

        [ProtoEnum(Name = "LEADERBOARD_MOVE", Value = 3)]
        LEADERBOARD_MOVE = 3,

        [ProtoEnum(Name = "LEADERBOARD_LIST", Value = 4)]
        LEADERBOARD_LIST = 4,
    }


    /// <summary>
    /// In this numbering, odd values 1, 3 and 5 are GLOBAL_ orders and even values 2 and 4 are
    /// FRIEND_ orders. Achievement and like scores each have both scopes, while merchant score has
    /// only GLOBAL_ at 5.
    /// </summary>
    [ProtoContract(Name = "LeaderboardSortType")]
    public enum LeaderboardSortType
    {
        [ProtoEnum(Name = "GLOBAL_ACHIEVEMENT_SCORE", Value = 1)]
        GLOBAL_ACHIEVEMENT_SCORE = 1,

        /// <summary>
        /// The FRIEND_ prefix here matches the friend-feature enums, but the full names still
        /// differ from every FriendFunction, FriendError and FriendFriendshipStatusType member, so
        /// schema scope stays unique.
        /// </summary>
        [ProtoEnum(Name = "FRIEND_ACHIEVEMENT_SCORE", Value = 2)]
        FRIEND_ACHIEVEMENT_SCORE = 2,

        [ProtoEnum(Name = "GLOBAL_LIKE_SCORE", Value = 3)]
        GLOBAL_LIKE_SCORE = 3,

        [ProtoEnum(Name = "FRIEND_LIKE_SCORE", Value = 4)]
        FRIEND_LIKE_SCORE = 4,

        [ProtoEnum(Name = "GLOBAL_MERCHANT_SCORE", Value = 5)]
        GLOBAL_MERCHANT_SCORE = 5,
    }

    /// <summary>
    /// Three values, 1 to 3. Unlike the feature enums, the names are PascalCase with no prefix, and
    /// each ProtoEnum Name repeats the member name exactly.
    /// </summary>
    [ProtoContract(Name = "LetterColoration")]
    public enum LetterColoration
    {

        [ProtoEnum(Name = "Positive", Value = 1)]
        Positive = 1,
        
        [ProtoEnum(Name = "Neutral", Value = 2)]
        Neutral = 2,
        
        [ProtoEnum(Name = "Negative", Value = 3)]
        Negative = 3,
    }

    /// <summary>
    /// Twelve letter kinds numbered 1 to 12 in PascalCase, with ProtoEnum Name equal to the member
    /// name. Because these names have no prefix, any other enum in the same schema package must
    /// avoid them.
    /// </summary>
    [ProtoContract(Name = "LetterSubtype")]
    public enum LetterSubtype
    {

        [ProtoEnum(Name = "Thank", Value = 1)]
        Thank = 1,
        
        [ProtoEnum(Name = "Guild", Value = 2)]
        Guild = 2,
        
        [ProtoEnum(Name = "Event", Value = 3)]
        Event = 3,
        
        [ProtoEnum(Name = "System", Value = 4)]
        System = 4,
        
        [ProtoEnum(Name = "FriendGift", Value = 5)]
        FriendGift = 5,
        
        [ProtoEnum(Name = "LandRequest", Value = 6)]
        LandRequest = 6,
        
        [ProtoEnum(Name = "Info", Value = 7)]
        Info = 7,
        
        [ProtoEnum(Name = "Message", Value = 8)]
        Message = 8,
        
        [ProtoEnum(Name = "Basic", Value = 9)]
        Basic = 9,
        
        /// <summary>
        /// GiftWithReward (10) and GiftPrivate (11) are separate members from FriendGift (5). A
        /// sender picks the number, not a shared Gift value.
        /// </summary>
        [ProtoEnum(Name = "GiftWithReward", Value = 10)]
        GiftWithReward = 10,
        
        [ProtoEnum(Name = "GiftPrivate", Value = 11)]
        GiftPrivate = 11,
        
        [ProtoEnum(Name = "Achievements", Value = 12)]
        Achievements = 12,
    }

    /// <summary>
    /// Uses the shared 1–2–3 opening, then adds four library-specific codes from 4 to 7.
    /// </summary>
    [ProtoContract(Name = "LibraryError")]
    public enum LibraryError
    {
        [ProtoEnum(Name = "LIBRARY_MISSING_DATA", Value = 1)]
        LIBRARY_MISSING_DATA = 1,

        [ProtoEnum(Name = "LIBRARY_INCORRECT_FUNCTION", Value = 2)]
        LIBRARY_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "LIBRARY_INCORRECT_ID", Value = 3)]
        LIBRARY_INCORRECT_ID = 3,

        [ProtoEnum(Name = "LIBRARY_IMPOSSIBLE_REQUIREMENT", Value = 4)]
        LIBRARY_IMPOSSIBLE_REQUIREMENT = 4,

        /// <summary>
        /// NOTHING_TO_RESTORE (5) and NOT_READY_TO_RESTORE (7) are different codes, with
        /// HOUSE_NOTHING_ACCELERATE between them at 6.
        /// </summary>
        [ProtoEnum(Name = "LIBRARY_NOTHING_TO_RESTORE", Value = 5)]
        LIBRARY_NOTHING_TO_RESTORE = 5,

        [ProtoEnum(Name = "LIBRARY_HOUSE_NOTHING_ACCELERATE", Value = 6)]
        LIBRARY_HOUSE_NOTHING_ACCELERATE = 6,

        [ProtoEnum(Name = "LIBRARY_NOT_READY_TO_RESTORE", Value = 7)]
        LIBRARY_NOT_READY_TO_RESTORE = 7,
    }

    /// <summary>
    /// START_RESTORE, ACCELERATE_RESTORE and COMPLETE_RESTORE take the consecutive numbers 2, 3 and
    /// 4. The tea actions follow at 5 and 6, before LIST at 7.
    /// </summary>
    [ProtoContract(Name = "LibraryFunction")]
    public enum LibraryFunction
    {
        [ProtoEnum(Name = "LIBRARY_NONE", Value = 1)]
        LIBRARY_NONE = 1,

        [ProtoEnum(Name = "LIBRARY_START_RESTORE", Value = 2)]
        LIBRARY_START_RESTORE = 2,

        [ProtoEnum(Name = "LIBRARY_ACCELERATE_RESTORE", Value = 3)]
        LIBRARY_ACCELERATE_RESTORE = 3,

        [ProtoEnum(Name = "LIBRARY_COMPLETE_RESTORE", Value = 4)]
        LIBRARY_COMPLETE_RESTORE = 4,

        [ProtoEnum(Name = "LIBRARY_PLACE_TEA_CHIP", Value = 5)]
        LIBRARY_PLACE_TEA_CHIP = 5,

        [ProtoEnum(Name = "LIBRARY_ASSEMBLE_TEA", Value = 6)]
        LIBRARY_ASSEMBLE_TEA = 6,

        [ProtoEnum(Name = "LIBRARY_LIST", Value = 7)]
        LIBRARY_LIST = 7,
    }

    /// <summary>
    /// Uses the shared 1–2–3 opening plus IMPOSSIBLE_REQUIREMENT at 4, the same number that
    /// KitchenError and LibraryError give that code, and INCORRECT_LEVEL at 5.
    /// </summary>
    [ProtoContract(Name = "LightTempleError")]
    public enum LightTempleError
    {
        [ProtoEnum(Name = "LIGHT_TEMPLE_MISSING_DATA", Value = 1)]
        LIGHT_TEMPLE_MISSING_DATA = 1,

        [ProtoEnum(Name = "LIGHT_TEMPLE_INCORRECT_FUNCTION", Value = 2)]
        LIGHT_TEMPLE_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "LIGHT_TEMPLE_INCORRECT_ID", Value = 3)]
        LIGHT_TEMPLE_INCORRECT_ID = 3,

        [ProtoEnum(Name = "LIGHT_TEMPLE_IMPOSSIBLE_REQUIREMENT", Value = 4)]
        LIGHT_TEMPLE_IMPOSSIBLE_REQUIREMENT = 4,

        [ProtoEnum(Name = "LIGHT_TEMPLE_INCORRECT_LEVEL", Value = 5)]
        LIGHT_TEMPLE_INCORRECT_LEVEL = 5,
    }

    /// <summary>
    /// RESTORE is 2, as in KitchenFunction and LaboratoryFunction. The puzzle actions take 3 and 4,
    /// and LIST takes 5.
    /// </summary>
    [ProtoContract(Name = "LightTempleFunction")]
    public enum LightTempleFunction
    {
        [ProtoEnum(Name = "LIGHT_TEMPLE_NONE", Value = 1)]
        LIGHT_TEMPLE_NONE = 1,

        [ProtoEnum(Name = "LIGHT_TEMPLE_RESTORE", Value = 2)]
        LIGHT_TEMPLE_RESTORE = 2,

        [ProtoEnum(Name = "LIGHT_TEMPLE_PASTED_PIECE", Value = 3)]
        LIGHT_TEMPLE_PASTED_PIECE = 3,

        [ProtoEnum(Name = "LIGHT_TEMPLE_COMPLETED_PUZZLE", Value = 4)]
        LIGHT_TEMPLE_COMPLETED_PUZZLE = 4,

        [ProtoEnum(Name = "LIGHT_TEMPLE_LIST", Value = 5)]
        LIGHT_TEMPLE_LIST = 5,
    }

    /// <summary>
    /// The largest Error enum shown, with nine codes. After the shared 1–2–3 opening it has a
    /// character check at 4, point-state codes from 5 to 8 and IMPOSSIBLE_REQUIREMENT at 9.
    /// </summary>
    [ProtoContract(Name = "LocationError")]
    public enum LocationError
    {
        [ProtoEnum(Name = "LOCATION_MISSING_DATA", Value = 1)]
        LOCATION_MISSING_DATA = 1,

        [ProtoEnum(Name = "LOCATION_INCORRECT_FUNCTION", Value = 2)]
        LOCATION_INCORRECT_FUNCTION = 2,

        [ProtoEnum(Name = "LOCATION_INCORRECT_ID", Value = 3)]
        LOCATION_INCORRECT_ID = 3,

        [ProtoEnum(Name = "LOCATION_INCORRECT_CHARCTER", Value = 4)]
        LOCATION_INCORRECT_CHARCTER = 4,

        /// <summary>
        /// Codes 5 to 8 describe the state of a point: not restored, already restored, not
        /// available for restoring, and busy. Each is a separate number, so a client can react to
        /// each case on its own.
        /// </summary>
        [ProtoEnum(Name = "LOCATION_POINT_NOT_RESTORED", Value = 5)]
        LOCATION_POINT_NOT_RESTORED = 5,

        [ProtoEnum(Name = "LOCATION_POINT_ALREADY_RESTORED", Value = 6)]
        LOCATION_POINT_ALREADY_RESTORED = 6,

        [ProtoEnum(Name = "LOCATION_POINT_NOT_AVALIABLE_FOR_RESTORING", Value = 7)]
        LOCATION_POINT_NOT_AVALIABLE_FOR_RESTORING = 7,

        [ProtoEnum(Name = "LOCATION_POINT_BUSY", Value = 8)]
        LOCATION_POINT_BUSY = 8,

        /// <summary>
        /// IMPOSSIBLE_REQUIREMENT is 9 here but 4 in KitchenError, LibraryError and
        /// LightTempleError, and 7 in GarbageError. The shared name does not imply a shared number.
        /// </summary>
        [ProtoEnum(Name = "LOCATION_IMPOSSIBLE_REQUIREMENT", Value = 9)]
        LOCATION_IMPOSSIBLE_REQUIREMENT = 9,
    }
}
