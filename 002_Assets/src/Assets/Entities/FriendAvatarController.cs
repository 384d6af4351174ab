/*
 * Creates and drives the avatar of a friendable item under a given parent object. The constructor
 * loads the prefab chosen by SettingsData.PrefabType. If the base Instantiate succeeds, the prefab
 * is added as a child, Fill is subscribed to the item's updates, the optional click callback is
 * wired, and the view is filled. Each update refills the view, replaces the community icon and
 * shifts the depth of widgets not shifted before. Destroy unlinks the events and removes the
 * avatar object before the base cleanup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Friend avatar controller.
    /// </summary>
    public class FriendAvatarController : Arch.Mvc.Controller
    {
        private GameObject _parentObject;
        private FriendAvatarView _view;
        private FriendAvatarController.SettingsData _settings;

        public enum PrefabType { FriendsDialog, SimpleLine };

        /// <summary>
        /// A non-null InteractiveCallback makes the avatar clickable; the whole object is passed to
        /// the view's SetView, and MinimalSorting is added to widget depths.
        /// </summary>
        public class SettingsData
        {
            public EventDelegate.Callback InteractiveCallback;
            public PrefabType PrefabType;
            public int NameLength;
            public int NameLabelWidth;
            public int MinimalSorting;

            /// <summary>
            /// With the defaults MinimalSorting is -1, so every avatar widget drops one depth step.
            /// </summary>
            public SettingsData(EventDelegate.Callback interactiveAction = null, 
                                PrefabType prefabType = PrefabType.FriendsDialog, 
                                int nameLength = -1,
                                int nameLabelWidth = -1,
                                int minimalSorting = -1)
            {
                InteractiveCallback = interactiveAction;
                PrefabType = prefabType;
                NameLength = nameLength;
                NameLabelWidth = nameLabelWidth;
                MinimalSorting = minimalSorting;
            }

            public bool IsInteractive { get { return InteractiveCallback != null; } }
        }

        /// <summary>
        /// Parts that SetPartsVisibility shows; the parameterless constructor hides all four, with
        /// the name hidden through the bool default.
        /// </summary>
        public class PartsVisibility
        {
            public bool IsLevelVisible;
            public bool IsNameVisible;
            public bool IsNeedsHelplVisible;
            public bool IsCommunityIconVisible;

            public PartsVisibility()
            {
                IsLevelVisible = false;
                IsNeedsHelplVisible = false;
                IsCommunityIconVisible = false;
            }

            public PartsVisibility(bool isLevelVisible, bool isNameVisible, bool isNeedsHelpVisible, bool isCommunityIconVisible)
            {
                IsLevelVisible = isLevelVisible;
                IsNameVisible = isNameVisible;
                IsNeedsHelplVisible = isNeedsHelpVisible;
                IsCommunityIconVisible = isCommunityIconVisible;
            }
        }

        private CommunityIconView _communityIcon;
        /// <summary>
        /// Remembers widgets whose depth was already shifted, so repeated Fill calls add
        /// MinimalSorting only once per widget.
        /// </summary>
        private readonly HashSet<UIWidget> _depthAdjustedWidgets = new HashSet<UIWidget>();

        public FriendAvatarController(FriendableItem item, GameObject parent, SettingsData settings) : base(item)
        {
            string prefabName = null;
            // An unmatched prefab type leaves prefabName null, which logs a debug message and
            // leaves Prefab unset.
            switch (settings.PrefabType)
            {
                case PrefabType.FriendsDialog:
                    prefabName = "FriendAvatar_FriendsDialog";
                    break;
                case PrefabType.SimpleLine:
                    prefabName = "FriendAvatar_SimpleLine";
                    break;
            }

            if (!string.IsNullOrEmpty(prefabName))
                Prefab = Resources.Load<GameObject>(prefabName);
            else
                SystemInformationController.Debug("Prefab for friend avatar not found! Type: " + settings.PrefabType);

            _parentObject = parent;
            _settings = settings;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            var item = Item as FriendableItem;

            GameObject = NGUITools.AddChild(_parentObject, Prefab); // Avatar visual
            _view = GameObject.GetComponent<FriendAvatarView>();

            // Without a callback, all child 2D colliders are disabled so the avatar gets no clicks
            // through them.
            if (!_settings.IsInteractive)
            {
                var cachedColliders = GameObject.GetComponentsInChildren<Collider2D>();
                for (var componentIndex = 0; cachedColliders != null && componentIndex < cachedColliders.Length; componentIndex++)
                {
                    cachedColliders[componentIndex].enabled = false;
                }
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            var item = Item as FriendableItem;
            // Fill runs again on each item update until UnLinkEvents removes it.
            item.OnUpdate.Add(Fill); // Item updating event

            if (_settings.IsInteractive && _view.Button != null)
            {
                _view.Button.onClick.Add(new EventDelegate(_settings.InteractiveCallback));
            }
        }

        /// <summary>
        /// LinkEvents reads _view.Button, so InstantiateController must run before it.
        /// </summary>
        public override bool  Instantiate()
        {
            bool isInstantiated = base.Instantiate();

            if (isInstantiated)
            {
                InstantiateController();
                LinkEvents();

                // Fill basics
                Fill();
            }

            return isInstantiated;
        }

        /// <summary>
        /// Fills item visual.
        /// </summary>
        private void Fill()
        {
            var item = Item as FriendableItem;

            if (_view != null)
            {
                _view.SetView(item, _settings);

                var isCommunityIconAvailable = item.CommunityIcon != null;
                _view.NoCommunityIcon.SetActive(!isCommunityIconAvailable);

                // Destroys the previous icon before making a new one, so repeated updates leave no
                // old icons behind.
                if (_communityIcon != null)
                    NGUITools.Destroy(_communityIcon.gameObject);

                if (isCommunityIconAvailable)
                    _communityIcon = item.CommunityIcon.CreateController(_view.CommunityPivot);
            }

            // Runs after the icon is created, so the icon's new widgets get the depth offset in
            // the same pass.
            SetComponetsDepth();
        }

        public void SetPartsVisibility(PartsVisibility visibilitySettings)
        {
            if (_view != null)
            {
                // Level
                _view.LevelContainer.SetActive(visibilitySettings.IsLevelVisible);

                // Name
                _view.NameContainer.SetActive(visibilitySettings.IsNameVisible);
                _view.CommunityPivot.gameObject.SetActive(visibilitySettings.IsCommunityIconVisible);

                // Needs help sign
                _view.NeedsHelpContainer.SetActive(visibilitySettings.IsNeedsHelplVisible);
            }

        }

        private void SetComponetsDepth()
        {
            if (GameObject != null)
            {
                var widgets = GameObject.GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; i++)
                {
                    // HashSet.Add returns false for widgets seen before; with MinimalSorting 20, a
                    // widget at depth 5 becomes 25 and stays 25 after later fills.
                    if (_depthAdjustedWidgets.Add(widgets[i]))
                        widgets[i].depth += _settings.MinimalSorting;
                }
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var item = Item as FriendableItem; // Item updating event
            item.OnUpdate.Remove(Fill);

            // Clear removes every click handler on the button, not only the one LinkEvents added.
            if (_view.Button != null)
                _view.Button.onClick.Clear();
        }

        public override void Destroy(Arch.Mvc.Item item = null)
        {
            // Events are unlinked before the object is destroyed, so the item stops calling Fill
            // on a removed view.
            UnLinkEvents();

            NGUITools.Destroy(GameObject);

            base.Destroy(item);
        }
    }
}
