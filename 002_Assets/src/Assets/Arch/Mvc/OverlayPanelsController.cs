/*
 * Drives an overlay panel whose parts slide between two marked positions: it opens or closes the
 * panel by tweening every toggling item listed on the prefab's `OverlayTogglingPanelLinker`.
 * `Instantiate` runs the setup in order: it builds the panel object under the parent, then caches
 * its `UIPanel`, then subscribes to the back button. `LinkButtonToPanel` must be called separately
 * to make the linker's button toggle the panel. `IsOpen` and `IsInOpeningProcess` are shared by
 * opening and closing, so any request made while an animation is running is ignored.
 */
using System;
using Assets.Entities;
using Assets.GUIUtils;
using DG.Tweening;

namespace Assets.Arch.Mvc
{
    public abstract class OverlayPanelsController : UserInterfaceController
    {
        /// <summary>
        /// Set by `CacheImportantScripts` from the panel's own GameObject; it stays null until
        /// then.
        /// </summary>
        public UIPanel UIPanel;
        public MainPanelFlyObjectsTo FlyObjectsToScript { get; protected set; }
        /// <summary>
        /// Looked up in `InstantiateController`; while it is null, opening, closing and position
        /// snapping only log a message.
        /// </summary>
        protected OverlayTogglingPanelLinker OverlayTogglingPanelsLinkerScript;

        /// <summary>
        /// Blocks only `OpenOrClosePanel`, so it affects button clicks; direct calls to `OpenPanel`
        /// or `ClosePanel` still work.
        /// </summary>
        public bool IsMainButtonBlocked;

        /// <summary>
        /// Yields null before instantiation or when the linker has no button.
        /// </summary>
        public UIButton PanelOpeningButton => OverlayTogglingPanelsLinkerScript != null ? OverlayTogglingPanelsLinkerScript.Button : null;

        public bool ReverseBehavior { get; protected set; }

        public bool CanNotBeClosedRegularWay { get; protected set; }
        /// <summary>
        /// Flips as soon as an open or close starts, not when its animation ends.
        /// </summary>
        public bool IsOpen { get; protected set; }
        /// <summary>
        /// Stays true from the start of an open or close until the first toggling item's tween
        /// calls its completion callback.
        /// </summary>
        public bool IsInOpeningProcess { get; protected set; }
        /// <summary>
        /// Lets `OpenPanel` run while a waiting-task interface is open, and stops the back button
        /// from closing the panel.
        /// </summary>
        public bool IsAlwaysOpens { get; protected set; }
        public bool IsClosingOthers { get; protected set; }

        public event Action WasOpened;
        public event Action WasClosed;

        /// <summary>
        /// `IsAlwaysOpens` is not set here, so it keeps its default of false.
        /// </summary>
        public OverlayPanelsController(Item item, Controller parent) : base(item, parent)
        {
            IsOpen = false;
            CanNotBeClosedRegularWay = false;
            IsClosingOthers = true;
            IsInOpeningProcess = false;

            IsMainButtonBlocked = false;
            ReverseBehavior = false;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            // `AddChild` parents the prefab instance under the parent's object; the world position
            // is then copied so both objects line up.
            GameObject = NGUITools.AddChild(Parent.GameObject, Prefab);
            GameObject.transform.position = Parent.GameObject.transform.position;

            OverlayTogglingPanelsLinkerScript = GameObject.GetComponent<OverlayTogglingPanelLinker>();
        }

        /// <summary>
        /// Steps run in order: the linker and GameObject must exist before scripts are cached and
        /// events are linked.
        /// </summary>
        public override bool Instantiate()
        {
            var isSuccess = base.Instantiate();

            if (isSuccess)
            {
                InstantiateController();
                CacheImportantScripts();
                LinkEvents();
            }

            return isSuccess;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // Removing the handler before adding it means repeated `LinkEvents` calls leave
            // exactly one subscription.
            Toolbox.Instance.BackButtonPressed -= OnBackButtonPressed;
            Toolbox.Instance.BackButtonPressed += OnBackButtonPressed;
        }

        private void OnBackButtonPressed()
        {
            // The back button closes the panel only when it is closable, not forced open, not
            // mid-animation, and the interface manager is not blocked.
            if (!CanNotBeClosedRegularWay && !IsAlwaysOpens && !IsInOpeningProcess &&
                !Toolbox.Instance.UserInterfacesManagerController.IsBlocked)
            {
                ClosePanel();
            }
        }

        /// <summary>
        /// Each call adds another click delegate, so it belongs after instantiation and is meant to
        /// run once.
        /// </summary>
        public void LinkButtonToPanel()
        {
            if (GameObject != null && OverlayTogglingPanelsLinkerScript != null)
            {
                if (OverlayTogglingPanelsLinkerScript.Button != null)
                {
                    OverlayTogglingPanelsLinkerScript.Button.onClick.Add(new EventDelegate(() =>
                    {
                        OpenOrClosePanel();

                    }));
                }
            }
            else
            {
                SystemInformationController.Debug("Panel have not initalized yet!");
            }
        }

        public virtual void CacheImportantScripts()
        {
            if (GameObject != null)
            {
                UIPanel = GameObject.GetComponent<UIPanel>();
            }
            else
            {
                SystemInformationController.Debug("Panel have not initalized yet!");
            }
        }

        /// <summary>
        /// Nothing happens if the panel is already open or animating. Otherwise other panels, the
        /// popup and (except for above-panels) the toolbar are closed before the tweens start.
        /// </summary>
        public virtual void OpenPanel(Action onCompleteAction = null)
        {
            if (GameObject != null && OverlayTogglingPanelsLinkerScript != null)
            {
                if (!IsOpen && !IsInOpeningProcess)
                {
                    // Opening is refused while a waiting-task interface is shown, unless this
                    // panel has `IsAlwaysOpens` set.
                    if (!Toolbox.Instance.UserInterfacesManager.isUIWaitingTaskOpenedNow || IsAlwaysOpens)
                    {
                        if (IsClosingOthers) Toolbox.Instance.OverlayMainPanel.CloseAllPanels();

                        Toolbox.Instance.UserInterfacesManager.ClosePopupPanel();

                        if (!(this is OverlayAbovePanelController))
                            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                        // The flags are set before the tweens start, so a second click arriving
                        // during the animation is rejected by the guard above.
                        IsOpen = true;
                        IsInOpeningProcess = true;

                        Toolbox.Instance.UserInterfacesManager.HasSomeInterfaceOpened(true);

                        bool isAlreadyInit = false;

                        Action actionCopy = null;

                        // Wraps the caller's callback so that `IsInOpeningProcess` is cleared only
                        // after that callback has run.
                        actionCopy = () =>
                        {
                            onCompleteAction?.Invoke();
                            IsInOpeningProcess = false;
                        };

                        // Only the first item gets the completion callback. For example, with
                        // three items, item 0 gets `actionCopy` and items 1 and 2 get null. With
                        // no items, nothing ever clears `IsInOpeningProcess`.
                        for (int i = 0; i < OverlayTogglingPanelsLinkerScript.TogglingItems.Count; i++)
                        {
                            var togglingObject = OverlayTogglingPanelsLinkerScript.TogglingItems[i];

                            if (!isAlreadyInit)
                            {
                                togglingObject.MoveForward(actionCopy, Ease.OutBack);
                                isAlreadyInit = true;
                            }
                            else
                            {
                                togglingObject.MoveForward(null, Ease.OutBack);
                            }

                            // The item is activated right after its forward tween is started, so
                            // hidden items become visible for the animation.
                            togglingObject.gameObject.SetActive(true);
                        }

                        // Raised at the start of the animation, not at its end.
                        WasOpened?.Invoke();
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("Panel have not initalized yet!");
            }
        }

        public virtual void ClosePanel(Action onCompleteAction = null)
        {
            if (GameObject != null && OverlayTogglingPanelsLinkerScript != null)
            {
                // Closing needs the panel to be open and idle. Like opening, it sets the busy flag
                // until the first item's tween finishes.
                if (IsOpen && !IsInOpeningProcess)
                {
                    IsOpen = false;
                    IsInOpeningProcess = true;

                    Toolbox.Instance.UserInterfacesManager.HasSomeInterfaceOpened(false);

                    bool isAlreadyInit = false;

                    var actionCopy = new Action(() =>
                    {
                        onCompleteAction?.Invoke();
                        IsInOpeningProcess = false;
                    });

                    for (int i = 0; i < OverlayTogglingPanelsLinkerScript.TogglingItems.Count; i++)
                    {
                        var togglingObject = OverlayTogglingPanelsLinkerScript.TogglingItems[i];

                        Action hideCallback = null;
                        Action ousideCallbackCallingOnce = null;

                        // Items are deactivated after sliding back, except the button's own
                        // object, which stays visible so the panel can be reopened. If there is no
                        // button, no item is deactivated.
                        if (OverlayTogglingPanelsLinkerScript.Button != null)
                            if (togglingObject.gameObject != OverlayTogglingPanelsLinkerScript.Button.gameObject)
                                hideCallback = () =>
                                {
                                    togglingObject.gameObject.SetActive(false);
                                };

                        // Only the first item carries the caller's completion callback. That
                        // callback runs before the item's own hide step.
                        if (!isAlreadyInit)
                        {
                            ousideCallbackCallingOnce = actionCopy;
                            isAlreadyInit = true;
                        }

                        Action action = null;

                        if (ousideCallbackCallingOnce != null)
                            action = () =>
                            {
                                ousideCallbackCallingOnce();
                                hideCallback?.Invoke();
                            };
                        else
                            action = () =>
                            {
                                hideCallback?.Invoke();
                            };

                        togglingObject.MoveBackward(action, Ease.InBack);
                    }

                    // Raised as soon as closing starts, before the tweens finish.
                    WasClosed?.Invoke();
                }
            }
            else
            {
                SystemInformationController.Debug("Panel have not initalized yet!");
            }
        }

        /// <summary>
        /// Toggles based on `IsOpen`; because of the busy flag, a toggle during an animation does
        /// nothing.
        /// </summary>
        public void OpenOrClosePanel(Action onCompleteAction = null)
        {
            if (!IsMainButtonBlocked)
            {
                if (IsOpen)
                {
                    ClosePanel(onCompleteAction);
                }
                else
                {
                    OpenPanel(onCompleteAction);
                }
            }
        }

        /// <summary>
        /// Snaps every item straight to its To or From position with no tween. It leaves active
        /// states and `IsInOpeningProcess` untouched and raises no events.
        /// </summary>
        public void SetOpenOrClosePosition(bool isOpenPosition)
        {
            if (OverlayTogglingPanelsLinkerScript != null)
            {
                IsOpen = isOpenPosition;

                foreach (var currentSortedToggling in OverlayTogglingPanelsLinkerScript.TogglingItems)
                {
                    if (isOpenPosition)
                    {
                        currentSortedToggling.transform.position = currentSortedToggling.ToTransform.position;
                    }
                    else
                    {
                        currentSortedToggling.transform.position = currentSortedToggling.FromTransform.position;
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("You trying close panel before initialize it!");
            }
        }

        /// <summary>
        /// Unsubscribes from the back button and destroys the panel object before handing off to
        /// the base cleanup.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            UnLinkEvents();
            Toolbox.Instance.BackButtonPressed -= OnBackButtonPressed;

            if (GameObject != null)
            {
                UnityEngine.Object.Destroy(GameObject);
            }

            base.Destroy(item);
        }
    }
}

/// <summary>
/// Data holder on the panel prefab that names the toggle button and the tweened items read by
/// `OverlayPanelsController`.
/// </summary>
[Serializable] public class OverlayTogglingPanelLinker : UnityEngine.MonoBehaviour
{
    public UIButton Button;
    public System.Collections.Generic.List<DoTweenTranslate> TogglingItems;
}
