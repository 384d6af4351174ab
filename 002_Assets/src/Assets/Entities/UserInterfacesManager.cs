/*
 * Keeps track of the open dialogs and of a single toolbar, tooltip and popup panel, and decides
 * whether a new one may appear. Dialogs sit in OpenedDialogs in opening order, so the last is the
 * topmost. Registering a dialog first checks per-type counts, hard-blocking and exclusive types,
 * friend mode and the tutorial stage. It then closes the overlay panels, drags, popup panel and
 * toolbar, adds the dialog and hooks its item's CloseThisDialog event. Closing removes the dialog
 * and refreshes the dialogs from the one below it upward. When the list empties, the HUD and
 * camera zoom come back. The file also tracks the running DOTween UI sequence and shifts NGUI
 * panel depths so one interface draws above another.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common.CameraScripts;
using UnityEngine;
using Type = System.Type;

namespace Assets.Entities
{
    public class UserInterfacesManager : Item
    {
        /// <summary>
        /// Per-type cap on how many dialogs of one exact type may be open at once; a type with no
        /// entry may have only one.
        /// </summary>
        private Dictionary<Type, int> _posibleNumbersOfThisDialog;
        /// <summary>
        /// Registering one of these closes every other open dialog, and these are the only types
        /// allowed while a hard-blocking dialog is open.
        /// </summary>
        private List<Type> _exclusivecDialogTypes;
        /// <summary>
        /// While any open dialog has one of these exact types, IsBlockedByDialog is true, which
        /// stops non-exclusive dialogs, tooltips and popup panels from registering.
        /// </summary>
        private List<Type> _hardBlockingDialogs;
        /// <summary>
        /// Registering a dialog of one of these types leaves
        /// NextRegistratedUIWillBeTaskAccomplishWaiting set; any other registered dialog clears it.
        /// </summary>
        private List<Type> _dialogsNotBlockingByTutorial;
        /// <summary>
        /// The only dialog, toolbar and popup panel types accepted while friend mode is active.
        /// </summary>
        private List<Type> _friendAwaliableUIs;
        /// <summary>
        /// Dialogs of these types leave the overlay main panel (HUD) visible when they open.
        /// </summary>
        private List<Type> _dialogsAllowsHUDBeingShown;
        /// <summary>
        /// The last sequence handed to ChangeActiveUIAnimation; it is completed before a new one
        /// replaces it.
        /// </summary>
        private DG.Tweening.Sequence _lastUISequence;

        /// <summary>
        /// Raised after a dialog has been added to OpenedDialogs.
        /// </summary>
        public event DialosQueueChaged DialogRegistrated;
        /// <summary>
        /// Raised after a dialog has been removed from OpenedDialogs, before the empty-list check
        /// runs.
        /// </summary>
        public event DialosQueueChaged DialogClosed;

        public ToolbarController ActiveToolbar;
        public TooltipController ActiveTooltip;
        public PopupPanelController ActivePopupPanel;
        /// <summary>
        /// Dialogs in opening order; index Count - 1 is the topmost, which the back button and
        /// UpdateLastDialog act on.
        /// </summary>
        public List<DialogController> OpenedDialogs = new List<DialogController>();
        /// <summary>
        /// History filled only through SetDialogAsAlreadyOpened and searched by exact type; nothing
        /// here removes entries, so a closed dialog stays findable.
        /// </summary>
        private List<DialogController> _alreadyOpenedDialogues = new List<DialogController>();
        private List<ToolbarController> _alreadyOpenedToolbars = new List<ToolbarController>();
        /// <summary>
        /// Game objects keyed by name; Add throws on a duplicate key, and the indexer used by
        /// FindAlreadyOpenGameObject throws on a missing one.
        /// </summary>
        private Dictionary<string, GameObject> _alreadyOpenedToolbarObjects = new  Dictionary<string, GameObject>();
        public PopupFlyingTextController PopupFlyingText;
        /// <summary>
        /// Cleared when a toolbar or popup panel is accepted, when a dialog outside
        /// _dialogsNotBlockingByTutorial is registered, and when an exclusive dialog closes an
        /// active toolbar.
        /// </summary>
        public bool NextRegistratedUIWillBeTaskAccomplishWaiting;

        /// <summary>
        /// Builds the type tables, creates and instantiates the flying-text popup through the
        /// Toolbox's interface controller, then subscribes the back-button handlers, so the Toolbox
        /// singleton and that controller must already exist.
        /// </summary>
        public UserInterfacesManager()
        {
            _posibleNumbersOfThisDialog = new Dictionary<Type, int>();
            _exclusivecDialogTypes = new List<Type>()
            {
                typeof (PlayerLevelUpDialogController)
            };

            _hardBlockingDialogs = new List<Type>()
            {
                typeof(BlockingHardDialogController),
                typeof(BlockingWithLoaderDialogController),
                typeof(PlayerLevelUpDialogController)
            };

            _friendAwaliableUIs = new List<Type>()
            {
                typeof (RoadsideShopDialogController),
                typeof (ComingSoonDialogController),
                typeof (NotEnoughResourcesDialogController),
                typeof (SettingsDialogController),
                typeof (QuestDetailDialogController),
                typeof (FriendsDialogController),
                typeof (RequirementRewardWindowDialogController),
                typeof (BlockingHardDialogController),
                typeof (BlockingWithLoaderDialogController),
                typeof (BarnStockNeedToBeRestored),
                typeof (BarnStockNotEnoughResources),
                typeof (PopupPanelFriendsLimit),
                typeof (TalkController),
                typeof (KitchenDialogController),
                typeof (CeremonyDialogController),
                typeof (StallDialogController)
            };

            _dialogsNotBlockingByTutorial = new List<Type>()
            {
                typeof(NotEnoughResourcesDialogController),
                typeof(RequirementRewardWindowDialogController),
                typeof(BlockingHardDialogController),
                typeof(BlockingSoftDialogController),
                typeof(PlayerLevelUpDialogController),
                typeof(TalkController),
                typeof(PopupUIAnimationDialogController),
            };

            _dialogsAllowsHUDBeingShown = new List<Type>()
            {
                typeof(BlockingSoftDialogController),
                typeof(BlockingHardDialogController),
            };

            NextRegistratedUIWillBeTaskAccomplishWaiting = false;
            _lastUISequence = null;

            if (PopupFlyingText == null)
            {
                PopupFlyingText = new PopupFlyingTextController(null,
                    MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController);
                PopupFlyingText.Instantiate();
            }


            LinkEvents();
        }

        /// <summary>
        /// Adds three back-button handlers, each of which does nothing while the interface
        /// controller reports IsBlocked. The first closes the topmost dialog, the second closes the
        /// toolbar without forcing, and the third closes the popup panel. A single press can
        /// therefore close a dialog, a toolbar and a popup panel together.
        /// </summary>
        private void LinkEvents()
        {
            MonoSingleton<Toolbox>.Instance.BackButtonPressed += () =>
            {
                if (MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.IsBlocked) return;

                var lastDialog = LastDialogInQueue;
                if (lastDialog != null)
                {
                    // A dialog whose item has a goal is not dismissed by the back button.
                    if (!(lastDialog.Item as DialogItem).HasGoal)
                        CloseLastDialog();
                }
            };

            MonoSingleton<Toolbox>.Instance.BackButtonPressed += () =>
            {
                if (MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.IsBlocked) return;

                CloseToolbar(false);
            };

            MonoSingleton<Toolbox>.Instance.BackButtonPressed += () =>
            {
                if (MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.IsBlocked) return;

                ClosePopupPanel();
            };
        }

        /// <summary>
        /// Complete(true) jumps the previous sequence to its end and fires its callbacks, so a
        /// pending close or hide callback from an earlier window still runs before the new
        /// animation is tracked. A null sequence is only logged, and the old, now completed,
        /// sequence stays stored.
        /// </summary>
        public void ChangeActiveUIAnimation(DG.Tweening.Sequence sequence)
        {
            if (_lastUISequence != null)
            {
                _lastUISequence.Complete(true);
            }

            if (sequence != null)
                _lastUISequence = sequence;
            else
                SystemInformationController.Debug("Trying to start empty Sequence!");
        }

        public void HasSomeInterfaceOpened(bool hasBeenOpened)
        {
        }

        #region Dialogs Controll

        /// <summary>
        /// Example with no cap entry for the type: it passes the count check only when none is
        /// open. With a cap of 2 and one open, 1 + 1 &lt;= 2 passes, but with two open it fails.
        /// While a hard-blocking dialog is open, only exclusive types pass. In friend mode the type
        /// must be in _friendAwaliableUIs. During a tutorial stage the count and friend-mode checks
        /// are skipped, but the blocking check still applies.
        /// </summary>
        public bool IsDialogCanBeRegistated(Type dialogType)
        {
            int permittedMaxNumber;
            bool isPermittedSpecialNumberTypeExist = false;
            var isSpecialNumberForDialogExist = _posibleNumbersOfThisDialog.TryGetValue(dialogType, out permittedMaxNumber);

            // Counts by exact runtime type, so a subclass instance does not count toward its base
            // type.
            var openedDialogsOfTypeNumber = OpenedDialogs.FindAll(elem => elem.GetType() == dialogType).Count;

            if (isSpecialNumberForDialogExist)
                isPermittedSpecialNumberTypeExist = ((openedDialogsOfTypeNumber + 1) <= permittedMaxNumber);
            else
                isPermittedSpecialNumberTypeExist = (openedDialogsOfTypeNumber == 0);

            var isExclusivityPermitted = (IsBlockedByDialog && IsThisDialogExclusive(dialogType)) ||
                                         (!IsBlockedByDialog);

            var isDialogCanBeShowen = !MonoSingleton<Toolbox>.Instance.isFriendModeActive ||
                                      (MonoSingleton<Toolbox>.Instance.isFriendModeActive &&
                                       _friendAwaliableUIs.Contains(dialogType));

            return (isExclusivityPermitted &&
                    ((isPermittedSpecialNumberTypeExist && isDialogCanBeShowen) ||
                     MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow));
        }

        /// <summary>
        /// Returns whether the dialog was accepted; a rejected dialog is closed through its item
        /// straight away. Before the dialog is added, camera zoom is locked, the overlay panels
        /// close, drags stop and the popup panel closes.
        /// </summary>
        public bool RegistrateDialog(DialogController dialog)
        {
            var isPermitted = IsDialogCanBeRegistated(dialog.GetType());
            if (isPermitted)
            {
                BlockSizeChange(true);

                if (MonoSingleton<Toolbox>.Instance.OverlayMainPanel != null)
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.CloseAllPanels(true);

                StopAllDraggingProcesses();
                ClosePopupPanel();
                if (IsThisDialogExclusive(dialog.GetType()))
                {
                    // Takes the close callbacks off every open dialog and, below, attaches them to
                    // the new dialog as a single callback, so they run only once the exclusive
                    // dialog itself closes. Null entries are skipped when they run.
                    var listOfDefferedCloseCallbacks = new List<Action>();

                    for (int i = 0; i < OpenedDialogs.Count; i++)
                    {
                        var currDialog = OpenedDialogs[i];
                        if (currDialog.CloseCallbacks != null)
                        {
                            listOfDefferedCloseCallbacks.AddRange(currDialog.CloseCallbacks);
                            currDialog.ClearCloseCallbacks();
                        }
                    }

                    // The wrapper callback is attached only when at least one dialog was open.
                    if (OpenedDialogs.Count > 0)
                    {
                        dialog.AddCloseCallback(() =>
                        {
                            for (int i = 0; i < listOfDefferedCloseCallbacks.Count; i++)
                            {
                                if (listOfDefferedCloseCallbacks[i] != null)
                                    listOfDefferedCloseCallbacks[i]();
                            }
                        });
                    }

                    // The new dialog is not yet in OpenedDialogs, so it survives this call.
                    CloseAllDialogs();

                    if (ActiveToolbar != null)
                    {
                        // The active toolbar gets a GoalAccomplishedEvent here, but the non-forced
                        // CloseToolbar below still leaves it open if it is waiting on a task.
                        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(ActiveToolbar));
                        NextRegistratedUIWillBeTaskAccomplishWaiting = false;
                    }
                }

                CloseToolbar();

                // Any item being bought is dropped once a dialog opens.
                MonoSingleton<Toolbox>.Instance.DynamicData.BuyingItem = null;

                if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems != null && MonoSingleton<Toolbox>.Instance.isNormalModeActive)
                {
                    MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.Update();
                }

                HasSomeInterfaceOpened(true);

                // Added last so it becomes LastDialogInQueue. Its item's CloseThisDialog event
                // routes to CloseSelectedDialog, which is what removes it from the list again.
                OpenedDialogs.Add(dialog);
                (dialog.Item as DialogItem).CloseThisDialog += CloseSelectedDialog;

                if (DialogRegistrated != null)
                    DialogRegistrated();

                // The HUD is hidden unless the type is listed in _dialogsAllowsHUDBeingShown;
                // VerifyLastDialogWasClosed shows it again once no dialog remains.
                if (MonoSingleton<Toolbox>.Instance.OverlayMainPanel != null && 
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.GameObject != null && 
                    !IsThisDialogDoNotHideHUD(dialog.GetType()))
                {
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.GameObject.SetActive(false);
                }

                if (NextRegistratedUIWillBeTaskAccomplishWaiting)
                {
                    if (!IsUINotBlockingByTutorial(dialog.GetType()))
                        NextRegistratedUIWillBeTaskAccomplishWaiting = false;
                }
            }
            else
            {
                (dialog.Item as DialogItem).Close();
            }

            return isPermitted;
        }

        /// <summary>
        /// Acts only in normal mode. It stops the data-level drags, then calls StopDragging(null)
        /// on each active UIDragDropItem under UIDragDropRoot.
        /// </summary>
        public void StopAllDraggingProcesses()
        {
            if (MonoSingleton<Toolbox>.Instance.isNormalModeActive)
            {
                MonoSingleton<Toolbox>.Instance.DynamicData.StopDraggingProcesses();

                var dragSystems =
                    MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UIDragDropRoot.GetComponentsInChildren
                        <UIDragDropItem>();

                foreach (var item in dragSystems)
                {
                    item.StopDragging(null);
                }
            }
        }

        public bool IsAnyDialogOpened
        {
            get { return OpenedDialogs.Count > 0; }
        }

        /// <summary>
        /// Matches exact runtime type only.
        /// </summary>
        public bool IsSpecialDialogOpened(Type dialogType)
        {
            return OpenedDialogs.Find(x => x.GetType() == dialogType) != null;
        }


        public bool IsThisDialogDoNotHideHUD(Type dialogType)
        {
            return _dialogsAllowsHUDBeingShown.Contains(dialogType);
        }

        private bool IsThisDialogExclusive(Type dialogType)
        {
            return _exclusivecDialogTypes.Contains(dialogType);
        }

        public bool IsUINotBlockingByTutorial(Type dialogType)
        {
            return _dialogsNotBlockingByTutorial.Contains(dialogType);
        }

        /// <summary>
        /// True while any open dialog's exact type is in _hardBlockingDialogs.
        /// </summary>
        public bool IsBlockedByDialog
        {
            get { return FindActiveBlockingDialog() != null; }
        }

        public DialogController LastDialogInQueue
        {
            get
            {
                DialogController result = null;
                if (OpenedDialogs != null && OpenedDialogs.Count > 0)
                {
                    result = OpenedDialogs[OpenedDialogs.Count - 1];
                }
                return result;
            }
        }

        /// <summary>
        /// Every match overwrites result, so the topmost hard-blocking dialog is returned, or null
        /// when there is none.
        /// </summary>
        private DialogController FindActiveBlockingDialog()
        {
            DialogController result = null;

            OpenedDialogs.ForEach(elem =>
            {
                if (_hardBlockingDialogs.Contains(elem.GetType()))
                    result = elem;
            });

            return result;
        }

        /// <summary>
        /// Returns the first open dialog, in opening order, whose exact type equals the type
        /// argument, or null.
        /// </summary>
        public DialogController GetDialog<dialogType>()
        {
            if (OpenedDialogs.Count > 0)
            {
                return OpenedDialogs.Find(elem => elem.GetType() == typeof (dialogType));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks in the history list, not in OpenedDialogs, so this stays true after the dialog has
        /// closed.
        /// </summary>
        public bool IsAlreadyOpenSelectedDialog(Type type)
        {
			DialogController dialog = _alreadyOpenedDialogues.Find(elem => elem.GetType() == type);
			
            return dialog != null;
        } 
        
        public DialogController FindAlreadyOpenDialog(Type type)
        {
			return _alreadyOpenedDialogues.Find(elem => elem.GetType() == type);
        }

        public void SetDialogAsAlreadyOpened(DialogController dialog)
        {
            _alreadyOpenedDialogues.Add(dialog);
        }

        #endregion

        #region Dialogs Main Handlers

        /// <summary>
        /// Example: with [A, B, C] and B closing at index 1, resortIndex is 0, the list becomes [A,
        /// C], and both A and C are updated. If A closes at index 0, resortIndex is -1 and nothing
        /// is updated. If the item is not found, IndexOf(null) gives -1, nothing is removed and
        /// DialogClosed still fires.
        /// </summary>
        private void CloseSelectedDialog(DialogItem item)
        {
            if (OpenedDialogs.Count > 0)
            {
                DialogController dialog = OpenedDialogs.Find(elem => elem.Item == item);
				int resortIndex = OpenedDialogs.IndexOf(dialog) - 1;
                OpenedDialogs.Remove(dialog);

                if ((resortIndex >= 0) && (OpenedDialogs.Count > 0))
                {
                    for (var i = resortIndex; i <  OpenedDialogs.Count; i++)
                    {
                        (OpenedDialogs[i].Item as DialogItem).Update();
                    }
                }
				
                if (DialogClosed != null)
                    DialogClosed();
            }

            // Runs even when the list was already empty, so the HUD and zoom can be restored at
            // any time.
            VerifyLastDialogWasClosed();
        }

        /// <summary>
        /// Only when no dialog remains: it unlocks camera zoom, except during a tutorial stage,
        /// shows the HUD again and refreshes the overlay panel stack.
        /// </summary>
        private void VerifyLastDialogWasClosed()
        {
            if (OpenedDialogs.Count == 0)
            {
                if (!MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
                    BlockSizeChange(false);

                if (MonoSingleton<Toolbox>.Instance.OverlayMainPanel != null && 
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.GameObject != null)
                {
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.GameObject.SetActive(true);
                }

                if (MonoSingleton<Toolbox>.Instance.OverlayMainPanel != null)
                {
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.UpdateAbovePanelsStack();
                }

                HasSomeInterfaceOpened(false);
            }
        }

        /// <summary>
        /// Closes the topmost dialog through its item and then refreshes the new top.
        /// CloseAllDialogs depends on each call shrinking OpenedDialogs through the CloseThisDialog
        /// handler.
        /// </summary>
        private void CloseLastDialog()
        {
            DialogController dialog = LastDialogInQueue;
            if (dialog != null)
            {
                (dialog.Item as DialogItem).Close();
                UpdateLastDialog();
            }
        }

        /// <summary>
        /// Passing true disables the camera's SizeChange events and false enables them again.
        /// </summary>
        public void BlockSizeChange(bool shouldBeBlocked)
        {
            MonoSingleton<Toolbox>.Instance.CameraMovementController.SetEventPermissions(CameraEvent.SizeChange, !shouldBeBlocked);
        }

        /// <summary>
        /// Allows 20 more attempts than the starting count. Example: with 3 dialogs open the limit
        /// is 23, so if the list never empties, the 24th call is followed by the exception.
        /// </summary>
        public void CloseAllDialogs()
        {
            int iter = 0;
            int safetyNumber = 20 + OpenedDialogs.Count;
            while (OpenedDialogs.Count > 0)
            {
                CloseLastDialog();
                iter++;
                if (iter > safetyNumber)
                {
                    throw new Exception("There is some dialog, that can't be closed!");
                }
            }
        }

        public void UpdateLastDialog()
        {
            if (OpenedDialogs.Count > 0)
            {
                (OpenedDialogs[OpenedDialogs.Count - 1].Item as DialogItem).Update();
            }
        }

        #endregion

        #region Toolbars Controll

        /// <summary>
        /// Accepted only when ToolbarNotOpenedNow passes and either no toolbar is active or the
        /// active one has a different exact type. After the non-forced close, an old toolbar that
        /// is waiting on a task stays active and the new one is not stored. The dialog check is
        /// repeated here because ToolbarNotOpenedNow skips it during a tutorial stage.
        /// </summary>
        public void RegistrateToolbar(ToolbarController toolbar)
        {
            if ((ToolbarNotOpenedNow(toolbar.GetType(), toolbar.Parent, toolbar.CanBeOpenedAboveDialog) && ActiveToolbar == null) ||
                (ActiveToolbar != null && ActiveToolbar.GetType() != toolbar.GetType() &&
                 ToolbarNotOpenedNow(toolbar.GetType(), toolbar.Parent, toolbar.CanBeOpenedAboveDialog)))
            {
                CloseToolbar();
                ClosePopupPanel();

                if (ActiveToolbar == null && (OpenedDialogs.Count == 0 || toolbar.CanBeOpenedAboveDialog))
                {
                    ActiveToolbar = toolbar;

                    HasSomeInterfaceOpened(true);

                    if (NextRegistratedUIWillBeTaskAccomplishWaiting)
                    {
                        NextRegistratedUIWillBeTaskAccomplishWaiting = false;
                    }
                }
            }
        }

        /// <summary>
        /// Always true during a tutorial stage. Otherwise the type must be allowed in friend mode,
        /// it must not match the active toolbar's type under the same parent, and no dialog may be
        /// open unless canBeOpenedAboveDialog is set.
        /// </summary>
        public bool ToolbarNotOpenedNow(Type toolbarType, Controller parentController, bool canBeOpenedAboveDialog = false)
        {
            var result = true;

            if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow) return true;

            var isToolbarCanBeShowen =
                (!MonoSingleton<Toolbox>.Instance.isFriendModeActive ||
                 (MonoSingleton<Toolbox>.Instance.isFriendModeActive && _friendAwaliableUIs.Contains(toolbarType)));

            result &= isToolbarCanBeShowen;

            if (isToolbarCanBeShowen)
            {
                if (ActiveToolbar != null)
                    result &= !((parentController == ActiveToolbar.Parent) &&
                                (ActiveToolbar.GetType() == toolbarType));
                else
                    result = true;

                result &= OpenedDialogs.Count == 0 || canBeOpenedAboveDialog;
            }

            return result;
        }

        /// <summary>
        /// A toolbar waiting on a task is closed only when forced; a forced close dispatches
        /// GoalAccomplishedEvent before destroying it. The back button and the registration methods
        /// call it non-forced.
        /// </summary>
        public void CloseToolbar(bool forced = false)
        {
            if (ActiveToolbar != null)
            {
                if (!ActiveToolbar.IsWaitingCompletingTask || forced)
                {
                    if (forced)
                        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(ActiveToolbar));
                    
                    ActiveToolbar.Destroy();
                    ActiveToolbar = null;
                    HasSomeInterfaceOpened(true);
                }
            }
        }

        public bool IsAlreadyOpenSelectedToolbar(Type type)
        {
			ToolbarController Toolbar = _alreadyOpenedToolbars.Find(elem => elem.GetType() == type);

            return Toolbar != null;
        }

        public ToolbarController FindAlreadyOpenToolbar(Type type)
        {
			return _alreadyOpenedToolbars.Find(elem => elem.GetType() == type);
        }

        public void SetToolbarAsAlreadyOpened(ToolbarController toolbar)
        {
            _alreadyOpenedToolbars.Add(toolbar);
        }

        /// <summary>
        /// Closes the active toolbar only when its Parent is the same reference as
        /// parentController.
        /// </summary>
        public void CloseChildToolbar(Controller parentController)
        {
            if ((ActiveToolbar != null) &&
                 (ActiveToolbar.Parent == parentController))
            {
                CloseToolbar();
            }
        }

        /// <summary>
        /// Both this method and HideToolbar do nothing when no toolbar is active.
        /// </summary>
        public void PrepareToolbarPartsToDrag()
        {
            PrepareDraggableItemsToDrag();
        }

        public void HideToolbar()
        {
            ShowToolbar(false);
        }

        private void PrepareDraggableItemsToDrag()
        {
            if (ActiveToolbar != null)
            {
                ActiveToolbar.PrepareDraggableItemsToDrag();
            }
        }

        private void ShowToolbar(bool isMakeShowing)
        {
            if (ActiveToolbar != null)
            {
                ActiveToolbar.Hide();
            }
        }

        #endregion

        #region Tooltips Controll

        /// <summary>
        /// The previous tooltip is always destroyed first; the new one is tracked only while no
        /// hard-blocking dialog is open.
        /// </summary>
        public void RegistrateTooltip(TooltipController tooltip)
        {
            CloseTooltip();
            if (!IsBlockedByDialog)
                ActiveTooltip = tooltip;
        }

        public void CloseTooltip()
        {
            if (ActiveTooltip != null)
            {
                ActiveTooltip.Destroy();
                ActiveTooltip = null;
            }
        }

        #endregion

        #region Popup windows Controll

        /// <summary>
        /// The new panel's Show is passed as the close callback. With no active panel it runs at
        /// once; otherwise it goes to the old panel's HideAndDestroy. If the old panel is waiting
        /// on a task it stays active, and the early return leaves the new panel neither shown nor
        /// stored. While a hard-blocking dialog is open, only the current panel is closed.
        /// </summary>
        public void RegistratePopupPanel(PopupPanelController popupPanel)
        {
            CloseToolbar();
            if (!IsBlockedByDialog)
            {
                ClosePopupPanel(() => { popupPanel.Show(); });
                if (ActivePopupPanel != null)
                    return;
                ActivePopupPanel = popupPanel;
                HasSomeInterfaceOpened(true);

                if (NextRegistratedUIWillBeTaskAccomplishWaiting)
                {
                    NextRegistratedUIWillBeTaskAccomplishWaiting = false;
                }
            }
            else
            {
                ClosePopupPanel();
            }
        }

        /// <summary>
        /// Rejects a type that friend mode does not allow, and an active panel of the same exact
        /// type.
        /// </summary>
        public bool PopupPanelCanBeRegistrated(Type popupPanelType)
        {
            var result = true;

            var isPopupPanelCanBeShowen =
                (!MonoSingleton<Toolbox>.Instance.isFriendModeActive ||
                 (MonoSingleton<Toolbox>.Instance.isFriendModeActive && _friendAwaliableUIs.Contains(popupPanelType)));
            result &= isPopupPanelCanBeShowen;

            if (isPopupPanelCanBeShowen && ActivePopupPanel != null)
            {
                result = (ActivePopupPanel.GetType() != popupPanelType);
            }

            return result;
        }

        /// <summary>
        /// The callback runs directly only when no panel is active; if the active panel is waiting
        /// on a task, nothing closes and the callback is dropped.
        /// </summary>
        public void ClosePopupPanel(Action callback = null)
        {
            if (ActivePopupPanel != null)
            {
                if (!ActivePopupPanel.IsWaitingCompletingTask)
                {
                    ActivePopupPanel.HideAndDestroy(callback);
                    ActivePopupPanel = null;
                    HasSomeInterfaceOpened(false);
                }
            }
            else if (callback != null)
                callback();
        }

        #endregion

        public UserInterfacesManagerController GetController()
        {
            return new UserInterfacesManagerController(this, null);
        }

        /// <summary>
        /// True when any open dialog, the toolbar or the popup panel is waiting on a task.
        /// </summary>
        public bool isUIWaitingTaskOpenedNow
        {
            get
            {
                var result = false;
                for (int i = 0; i < OpenedDialogs.Count; i++)
                {
                    result |= OpenedDialogs[i].IsWaitingCompletingTask;
                }
                result |= (ActiveToolbar != null && ActiveToolbar.IsWaitingCompletingTask);
                result |= (ActivePopupPanel != null && ActivePopupPanel.IsWaitingCompletingTask);
                return result;
            }
        }

        /// <summary>
        /// The flying-text popup is destroyed after everything else has closed.
        /// </summary>
        public void Destroy()
        {
            CloseAll();

            if (PopupFlyingText != null)
            {
                PopupFlyingText.Destroy();
                PopupFlyingText = null;
            }
        }

        /// <summary>
        /// The toolbar and popup panel close non-forced, so one that is waiting on a task stays
        /// open.
        /// </summary>
        public void CloseAll()
        {
            CloseAllDialogs();
            CloseToolbar();
            CloseTooltip();
            ClosePopupPanel();
        }

        public bool IsAlreadyOpenSelectedGameObject(string name)
        {
            return _alreadyOpenedToolbarObjects.ContainsKey(name);
        }

        public GameObject FindAlreadyOpenGameObject(string name)
        {
            return _alreadyOpenedToolbarObjects[name];
        }

        public void AddGameObjectToAlreadyOpened(string key, GameObject gObject)
        {
            _alreadyOpenedToolbarObjects.Add(key, gObject);
        }

        public delegate void DialosQueueChaged();

        /// <summary>
        /// Collects every UIPanel, inactive ones included, from all open dialogs and lifts
        /// uiToResort above the deepest of them.
        /// </summary>
        public void PlaceUIAboveDialogs(UserInterfaceController uiToResort)
        {
            if (uiToResort != null && OpenedDialogs != null)
            {
                var allDialogPanels = new List<UIPanel>();
                for (int i = 0; i < OpenedDialogs.Count; i++)
                {
                    allDialogPanels.AddRange(OpenedDialogs[i].GameObject.GetComponentsInChildren<UIPanel>(true));
                }
                PlaceUIAbove(uiToResort, allDialogPanels.ToArray());
            }
        }

        public void PlaceUIAboveAnotherUI(UserInterfaceController uiToResort, UserInterfaceController uiRelativeSortingTo)
        {
            PlaceUIAbove(uiToResort, uiRelativeSortingTo.GameObject.GetComponentsInChildren<UIPanel>(true));
        }

        /// <summary>
        /// Shifts all of uiToResort's panels by the same amount, keeping their relative order, so
        /// the lowest sits just above the highest reference panel. Example: reference depths 3 and
        /// 7 give a target of 8, and own depths 2 and 5 shift by 6 to 8 and 11. Because the target
        /// starts at 0, an empty reference array moves the lowest panel to depth 0.
        /// </summary>
        public void PlaceUIAbove(UserInterfaceController uiToResort, UIPanel[] panelsRelativeToRestort)
        {
            if (uiToResort != null)
            {
                int maxElementDepth = 0;
                for (int i = 0; i < panelsRelativeToRestort.Length; i++)
                {
                    if (maxElementDepth < panelsRelativeToRestort[i].depth + 1)
                    {
                        maxElementDepth = panelsRelativeToRestort[i].depth + 1;
                    }
                }

                var currentUIPanels = uiToResort.GameObject.GetComponentsInChildren<UIPanel>(true);
                int minElementDepth = Int32.MaxValue;
                for (int i = 0; i < currentUIPanels.Length; i++)
                {
                    if (minElementDepth > currentUIPanels[i].depth)
                    {
                        minElementDepth = currentUIPanels[i].depth;
                    }
                }

                // The original depths are saved before any depth is changed.
                uiToResort.SaveStartDepths();

                for (int i = 0; i < currentUIPanels.Length; i++)
                {
                    currentUIPanels[i].depth += maxElementDepth - minElementDepth;
                }
            }
        }
    }
}
