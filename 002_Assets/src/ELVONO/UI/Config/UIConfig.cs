/*
 * Acts as a global theme registry: each screen and cell style lives in one public static instance,
 * built with its own defaults when the class is first touched. The static constructor then reads a
 * JSON text asset from Resources and takes its theme object. It hands each recognised sub-object
 * to the matching instance's LoadConfigration, which overlays only the keys it finds. A missing
 * asset, an empty theme or an absent key leaves the built-in defaults in place. Because all fields
 * are shared statics, a change made to them at runtime is seen by all code that reads them
 * afterwards.
 */
using ELVONO.FIZZJSON;
using ELVONO.UI.Components;
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Config
{
    public class UIConfig
    {
        /// <summary>
        /// Two-state switch type used by uiConfigStatus.
        /// </summary>
        public enum FIZZUIConfig
        {
            ENABLE,
            DISABLE
        }

        /// <summary>
        /// Starts as DISABLE, and the static constructor here does not change it, even when a theme
        /// loads.
        /// </summary>
        public static UIConfig.FIZZUIConfig uiConfigStatus = UIConfig.FIZZUIConfig.DISABLE;
        /// <summary>
        /// Each static below is created by its field initializer, so it exists with default styling
        /// even if no theme file is found. C# runs these initializers before the static constructor
        /// body, which lets that body adjust and load into them.
        /// </summary>
        public static UIAvatarConfig avatarConfig = new UIAvatarConfig();
        public static UIRelationshipBlockedUserCellConfig relationshipBlockedUserCellConfig = new UIRelationshipBlockedUserCellConfig();
        public static UIRelationshipFriendUserCellConfig relationshipFriendUserCellConfig = new UIRelationshipFriendUserCellConfig();
        public static UIRightChatCellViewConfig rightChatCellViewConfig = new UIRightChatCellViewConfig();
        public static UIRightRepeatChatCellViewConfig rightRepeatChatCellViewConfig = new UIRightRepeatChatCellViewConfig();
        public static UILeftChatCellViewConfig leftChatCellViewConfig = new UILeftChatCellViewConfig();
        public static UILeftRepeatChatCellViewConfig leftRepeatChatCellViewConfig = new UILeftRepeatChatCellViewConfig();
        /// <summary>
        /// Typed as the notification subclass, so that constructor's bubble source and color become
        /// the defaults before any theme overlay.
        /// </summary>
        public static UIChatNotificationCellViewConfig chatNotificationCellViewConfig = new UIChatNotificationCellViewConfig();
        public static UIChatInputConfig chatInputConfig = new UIChatInputConfig();
        public static UIProfileConfig profileConfig = new UIProfileConfig();
        public static UIMainTabBarConfig mainTabBarConfig = new UIMainTabBarConfig();
        public static UITabBarConfig tabBarConfig = new UITabBarConfig();
        public static UIUpdateSettingsInputConfig updateSettingsInputConfig = new UIUpdateSettingsInputConfig();
        public static UIGroupCellViewConfig groupCellViewConfig = new UIGroupCellViewConfig();
        public static UIRequestReceivedCellConfig requestReceivedCellConfig = new UIRequestReceivedCellConfig();
        public static UIRelationshipViewConfig relationshipViewConfig = new UIRelationshipViewConfig();
        public static UIRequestSentCellConfig requestSentCellConfig = new UIRequestSentCellConfig();
        public static UIGroupCreateMemberCellViewConfig groupCreateMemberCellViewConfig = new UIGroupCreateMemberCellViewConfig();
        /// <summary>
        /// The static constructor does not read this one from the theme, so it keeps its
        /// constructor defaults here.
        /// </summary>
        public static UIChatCellViewConfig chatCellViewConfig = new UIChatCellViewConfig();
        public static UIAvatarSelectionViewConfig avatarSelectionViewConfig = new UIAvatarSelectionViewConfig();
        public static UIAvatarSelectionCellViewConfig avatarSelectionCellViewConfig = new UIAvatarSelectionCellViewConfig();
        /// <summary>
        /// Fully qualified because this config type is taken from the Components namespace. It is
        /// still loaded from the theme key groupMemberCellViewConfig.
        /// </summary>
        public static ELVONO.UI.Components.UIGroupMemberCellViewConfig groupMemberCellViewConfig = new ELVONO.UI.Components.UIGroupMemberCellViewConfig();
        public static UISearchGroupCellViewConfig searchGroupCellViewConfig = new UISearchGroupCellViewConfig();
        public static UISearchUserCellViewConfig searchUserCellViewConfig = new UISearchUserCellViewConfig();
        public static UIChatViewConfig chatViewConfig = new UIChatViewConfig();
        public static UIGroupChatViewConfig groupChatViewConfig = new UIGroupChatViewConfig();
        public static UIGroupsScrollViewConfig groupsScrollViewConfig = new UIGroupsScrollViewConfig();
        public static UIGroupMembersViewConfig groupMembersViewConfig = new UIGroupMembersViewConfig();
        public static UIPasswordViewConfig passwordViewConfig = new UIPasswordViewConfig();
        public static UIRequestsViewConfig requestsViewConfig = new UIRequestsViewConfig();
        public static UIMainViewConfig mainViewConfig = new UIMainViewConfig();
        public static UIMessageViewConfig messageViewConfig = new UIMessageViewConfig();
        public static UIFriendsViewConfig friendsViewConfig = new UIFriendsViewConfig();
        public static UIGroupCreateViewConfig groupCreateViewConfig = new UIGroupCreateViewConfig();
        public static UIGroupPasswordViewConfig groupPasswordViewConfig = new UIGroupPasswordViewConfig();
        public static UIRoomRequestsViewConfig roomRequestsViewConfig = new UIRoomRequestsViewConfig();
        public static UIGroupSettingsViewConfig groupSettingsViewConfig = new UIGroupSettingsViewConfig();
        public static UIGroupsViewConfig groupsViewConfig = new UIGroupsViewConfig();
        public static UISearchViewConfig searchViewConfig = new UISearchViewConfig();
        public static UIUserSettingsViewConfig userSettingsViewConfig = new UIUserSettingsViewConfig();
        public static UISearchInputConfig searchInputConfig = new UISearchInputConfig();
        public static UIUserSearchViewConfig userSearchViewConfig = new UIUserSearchViewConfig();

        /// <summary>
        /// Runs once, before the first access to any UIConfig member, so the defaults and the theme
        /// are in place before anything reads these fields through UIConfig.
        /// </summary>
        static UIConfig()
        {
            // Both left-side bubble types get the same grey backdrop, with equal red, green and
            // blue parts. Setting it after the initializers and before loading means a theme value
            // for it is applied on top.
            leftChatCellViewConfig.backgroundImageConfig.color = new Color(0.9411765f, 0.9411765f, 0.9411765f);
            leftRepeatChatCellViewConfig.backgroundImageConfig.color = new Color(0.9411765f, 0.9411765f, 0.9411765f);

            // Resources.Load finds the asset by its path under a Resources folder, without
            // extension. The as cast gives null if nothing is found or the asset is not a
            // TextAsset.
            TextAsset textlayoutLoader = (Resources.Load("ElvonoConfigration/uiconfigs") as TextAsset);
            // A missing asset or empty text skips all theme loading, leaving only the defaults set
            // above.
            if (textlayoutLoader != null && !string.IsNullOrEmpty(textlayoutLoader.text))
            {
                // Only the theme object of the parsed document is used; other top-level keys are
                // ignored.
                JSONClass jsonClass = ELVONO.UI.Core.Utils.GetJsonClass(textlayoutLoader.text);
                JSONNode json = jsonClass["theme"];

                // An absent or empty theme object does nothing. Each block below checks one key
                // and, if it is present, passes its object to the matching static instance. The
                // blocks are independent: order would only matter if two keys loaded into the same
                // instance, and none do here.
                if (json != null && json.Count != 0)
                {
                    // These checks compare the node with null instead of calling HasKey as the
                    // nested loaders do. What the indexer returns for a missing key depends on the
                    // JSON library.
                    if (json["avatarConfig"] != null)
                    {
                        avatarConfig.LoadConfigration(json["avatarConfig"].AsObject);
                    }

                    if (json["relationshipBlockedUserCellConfig"] != null)
                    {
                        relationshipBlockedUserCellConfig.LoadConfigration(json["relationshipBlockedUserCellConfig"].AsObject);
                    }

                    if (json["rightChatCellViewConfig"] != null)
                    {
                        rightChatCellViewConfig.LoadConfigration(json["rightChatCellViewConfig"].AsObject);
                    }

                    if (json["rightRepeatChatCellViewConfig"] != null)
                    {
                        rightRepeatChatCellViewConfig.LoadConfigration(json["rightRepeatChatCellViewConfig"].AsObject);
                    }

                    if (json["leftChatCellViewConfig"] != null)
                    {
                        leftChatCellViewConfig.LoadConfigration(json["leftChatCellViewConfig"].AsObject);
                    }

                    if (json["leftRepeatChatCellViewConfig"] != null)
                    {
                        leftRepeatChatCellViewConfig.LoadConfigration(json["leftRepeatChatCellViewConfig"].AsObject);
                    }

                    if (json["chatNotificationCellViewConfig"] != null)
                    {
                        chatNotificationCellViewConfig.LoadConfigration(json["chatNotificationCellViewConfig"].AsObject);
                    }

                    if (json["chatInputConfig"] != null)
                    {
                        chatInputConfig.LoadConfigration(json["chatInputConfig"].AsObject);
                    }

                    if (json["profileConfig"] != null)
                    {
                        profileConfig.LoadConfigration(json["profileConfig"].AsObject);
                    }

                    // This fills only the static mainTabBarConfig. The tab bar nested inside
                    // mainViewConfig is a separate instance, filled only from the mainViewConfig
                    // object.
                    if (json["mainTabBarConfig"] != null)
                    {
                        mainTabBarConfig.LoadConfigration(json["mainTabBarConfig"].AsObject);
                    }

                    if(json["tabBarConfig"] != null)
                    {
                        tabBarConfig.LoadConfigration(json["tabBarConfig"].AsObject);
                    }

                    if (json["updateSettingsInputConfig"] != null)
                    {
                        updateSettingsInputConfig.LoadConfigration(json["updateSettingsInputConfig"].AsObject);
                    }

                    // userSettingsViewConfig holds its own avatar, input and blocked-cell
                    // instances. Theme keys for avatarConfig, updateSettingsInputConfig and
                    // relationshipBlockedUserCellConfig therefore do not reach the settings
                    // screen, which must be styled inside its own object.
                    if (json["userSettingsViewConfig"] != null)
                    {
                        userSettingsViewConfig.LoadConfigration(json["userSettingsViewConfig"].AsObject);
                    }

                    // mainViewConfig's title defaults (semibold, size 35, black) stay unless this
                    // object's titleConfig supplies others.
                    if (json["mainViewConfig"] != null)
                    {
                        mainViewConfig.LoadConfigration(json["mainViewConfig"].AsObject);
                    }

                    // messageViewConfig carries its own groups list and group chat styles. The
                    // static groupsScrollViewConfig and groupChatViewConfig are not loaded from
                    // the theme here.
                    if (json["messageViewConfig"] != null)
                    {
                        messageViewConfig.LoadConfigration(json["messageViewConfig"].AsObject);
                    }

                    if (json["friendsViewConfig"] != null)
                    {
                        friendsViewConfig.LoadConfigration(json["friendsViewConfig"].AsObject);
                    }

                    if (json["groupCreateViewConfig"] != null)
                    {
                        groupCreateViewConfig.LoadConfigration(json["groupCreateViewConfig"].AsObject);
                    }

                    if (json["groupPasswordViewConfig"] != null)
                    {
                        groupPasswordViewConfig.LoadConfigration(json["groupPasswordViewConfig"].AsObject);
                    }

                    // roomRequestsViewConfig's requestsView is also its own instance rather than
                    // the static requestsViewConfig.
                    if (json["roomRequestsViewConfig"] != null)
                    {
                        roomRequestsViewConfig.LoadConfigration(json["roomRequestsViewConfig"].AsObject);
                    }

                    if(json["groupSettingsViewConfig"] != null)
                    {
                        groupSettingsViewConfig.LoadConfigration(json["groupSettingsViewConfig"].AsObject);
                    }

                    // groupsViewConfig likewise has its own scroll view and requests view,
                    // separate from the static groupsScrollViewConfig and requestsViewConfig.
                    if(json["groupsViewConfig"] != null)
                    {
                        groupsViewConfig.LoadConfigration(json["groupsViewConfig"].AsObject);
                    }

                    if(json["searchViewConfig"] != null)
                    {
                        searchViewConfig.LoadConfigration(json["searchViewConfig"].AsObject);
                    }

                    if(json["searchInputConfig"] != null)
                    {
                        searchInputConfig.LoadConfigration(json["searchInputConfig"].AsObject);
                    }

                    // userSearchViewConfig nests its own search input and user cell, distinct from
                    // the searchInputConfig and searchUserCellViewConfig statics loaded nearby.
                    if (json["userSearchViewConfig"] != null)
                    {
                        userSearchViewConfig.LoadConfigration(json["userSearchViewConfig"].AsObject);
                    }

                    if (json["avatarSelectionViewConfig"] != null)
                    {
                        avatarSelectionViewConfig.LoadConfigration(json["avatarSelectionViewConfig"].AsObject);
                    }

                    if(json["avatarSelectionCellViewConfig"] != null)
                    {
                        avatarSelectionCellViewConfig.LoadConfigration(json["avatarSelectionCellViewConfig"].AsObject);
                    }

                    if(json["groupMemberCellViewConfig"] != null)
                    {
                        groupMemberCellViewConfig.LoadConfigration(json["groupMemberCellViewConfig"].AsObject);
                    }

                    if(json["searchGroupCellViewConfig"] != null)
                    {
                        searchGroupCellViewConfig.LoadConfigration(json["searchGroupCellViewConfig"].AsObject);
                    }

                    if(json["searchUserCellViewConfig"] != null)
                    {
                        searchUserCellViewConfig.LoadConfigration(json["searchUserCellViewConfig"].AsObject);
                    }
                }
            }
        }
    }
}
