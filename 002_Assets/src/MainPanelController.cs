/*
 * Builds and runs the main heads-up panel: it loads the "MainPanel" prefab, anchors it, creates
 * the side panels for the active game mode and wires their buttons and events.
 * InstantiateInterface is the entry point and runs these steps in order over several frames, since
 * each step reads what the one before it set up (View, the panel list, the resource maps). Two
 * maps built by SetLinksToPanels drive the rest: one gives each resource subtype the object that
 * collected items fly into, and one gives the panel to refresh when that resource changes. Above
 * panels form a stack laid out left to right from the experience panel. The stack is shifted when
 * a member hides, and ReverseBehavior panels close while the stack has members and reopen once it
 * empties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Entities;
using Assets.GUIUtils;
using UnityEngine;

public class MainPanelController : Controller
{
    /// <summary>
    /// Pixel offsets for each edge of the panel anchor, applied by Resize; a negative Right, as in
    /// the IPhoneX entry, pulls the right edge inward.
    /// </summary>
    private class OffsetData
    {
        public float Left;
        public float Bottom;
        public float Right;
        public float Top;

        public OffsetData(float left, float bottom, float right, float top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        } 
    }

    /// <summary>
    /// Resource subtype to the target object that collect animations fly into; filled by
    /// SetLinksToPanels.
    /// </summary>
    public Dictionary<ResourceSubtypes, GameObject> CollectingResourcesPanels;
    /// <summary>
    /// Resource subtype to the panel whose Update shows its new count; subtypes with no entry are
    /// skipped by UpdateComplexResourcePanel.
    /// </summary>
    public Dictionary<ResourceSubtypes, OverlayPanelsController> PanelsForUpdatesData;

    private enum SpecialDeviceType
    {
        _Common = 0, IPhoneX = 1
    }
    /// <summary>
    /// Anchor offsets per device type, read by Resize.
    /// </summary>
    private Dictionary<SpecialDeviceType, OffsetData> _offsetsForSpecialResolutions;

    #region Parameters
    /// <summary>
    /// Only loads the prefab and sets up the stack and offset table; the scene objects are made
    /// later by InstantiateController through InstantiateInterface.
    /// </summary>
    public MainPanelController(MainPanelItem item)
        : base(item)
    {
        Prefab = Resources.Load<GameObject>("MainPanel");
        _abovePanelsStack = new List<OverlayAbovePanelController>();
        _offsetsForSpecialResolutions =
            new Dictionary<SpecialDeviceType, OffsetData>
            {
                {SpecialDeviceType._Common, new OffsetData(left: 0, bottom: 0, right: 0, top: 0)},
                {SpecialDeviceType.IPhoneX, new OffsetData(left: 60, bottom: 32, right: -60, top: 0)}
            };
    }

    public MainPanelView View;
    public MainPanelBuyOfferController BuyOfferController;
    public ShopController ShopPanel { get; set; }
    public ElementsPanelController ElementsPanel { get; set; }
    public ExpiriencePanelController ExpiriencePanel { get; set; }
    public SiloPanelController SiloPanel { get; set; }
    public BarnPanelController BarnPanel { get; set; }
    public VisitingFriendPanelController VisitingFriendPanel { get; set; }
    public QuestPanelController QuestPanel { get; set; }

    /// <summary>
    /// Every side panel made by InstantiatePanels, in creation order; stays null until then, so the
    /// loops over it here (closing, updating, linking, Destroy, HasOpenedPanel) need
    /// InstantiatePanels to have run first.
    /// </summary>
    private List<OverlayPanelsController> _allTogglingPanels;
    /// <summary>
    /// Above panels now shown, left to right; index 0 sits next to the experience panel.
    /// </summary>
    private List<OverlayAbovePanelController> _abovePanelsStack;

    /// <summary>
    /// Collect animation views, each looked up the first time its Animate method runs and cached
    /// after that.
    /// </summary>
    private CollectInHUDAnimationView _coinCollectAnimationView;
    private CollectInHUDAnimationView _crystalCollectAnimationView;
    private CollectInHUDAnimationView _experienceCollectAnimationView;
    private CollectInHUDAnimationView _elementCollectAnimationView;
    private CollectInHUDAnimationView _barnCollectAnimationView;
    private CollectInHUDAnimationView _siloCollectAnimationView;

    #endregion
    /// <summary>
    /// Raised by MakeFocused before any dialog opens from a HUD button.
    /// </summary>
    public event Action<Assets.Arch.Events.Event> OnFocus;


    #region Methods

    /// <summary>
    /// Adds the prefab under the UI root at local origin and takes its MainPanelView. The
    /// controller's GameObject is the view's ResizableMainPanel, not the prefab root. If the view
    /// is missing, it only logs and View stays null, and the later steps that read View then have
    /// nothing to work on.
    /// </summary>
    public override void InstantiateController()
    {
        var instance = NGUITools.AddChild(Toolbox.Instance.UIRoot.gameObject, Prefab);
        instance.transform.localPosition = Vector3.zero;
        View = instance.GetComponent<MainPanelView>();
        if (View != null)
        {
            GameObject = View.ResizableMainPanel.gameObject;
            InitialFill();
        }
        else
        {
            SystemInformationController.Debug("MainPanel view script not found", false);
        }
    }

    /// <summary>
    /// Sets the friends badge from the friends manager's current notification state.
    /// </summary>
    void InitialFill()
    {
        SetFriendsButtonState(Toolbox.Instance.FriendsManager.NeedToShowNotifications());
    }

    /// <summary>
    /// Makes the panels for the active modes and records them in _allTogglingPanels. The shop,
    /// experience, silo and barn panels come only in normal mode, the visiting-friend panel only in
    /// friend mode, and the elements and quest panels in every mode. Panels left unmade stay null,
    /// which is why SetLinksToPanels checks each one.
    /// </summary>
    private void InstantiatePanels()
    {
        _allTogglingPanels = new List<OverlayPanelsController>();

        if (Toolbox.Instance.isNormalModeActive)
        {
            ShopPanel = new ShopController();
            ShopPanel.Instantiate();
            ShopPanel.UIPanel.SetAnchor(View.ResizableMainPanel.gameObject, 0, 0, 0, 0);
            _allTogglingPanels.Add(ShopPanel);

            var shopContents = ShopPanel.GameObject.GetComponentsInChildren<UIWidget>();
            foreach (var shopContent in shopContents)
                shopContent.Update(); //due to shop scroller initialization

            // Places the shop button and shop panel once the widgets above have updated.
            var shopTabsLinkContent = ShopPanel.GameObject.GetComponent<ShopTabsLinkContent>();
            shopTabsLinkContent.ShopButton.GetComponent<SetPositionObject>().SetPosition();
            shopTabsLinkContent.ShopPanel.GetComponent<SetPositionObject>().SetPosition();

            ExpiriencePanel = new ExpiriencePanelController();
            ExpiriencePanel.Instantiate();
            _allTogglingPanels.Add(ExpiriencePanel);
            // Pins the experience panel to the view's pivot point; the above-panel stack is laid
            // out from this panel.
            ExpiriencePanel.GameObject.AddComponent<SetPositionObject>();
            ExpiriencePanel.GameObject.GetComponent<SetPositionObject>().AnchorObject =
                View.ExpiriencePivotPoint.gameObject;
            ExpiriencePanel.GameObject.GetComponent<SetPositionObject>().SetPosition();

            SiloPanel = new SiloPanelController();
            SiloPanel.Instantiate();
            _allTogglingPanels.Add(SiloPanel);

            BarnPanel = new BarnPanelController();
            BarnPanel.Instantiate();
            _allTogglingPanels.Add(BarnPanel);
        }

        if (Toolbox.Instance.isFriendModeActive)
        {
            VisitingFriendPanel = new VisitingFriendPanelController(Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend);
            VisitingFriendPanel.Instantiate();
            VisitingFriendPanel.UIPanel.SetAnchor(View.ResizableMainPanel.gameObject, 0, 0, 0, 0);

            _allTogglingPanels.Add(VisitingFriendPanel);
        }

        ElementsPanel = new ElementsPanelController();
        ElementsPanel.Instantiate();
        ElementsPanel.UIPanel.SetAnchor(View.ResizableMainPanel.gameObject, 0, 0, 0, 0);

        _allTogglingPanels.Add(ElementsPanel);

        QuestPanel = new QuestPanelController();
        QuestPanel.Instantiate();
        QuestPanel.UIPanel.SetAnchor(View.ResizableMainPanel.gameObject, 0, 0, 0, 0);
        _allTogglingPanels.Add(QuestPanel);
    }

    /// <summary>
    /// Fills both resource maps from the panels that exist. Dictionary.Add throws on a duplicate
    /// key, so each subtype must be added at most once per branch. Outside friend mode the silo,
    /// barn and experience targets apply; in friend mode every listed subtype flies into the
    /// visiting-friend panel, which is used there without a null check because InstantiatePanels
    /// makes it in that mode.
    /// </summary>
    private void SetLinksToPanels()
    {
        // Money and crystals go into the view's fixed panels; all element subtypes share the
        // elements panel's single target.
        CollectingResourcesPanels = new Dictionary<ResourceSubtypes, GameObject>();
        if (View.MoneyPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.MONEY_RESOURCE, View.MoneyPanel.FlyObjectInto.gameObject);
        if (View.CrystalsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.CRYSTAL_RESOURCE, View.CrystalsPanel.FlyObjectInto.gameObject);
        if (ElementsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.ELEMENT_CORN_RESOURCE,
                ElementsPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        if (ElementsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.ELEMENT_WHEAT_RESOURCE,
                ElementsPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        if (ElementsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.ELEMENT_SUGAR_RESOURCE,
                ElementsPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        if (ElementsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.ELEMENT_WHEAT_FLOUR_RESOURCE,
                ElementsPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        if (ElementsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.ELEMENT_CORN_FLOUR_RESOURCE,
                ElementsPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        if (ElementsPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.ELEMENT_HOPS_RESOURCE,
                ElementsPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);


        if (!Toolbox.Instance.isFriendModeActive)
        {
            if (SiloPanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.WHEAT_RESOURCE, SiloPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (SiloPanel != null)
            CollectingResourcesPanels.Add(ResourceSubtypes.CORN_RESOURCE, SiloPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (BarnPanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.YEAST_RESOURCE, BarnPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (BarnPanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.CALCIUM_RESOURCE, BarnPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (BarnPanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.HOPS_RESOURCE, BarnPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (ExpiriencePanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.EXPERIENCE_RESOURCE,
                    ExpiriencePanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);

            if (ExpiriencePanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.PLAYER_EXPERIENCE_RESOURCE,
                    ExpiriencePanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (SiloPanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.WHEAT_SACK_RESOURCE,
                    SiloPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            if (BarnPanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.CORN_SACK_RESOURCE,
                    BarnPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);

            if (ExpiriencePanel != null)
                CollectingResourcesPanels.Add(ResourceSubtypes.TOCARD_EXPERIENCE_RESOURCE,
                    ExpiriencePanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        }
        else
        {
            CollectingResourcesPanels.Add(ResourceSubtypes.CORN_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.WHEAT_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.YEAST_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.WHEAT_SACK_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.CORN_SACK_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.HOPS_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.EXPERIENCE_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.PLAYER_EXPERIENCE_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
            CollectingResourcesPanels.Add(ResourceSubtypes.CALCIUM_RESOURCE, VisitingFriendPanel.FlyObjectsToScript.ObjectToFlyInto.gameObject);
        }

        // Fewer subtypes get an update panel than a fly target; for example CALCIUM_RESOURCE has a
        // target but no entry here, so a change to it refreshes nothing through this map.
        PanelsForUpdatesData = new Dictionary<ResourceSubtypes, OverlayPanelsController>();
        if (ElementsPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.ELEMENT_CORN_RESOURCE, ElementsPanel);
        if (ElementsPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.ELEMENT_SUGAR_RESOURCE, ElementsPanel);
        if (ElementsPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.ELEMENT_WHEAT_RESOURCE, ElementsPanel);
        if (ElementsPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.ELEMENT_WHEAT_FLOUR_RESOURCE, ElementsPanel);
        if (ElementsPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.ELEMENT_CORN_FLOUR_RESOURCE, ElementsPanel);
        if (ElementsPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.ELEMENT_HOPS_RESOURCE, ElementsPanel);

        if (!Toolbox.Instance.isFriendModeActive)
        {
            if (SiloPanel != null)
                PanelsForUpdatesData.Add(ResourceSubtypes.WHEAT_RESOURCE, SiloPanel);
            if (SiloPanel != null)
            PanelsForUpdatesData.Add(ResourceSubtypes.CORN_RESOURCE, SiloPanel);
            if (BarnPanel != null)
                PanelsForUpdatesData.Add(ResourceSubtypes.YEAST_RESOURCE, BarnPanel);
            if (BarnPanel != null)
                PanelsForUpdatesData.Add(ResourceSubtypes.HOPS_RESOURCE, BarnPanel);
            if (ExpiriencePanel != null)
                PanelsForUpdatesData.Add(ResourceSubtypes.EXPERIENCE_RESOURCE, ExpiriencePanel);
        }
        else
        {
            if (VisitingFriendPanel != null) PanelsForUpdatesData.Add(ResourceSubtypes.EXPERIENCE_RESOURCE, VisitingFriendPanel);
        }
    }

    /// <summary>
    /// Shows the current coin and crystal counts; every other panel is refreshed by
    /// UpdateAllPanelsCoroutine.
    /// </summary>
    private void FillResourceLabels()
    {
        UpdateComplexResourcePanel(ResourceSubtypes.MONEY_RESOURCE);
        UpdateComplexResourcePanel(ResourceSubtypes.CRYSTAL_RESOURCE);
    }

    #region links events methods

    /// <summary>
    /// Runs the setup steps in a fixed order, yielding one frame between most of them. View must
    /// exist before Resize and InstantiatePanels, the panel list before LinkEvents, and the panels
    /// before SetLinksToPanels builds the maps that later updates read. The panel refresh is
    /// started as a separate coroutine on Toolbox, so it runs on its own frames after this point.
    /// </summary>
    public IEnumerator InstantiateInterface()
    {
        InstantiateController();
        Resize();
        InstantiatePanels();
        yield return null;
        LinkEvents();
        yield return null;
        SetLinksToPanels();
        yield return null;
        FillResourceLabels();
        yield return null;
        Toolbox.Instance.StartCoroutine(UpdateAllPanelsCoroutine());
        yield return null;
        HideAllAbovePanels();
        yield return null;
        InstatiateBuyOfferController();
        yield return null;
    }

    /// <summary>
    /// Anchors the resizable panel to the view's edges plus the offsets for the current device
    /// type. currentDevice is always _Common here, whose offsets are all zero, so the panel fills
    /// the view. With the IPhoneX entry the left edge would sit 60 in, the bottom 32 up and the
    /// right 60 in. The float offsets are cast to int and truncated.
    /// </summary>
    void Resize()
    {
        if (View != null)
        {
            var currentDevice = SpecialDeviceType._Common;
            OffsetData data;
            if (_offsetsForSpecialResolutions.TryGetValue(currentDevice, out data))
            {
                // NGUI SetAnchor arguments in pairs: left (relative 0 plus offset), bottom (0 plus
                // offset), right (1 plus offset), top (1 plus offset).
                View.ResizableMainPanel.SetAnchor(
                View.gameObject,
                0,
                (int)data.Left,
                0,
                (int)data.Bottom,

                1,
                (int)data.Right,
                1,
                (int)data.Top);
            }
            else
                SystemInformationController.Debug("Data for device type " + currentDevice + " not found. HUD can't be anchored!");
        }
    }

    /// <summary>
    /// Makes the buy-offer controller on the first call; later calls refill the one that exists.
    /// </summary>
    private void InstatiateBuyOfferController()
    {
        if (BuyOfferController == null)
        {
            BuyOfferController = new MainPanelBuyOfferController(View.BuyOfferPanel);
        }
        else
            BuyOfferController.Fill();
    }
    /// <summary>
    /// Hooks the HUD buttons, the panel buttons and the friends notification. Each click handler
    /// plays the click sound and calls MakeFocused before opening its dialog. The Kongregate button
    /// does neither and only opens the window.
    /// </summary>
    public override void LinkEvents()
    {
        base.LinkEvents();
        if (View == null)
        {
            SystemInformationController.Debug("MainPanelView not found on prefab", false);
        }
        //Currencys
        View.MoneyPanel.BuyThisResource.onClick.Add(new EventDelegate(delegate
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            MakeFocused();
            Toolbox.Instance.RequirementsManager.ShowDialogBuyCurrency(BuyCurrencyDialogItem.Mode.Coins);
        }));
        View.CrystalsPanel.BuyThisResource.onClick.Add(new EventDelegate(delegate
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            MakeFocused();
            Toolbox.Instance.RequirementsManager.ShowDialogBuyCurrency(BuyCurrencyDialogItem.Mode.Crystals);
        }));
        //Chat
        EventDelegate.Add(View.ChatButton.onClick, delegate
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            MakeFocused();
            Toolbox.Instance.ChatManager.Show();
        });
        //Options
        EventDelegate.Add(View.SettingsButton.onClick, delegate
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            MakeFocused();

            var settingsController = SettingsDialogController.CreateDialog(this);
            settingsController.SetActiveTab(SettingsDialogController.Tabs.Options);
            settingsController.Instantiate();
        });
        //Friends
        EventDelegate.Add(View.KongregateButton.onClick, delegate
        {
            Toolbox.Instance.AllSocialNetworksManager.KongregateManager.API.Mobile.OpenKongregateWindow();
        });
        EventDelegate.Add(View.FriendsDialogButton.onClick, delegate
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            MakeFocused();
            var friendsDialog = FriendsDialogController.CreateDialog(new FriendsDialogItem(), this);
            friendsDialog.Instantiate();
        });

        // Every panel links its own toggle button. Above panels also report hiding, so the stack
        // can close the gap they leave.
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            var currentPanel = _allTogglingPanels[i];
            currentPanel.LinkButtonToPanel();
            if (currentPanel is OverlayAbovePanelController)
                (currentPanel as OverlayAbovePanelController).OnPanelWasHidden += SomeAbovePanelWasHided;
        }
        // Paired with the unsubscribe in UnLinkEvents.
        if (Toolbox.Instance.FriendsManager != null)
        {
            Toolbox.Instance.FriendsManager.OnNotifyThatSomethingImportantHappend += SetFriendsButtonState;
        }
    }

    /// <summary>
    /// Closes each panel that can be closed the regular way. Above panels close only when
    /// isClosingAbovePanels is true. For example, with false the shop closes but an above panel
    /// stays open, and a panel flagged CanNotBeClosedRegularWay is never closed here.
    /// </summary>
    public void CloseAllPanels(bool isClosingAbovePanels = true)
    {
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            var overlayPanelsController = _allTogglingPanels[i];
            if (!overlayPanelsController.CanNotBeClosedRegularWay && !(overlayPanelsController is OverlayAbovePanelController)
                || (!overlayPanelsController.CanNotBeClosedRegularWay && overlayPanelsController is OverlayAbovePanelController && isClosingAbovePanels))
                overlayPanelsController.ClosePanel();
        }
    }

    /// <summary>
    /// Hides every regular-closable above panel at startup so the stack starts empty.
    /// </summary>
    void HideAllAbovePanels()
    {
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            var currentPanel = _allTogglingPanels[i];
            if (currentPanel is OverlayAbovePanelController && !currentPanel.CanNotBeClosedRegularWay)
                (currentPanel as OverlayAbovePanelController).MakeInvisible();
        }
    }

    /// <summary>
    /// If the panel is already stacked, only its closing timer restarts. Otherwise it is placed to
    /// the right of the last stacked panel, or of the experience panel when the stack is empty,
    /// then appended and opened. A null panel not in the stack does nothing. The ReverseBehavior
    /// panels are closed in every case.
    /// </summary>
    public void ShowAbovePanel(OverlayAbovePanelController panelToShow)
    {
        if (_abovePanelsStack.Contains(panelToShow))
        {
            panelToShow.UpdateClosingTimer();
        }
        else if (panelToShow != null)
        {
            var previousPanel = _abovePanelsStack.Count > 0 ? _abovePanelsStack.Last() : ExpiriencePanel;
            var newPosition = CalculatePositionForNewAbovePanelInStack(previousPanel, panelToShow);
            _abovePanelsStack.Add(panelToShow);
            panelToShow.GameObject.transform.localPosition = newPosition;

            panelToShow.OpenPanel();
        }
        CloseReverseBehaviorPanel();
    }

    /// <summary>
    /// Horizontal distance between the two panels' positions so the new one sits flush to the right
    /// of the previous one. Each side adds half the view width, corrected by the clip-region x.
    /// Example: previous width 200 and clip x 10 give 90, and new width 100 and clip x -5 give 45,
    /// so the offset is (135, 0, 0). y and z are forced to zero.
    /// </summary>
    private Vector3 FindOffsetForAbovePanel(OverlayAbovePanelController previousPanel, OverlayAbovePanelController panelToShow)
    {
        var sizeOfPreviousPanel = previousPanel.UIPanel.GetViewSize().ToVector3();
        var sizeOfPanelToShow = panelToShow.UIPanel.GetViewSize().ToVector3();
        var clipOfPreviousPanel = new Vector3(previousPanel.UIPanel.baseClipRegion.x, previousPanel.UIPanel.baseClipRegion.y);
        var clipOfPanelToShow = new Vector3(panelToShow.UIPanel.baseClipRegion.x, panelToShow.UIPanel.baseClipRegion.y);
        sizeOfPreviousPanel.y = 0;
        sizeOfPanelToShow.y = 0;
        var offsetOfPrevious = sizeOfPreviousPanel / 2 - clipOfPreviousPanel;
        var offsetOfPanelToShow = sizeOfPanelToShow / 2 + clipOfPanelToShow;
        var offsetForNewPanel = offsetOfPrevious + offsetOfPanelToShow;
        offsetForNewPanel.z = 0;
        offsetForNewPanel.y = 0;
        return offsetForNewPanel;
    }

    /// <summary>
    /// Result is in the previous panel's local space, used to set localPosition of the new panel.
    /// </summary>
    private Vector3 CalculatePositionForNewAbovePanelInStack(OverlayAbovePanelController previousPanel, OverlayAbovePanelController panelToShow)
    {
        var offsetForNewPanel = FindOffsetForAbovePanel(previousPanel, panelToShow);
        var newPosition = previousPanel.GameObject.transform.localPosition + offsetForNewPanel;
        return newPosition;
    }

    /// <summary>
    /// World position where a stacked panel belongs, found by chaining offsets from the experience
    /// pivot: experience panel to stack[0], stack[0] to stack[1], up to this panel. The do-while
    /// runs index+1 times, and each UI offset is scaled by the UI root's x scale into world units.
    /// A panel not in the stack gets the pivot position itself.
    /// </summary>
    private Vector3 FindOffsetForAbovePanelInStack(OverlayAbovePanelController panel)
    {
        var indexOfPanel = _abovePanelsStack.IndexOf(panel);
        var returningPosition = View.ExpiriencePivotPoint.position;
        returningPosition.z = 0;
        if (indexOfPanel >= 0)
        {
            var currentIndex = -1;
            do
            {
                var firstPanel = currentIndex >= 0 ? _abovePanelsStack[currentIndex] : ExpiriencePanel;
                var secondPanel = _abovePanelsStack[currentIndex + 1];
                returningPosition += FindOffsetForAbovePanel(firstPanel, secondPanel) * Toolbox.Instance.UIRoot.transform.localScale.x;
                currentIndex++;
            } while (currentIndex < indexOfPanel);
        }
        return returningPosition;
    }

    /// <summary>
    /// Removes a hidden panel from the stack and slides the panels after it left by its width, in
    /// world units. A non-null panel not in the stack is ignored. Once the stack is empty, the
    /// ReverseBehavior panels reopen, undoing the close done in ShowAbovePanel.
    /// </summary>
    private void SomeAbovePanelWasHided(OverlayAbovePanelController panel)
    {
        var deltaMoving = new Vector3(panel.UIPanel.width * Toolbox.Instance.UIRoot.transform.localScale.x, 0, 0);
        var indexOfPanel = _abovePanelsStack.IndexOf(panel);
        if (indexOfPanel >= 0)
        {
            _abovePanelsStack.Remove(panel);
            MoveAbovePanelsStackLeft(indexOfPanel, deltaMoving);
        }
        else if (panel == null)
            throw new Exception("Panel not found in stack!");

        if (_abovePanelsStack.Count == 0)
            OpenReverseBehaviorPanel();
    }

    /// <summary>
    /// Shifts the panels from the given index on, which after the removal starts with the panel
    /// that followed the hidden one. The loop stops at the first panel that cannot be moved,
    /// leaving it and all later panels in place. Each panel goes to whichever is further left of
    /// its chained stack position and its current position minus the delta. For example, x 5.0 with
    /// delta 1.2 gives 3.8, and a chained position of 3.5 wins.
    /// </summary>
    private void MoveAbovePanelsStackLeft(int panelStartMovingNumberInStack, Vector3 deltaMoving)
    {
        if (panelStartMovingNumberInStack < _abovePanelsStack.Count)
        {
            for (var i = panelStartMovingNumberInStack; (i < _abovePanelsStack.Count && _abovePanelsStack[i].PanelCanBeMovedInStack); i++)
            {
                var currentPanel = _abovePanelsStack[i];
                var newPosition = FindOffsetForAbovePanelInStack(currentPanel);
                var previousPosition = currentPanel.GameObject.transform.position;
                var movingPosition = previousPosition - deltaMoving;
                currentPanel.MoveToPoint(newPosition.x < movingPosition.x ? newPosition : movingPosition);
            }
        }
    }
    #endregion

    #region methods for changing values panel
    /// <summary>
    /// Refreshes the panel for the resource's GenesisType subtype.
    /// </summary>
    public void UpdateResourcePanel(ResourceType type)
    {
        UpdateComplexResourcePanel(type.GenesisType);
    }

    /// <summary>
    /// Coins and crystals have no panel controller, so their labels are set directly from the
    /// player's counts. Any other subtype refreshes its mapped panel, and an unmapped one does
    /// nothing. PanelsForUpdatesData must already be built by SetLinksToPanels.
    /// </summary>
    public void UpdateComplexResourcePanel(ResourceSubtypes ResourceSubtypes)
    {
        switch (ResourceSubtypes)
        {
            case ResourceSubtypes.CRYSTAL_RESOURCE:
                UpdatePanelThatHasNotController(Toolbox.Instance.OverlayMainPanel.View.CrystalsPanel.CountLabel, Toolbox.Instance.AdminData.ResourceTypes.CrystallsType);
                break;
            case ResourceSubtypes.MONEY_RESOURCE:
                UpdatePanelThatHasNotController(Toolbox.Instance.OverlayMainPanel.View.MoneyPanel.CountLabel, Toolbox.Instance.AdminData.ResourceTypes.CoinsType);
                break;
            default:
                OverlayPanelsController panel;
                if (PanelsForUpdatesData.TryGetValue(ResourceSubtypes, out panel))
                    panel.Update();
                break;
        }
    }

    /// <summary>
    /// A null label skips the text update; the resource item is still looked up.
    /// </summary>
    private void UpdatePanelThatHasNotController(UILabel labelToChangeText, ResourceType resourceType)
    {
        var resourceItem = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(resourceType);
        if (labelToChangeText != null)
            labelToChangeText.text = resourceItem.Count.ToString();
    }

    /// <summary>
    /// Refreshes one panel per frame in list order, then sets it to the open or closed position
    /// that matches its current IsOpen state.
    /// </summary>
    private IEnumerator UpdateAllPanelsCoroutine()
    {
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            var currentPanel = _allTogglingPanels[i];
            currentPanel.Update();
            currentPanel.SetOpenOrClosePosition(currentPanel.IsOpen);

            yield return null;
        }
    }

    /// <summary>
    /// Refreshes every stacked panel and reopens those that can be closed the regular way.
    /// </summary>
    public void UpdateAbovePanelsStack()
    {
        for (var i = 0; i < _abovePanelsStack.Count; i++)
        {
            var currentPanel = _abovePanelsStack[i];
            currentPanel.Update();
            if (!currentPanel.CanNotBeClosedRegularWay)
                currentPanel.OpenPanel();
        }
    }
    #endregion

    #region methods for animation
    /// <summary>
    /// Chooses the HUD target to animate from the resource's subtype. The groups match the fly
    /// targets in SetLinksToPanels: for example CORN_SACK_RESOURCE goes to the barn and
    /// WHEAT_SACK_RESOURCE to the silo. A subtype outside every group is only logged.
    /// </summary>
    public void AnimateAddResource(ResourceType resourceType)
    {
        if (resourceType.GenesisType == ResourceSubtypes.MONEY_RESOURCE)
        {
            AnimateAddMoney();
        }

        else if (resourceType.GenesisType == ResourceSubtypes.CRYSTAL_RESOURCE)
        {
            AnimateAddCrystal();
        }

        else if (resourceType.GenesisType == ResourceSubtypes.EXPERIENCE_RESOURCE || resourceType.GenesisType == ResourceSubtypes.PLAYER_EXPERIENCE_RESOURCE)
        {
            AnimateAddExperience();
        }

        else if (resourceType.GenesisType == ResourceSubtypes.ELEMENT_CORN_RESOURCE || resourceType.GenesisType == ResourceSubtypes.ELEMENT_HOPS_RESOURCE 
            || resourceType.GenesisType == ResourceSubtypes.ELEMENT_SUGAR_RESOURCE || resourceType.GenesisType == ResourceSubtypes.ELEMENT_WHEAT_RESOURCE || resourceType.GenesisType == ResourceSubtypes.ELEMENT_CORN_FLOUR_RESOURCE || resourceType.GenesisType == ResourceSubtypes.ELEMENT_WHEAT_FLOUR_RESOURCE)
        {
            AnimateAddElement();
        }

        else if (resourceType.GenesisType == ResourceSubtypes.HOPS_RESOURCE || resourceType.GenesisType == ResourceSubtypes.YEAST_RESOURCE || resourceType.GenesisType == ResourceSubtypes.CALCIUM_RESOURCE || resourceType.GenesisType == ResourceSubtypes.CORN_SACK_RESOURCE)
        {
            AnimateAddToBarn();
        }

        else if (resourceType.GenesisType == ResourceSubtypes.WHEAT_RESOURCE || resourceType.GenesisType == ResourceSubtypes.CORN_RESOURCE || resourceType.GenesisType == ResourceSubtypes.WHEAT_SACK_RESOURCE)
        {
            AnimateAddToSilo();
        }
        else
        {
            Debug.Log(resourceType.GenesisType + " does not have animation add resource");
        }
    }

    /// <summary>
    /// Looks up the coin animation view on first use and caches it.
    /// </summary>
    private void AnimateAddMoney()
    {
        if (_coinCollectAnimationView == null)
        {
            _coinCollectAnimationView = View.MoneyPanel.GetComponent<MainPanelStaticPanelView>().FlyObjectInto.gameObject.GetComponent<CollectInHUDAnimationView>();
        }
        _coinCollectAnimationView.BeginAnimate();
    }

    private void AnimateAddCrystal()
    {
        if (_crystalCollectAnimationView == null)
        {
            _crystalCollectAnimationView = View.CrystalsPanel.GetComponent<MainPanelStaticPanelView>().FlyObjectInto.gameObject.GetComponent<CollectInHUDAnimationView>();
        }
        _crystalCollectAnimationView.BeginAnimate();
    }

    /// <summary>
    /// The experience, element, barn and silo views come from the first matching child of their
    /// panel, so these need that panel to exist in the current mode.
    /// </summary>
    private void AnimateAddExperience()
    {
        if (_experienceCollectAnimationView == null)
        {
            _experienceCollectAnimationView = ExpiriencePanel.GameObject.GetComponentInChildren<CollectInHUDAnimationView>();
        }
        _experienceCollectAnimationView.BeginAnimate();
    }

    private void AnimateAddElement()
    {
        if (_elementCollectAnimationView == null)
        {
            _elementCollectAnimationView = ElementsPanel.GameObject.GetComponentInChildren<CollectInHUDAnimationView>();
        }
        _elementCollectAnimationView.BeginAnimate();
    }

    private void AnimateAddToBarn()
    {
        if (_barnCollectAnimationView == null)
        {
            _barnCollectAnimationView = BarnPanel.GameObject.GetComponentInChildren<CollectInHUDAnimationView>();
        }
        _barnCollectAnimationView.BeginAnimate();
    }

    private void AnimateAddToSilo()
    {
        if (_siloCollectAnimationView == null)
        {
            _siloCollectAnimationView = SiloPanel.GameObject.GetComponentInChildren<CollectInHUDAnimationView>();
        }
        _siloCollectAnimationView.BeginAnimate();
    }


    #endregion

    #region panels-depend notifies
    /// <summary>
    /// Shows or hides the friends button's notification badge; also called back by the friends
    /// manager.
    /// </summary>
    void SetFriendsButtonState(bool isNotified)
    {
        View.FriendsButtonView.NotificationObject.SetActive(isNotified);
    }

    /// <summary>
    /// Chat is shown from player level 5 up; at level 4 the button is hidden.
    /// </summary>
    public void SetChatButtonState()
    {
        View.ChatButton.gameObject.SetActive(Toolbox.Instance.PlayerObserverData.PlayerData.Level >= 5);
    }
    #endregion

    #region events for building mechanic

    /// <summary>
    /// True when any panel other than an above panel is open; open above panels never count.
    /// </summary>
    public bool HasOpenedPanel
    {
        get
        {
            bool returningValue = false;
            for (int i = 0; i < _allTogglingPanels.Count; i++)
            {
                returningValue |= _allTogglingPanels[i].IsOpen && !(_allTogglingPanels[i] is OverlayAbovePanelController);
            }
            return returningValue;
        }
    }

    #endregion

    /// <summary>
    /// True if the requirements manager's additional queue holds any resource subtype mapped to
    /// this panel in PanelsForUpdatesData. The Keys and Values lists come from the same dictionary,
    /// so index i pairs a subtype with its own panel. For the barn outside friend mode, only
    /// YEAST_RESOURCE and HOPS_RESOURCE are checked.
    /// </summary>
    public bool HaveSomeObjectsFlyingToPanel(OverlayAbovePanelController panelToVerify)
    {
        bool returningValue = false;
        List<ResourceSubtypes> keysColl = PanelsForUpdatesData.Keys.ToList();
        List<OverlayPanelsController> values = PanelsForUpdatesData.Values.ToList();

        for (int i = 0; i < PanelsForUpdatesData.Count; i++)
        {
            ResourceSubtypes ResourceSubtypes = keysColl[i];
            OverlayPanelsController panel = values[i];
            if (panel == panelToVerify)
            {
                returningValue |= Toolbox.Instance.RequirementsManager.IsAdditionalQueueContainsResourceOfType(new List<ResourceSubtypes>() { ResourceSubtypes });
            }
        }
        return returningValue;
    }

    #region end field events

    public override void UnLinkEvents()
    {
        base.UnLinkEvents();
        if (Toolbox.Instance.FriendsManager != null)
        {
            Toolbox.Instance.FriendsManager.OnNotifyThatSomethingImportantHappend -= SetFriendsButtonState;
        }
    }

    /// <summary>
    /// Unlinks events first, then tears down the buy-offer controller, every panel and the
    /// resizable panel object before the base cleanup.
    /// </summary>
    public override void Destroy(Item item = null)
    {
        UnLinkEvents();
        if (BuyOfferController != null)
            BuyOfferController.Destroy();
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            var overlayPanelsController = _allTogglingPanels[i];
            if (overlayPanelsController != null) 
                overlayPanelsController.Destroy();
        }
        if (GameObject != null)
            UnityEngine.Object.Destroy(GameObject);
        base.Destroy(item);
    }


    /// <summary>
    /// ReverseBehavior panels close while any above panel is shown; called from ShowAbovePanel.
    /// </summary>
    private void CloseReverseBehaviorPanel()
    {
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            if (_allTogglingPanels[i].ReverseBehavior)
                _allTogglingPanels[i].ClosePanel();
        }
    }

    /// <summary>
    /// Reopens ReverseBehavior panels; called when the above stack empties.
    /// </summary>
    private void OpenReverseBehaviorPanel()
    {
        for (var i = 0; i < _allTogglingPanels.Count; i++)
        {
            if (_allTogglingPanels[i].ReverseBehavior)
                _allTogglingPanels[i].OpenPanel();
        }
    }
    #endregion

    /// <summary>
    /// Raises OnFocus with a null event, so handlers get no event data.
    /// </summary>
    public void MakeFocused()
    {
        if(OnFocus!=null)OnFocus(null);
    }
    #endregion
}
