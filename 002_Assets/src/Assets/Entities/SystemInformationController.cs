/*
 * Tells the player and the log about the state of the game: debug lines, server errors, and the
 * messages that stop or pause play (a new version is needed, the server is in maintenance, the
 * connection is lost, there is no internet, bundles must be downloaded first). A message shows as
 * a popup panel once the interface managers exist, and is only logged before that.
 */
using System;
using Assets.Arch.Events;
using Message;
using UnityEngine;

namespace Assets.Entities
{
    public static class SystemInformationController
    {
        public enum CommonErrors
        {
            UNKNOWN,
            SERVER_MESSAGE_BROCKEN,
            INTERNAL,
            ASSET_BUNDLE_BROCKEN
        }

        #region Popups

        /// <summary>
        /// Sets the base's title key and description fields directly instead of passing them
        /// through the base constructor.
        /// </summary>
        private class MessagePopupPanel : PopupPanelSimpleTextController
        {
            public MessagePopupPanel(string titleKey, string description) : base(null)
            {
                _titleKey = titleKey;
                _description = description;
            }
        }

        /// <summary>
        /// Adds one button whose callback the caller supplies; every callback given in this class
        /// closes the popup itself.
        /// </summary>
        private class QuestionPopupPanel : PopupPanelTextAndButton
        {
            public QuestionPopupPanel(string titleKey, string description, string buttonKey, EventDelegate buttonCallback)
                : base(null, buttonKey, buttonCallback)
            {
                _titleKey = titleKey;
                _description = description;
            }
        }

        /// <summary>
        /// True only when the interface manager, its controller and the controller's game object
        /// all exist; before that, messages are logged but not shown.
        /// </summary>
        private static bool IsInterfaceReady
        {
            get
            {
                var toolbox = MonoSingleton<Toolbox>.Instance;
                return toolbox.UserInterfacesManager != null && toolbox.UserInterfacesManagerController != null &&
                       toolbox.UserInterfacesManagerController.GameObject != null;
            }
        }

        private static void ShowMessage(string titleKey, string description)
        {
            // Logs before showing, so the message is kept even when no popup can appear.
            UnityEngine.Debug.LogWarning("[" + titleKey + "] " + description);
            if (IsInterfaceReady)
            {
                new MessagePopupPanel(titleKey, description).Instantiate();
            }
        }

        #endregion

        /// <summary>
        /// Defaults to a warning; pass false for a plain log line.
        /// </summary>
        public static void Debug(string message, bool isWarning = true)
        {
            if (isWarning)
            {
                UnityEngine.Debug.LogWarning(message);
            }
            else
            {
                UnityEngine.Debug.Log(message);
            }
        }

        public static void Error(MessageModule module, Enum error, string details = null)
        {
            // Empty or null details add nothing, so the line ends right after the error name; with
            // details "id 5" it ends in " id 5".
            UnityEngine.Debug.LogError("[" + module + "] " + error + (string.IsNullOrEmpty(details) ? string.Empty : " " + details));
        }

        public static void Error(MessageModule module, string details)
        {
            UnityEngine.Debug.LogError("[" + module + "] " + details);
        }

        /// <summary>
        /// Unlike Error, this also opens a popup, whose description is the name of the enum value.
        /// </summary>
        public static void Information(MessageModule module, Enum error, string details = null)
        {
            UnityEngine.Debug.Log("[" + module + "] " + error + (string.IsNullOrEmpty(details) ? string.Empty : " " + details));
            ShowMessage("information_title", error.ToString());
        }

        public static void NewVersion()
        {
            // Passes fixed keys as title and description.
            ShowMessage("new_version_title", "new_version_text");
        }

        public static void ServerMaintenance()
        {
            ShowMessage("server_maintenance_title", "server_maintenance_text");
        }

        /// <summary>
        /// The message stays until its button, which connects again; after the login the waiting queries are sent.
        /// </summary>
        public static void LostConnection()
        {
            UnityEngine.Debug.LogWarning("[lost_connection_title] lost_connection_text");
            if (IsInterfaceReady)
            {
                // Marks the next registered popup as a waiting one; the button callback dispatches
                // the goal event for the still active popup, then closes it, then reconnects, in
                // that order.
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.NextRegistratedUIWillBeTaskAccomplishWaiting = true;
                new QuestionPopupPanel("lost_connection_title", "lost_connection_text", "lost_connection_button",
                    new EventDelegate(() =>
                    {
                        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ActivePopupPanel));
                        MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ClosePopupPanel();
                        MonoSingleton<Toolbox>.Instance.OpenConnection();
                    })).Instantiate();
            }
        }

        public static void NoInternet(bool isInternetLost)
        {
            if (isInternetLost)
            {
                ShowMessage("no_internet_title", "no_internet_text");
            }
            else if (IsInterfaceReady)
            {
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ClosePopupPanel();
            }
        }

        public static void PurchaseFailed(string productId, string receipt)
        {
            UnityEngine.Debug.LogError("Purchase failed: " + productId + " " + receipt);
            // The popup description is the product id; the receipt goes only to the log.
            ShowMessage("purchase_failed_title", productId);
        }

        /// <summary>
        /// Asks the player to agree to download the bundles; the bundle loader waits for the answer.
        /// </summary>
        public static void DownloadWarning()
        {
            // Description is the requested bundle size in megabytes followed by " MB".
            var description = AssetBundleLoader.SizeOfRequestedBundlesMB + " MB";
            UnityEngine.Debug.LogWarning("[download_warning_title] " + description);
            if (IsInterfaceReady)
            {
                new QuestionPopupPanel("download_warning_title", description, "download_warning_button",
                    new EventDelegate(() =>
                    {
                        AssetBundleLoader.IsUserAgreedToDownloadBundles = true;
                        MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ClosePopupPanel();
                    })).Instantiate();
            }
            else
            {
                // With no interface to ask, agreement is given at once so loading does not wait.
                AssetBundleLoader.IsUserAgreedToDownloadBundles = true;
            }
        }
    }
}
