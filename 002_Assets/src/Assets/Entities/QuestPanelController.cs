using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Controls the quest panel view (3 character icons) on the main panel. <para/>
    /// </summary>
    public class QuestPanelController : OverlayAbovePanelController
    {
        private List<QuestHUDElement> _charViews;
        private List<long> _questItemIdsForWhichPopUpdWasPlayed;
        private GameObject _charIconPrefab;
        private bool _panelIsBlocked;
        private UIGrid _grid;

        /// <summary>
        /// Contructor creating path to Prefab in Resources folder, then loading it. Sets some base values.
        /// </summary>
        public QuestPanelController()
            : base(null, Toolbox.Instance.OverlayMainPanel)
        {
            Prefab = Resources.Load<GameObject>("MainPanelCharQuestIconsGrid");
            _charIconPrefab = Resources.Load<GameObject>("Quest HUD Element");
            IsOpen = true;
            CanNotBeClosedRegularWay = true;
            IsClosingOthers = false;
        }

        /// <summary>
        /// Instantiates the grid with the icons for quest characters. <para/>
        /// Instantiate the grid with the icons for quest characters.
        /// </summary>
        public override void InstantiateController()
        {
            base.InstantiateController();
            GameObject.transform.localPosition = Toolbox.Instance.OverlayMainPanel.View.QuestGridPivotPoint.localPosition;
            _grid = GameObject.GetComponentInChildren<UIGrid>();
            _questItemIdsForWhichPopUpdWasPlayed = new List<long>();
        }

        /// <summary>
        /// Subscribes all events when the panel becomes active. <para/>
        /// Subscribes to all the events that are to be bound
        /// when the panel becomes active.
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();

            _charViews = _grid.GetComponentsInChildren<QuestHUDElement>(true).ToList();
            if (_charViews == null)
            {
                _charViews = new List<QuestHUDElement>(3);
            }

            for (var i = 0; i < 3; i++)
            {
                QuestHUDElement charView;
                // If there is an empty view on scene - get it
                if (i < _charViews.Count)
                    charView = _charViews[i];
                else
                {
                    charView = _grid.gameObject.AddChild(_charIconPrefab).GetComponent<QuestHUDElement>();
                    _charViews.Add(charView);
                }
                
                charView.gameObject.SetActive(false);
                charView.CharIcon.OnClicked += HandleOnCharIconClicked;
            }

            Toolbox.Instance.PlayerObserverData.QuestItems.OnUpdated += Update;
            QuestItem.OnTimeLeftUpdated += HandleOnTimeLeftUpdated;
            QuestItem.OnQuestWatched += HandleOnQuestWatched;
            QuestItem.BlockDialog += HandleOnQuestBlocked;
            QuestTask.OnTaskViewMustBeUpdated += HandleOnTaskChanged;
            
            if (Toolbox.Instance.OverlayMainPanel.ShopPanel != null)
            {
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasOpened += HandleOnShopPanelOpened;
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasClosed += HandleOnShopPanelClosed;
            }

        }

        /// <summary>
        /// Unsubscribes all events. <para/>
        /// Unsubscribes from all the events that were binded
        /// when the panel becomes active to avoid conflicts.
        /// </summary>
        public override void UnLinkEvents()
        {
            if (_charViews != null)
            {
                for (var i = 0; i < _charViews.Count; i++)
                {
                    var charView = _charViews[i];
                    charView.CharIcon.OnClicked -= HandleOnCharIconClicked;
                }
            }

            Toolbox.Instance.PlayerObserverData.QuestItems.OnUpdated -= Update;
            QuestItem.OnTimeLeftUpdated -= HandleOnTimeLeftUpdated;
            QuestItem.OnQuestWatched -= HandleOnQuestWatched;
            QuestItem.BlockDialog -= HandleOnQuestBlocked;
            QuestTask.OnTaskViewMustBeUpdated -= HandleOnTaskChanged;

            if (Toolbox.Instance.OverlayMainPanel.ShopPanel != null)
            {
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasOpened -= HandleOnShopPanelOpened;
                Toolbox.Instance.OverlayMainPanel.ShopPanel.WasClosed -= HandleOnShopPanelClosed;
            }

            base.UnLinkEvents();
        }

        /// <summary>
        /// Polls for any variables or game states that may have changed. <para/>
        /// Updates the displayed information by polling any variables, data, or data flags
        /// that may mutate outside the bound events.
        /// </summary>
        public override void Update()
        {
            base.Update();

            var quests = Toolbox.Instance.PlayerObserverData.QuestItems.GetActiveQuests();
            var shouldBeOpened = quests != null;
            var shouldIShowExclamation = true;
            for (var i = 0; shouldIShowExclamation && _charViews != null && i < _charViews.Count; i++)
            {
                shouldIShowExclamation = _charViews[i].Quest == null;
            }

            var everyShownQuest = new List<QuestItem>();
            if (shouldBeOpened)
            {
                var shouldBeBlocked = false;

                for (var i = 0; i < _charViews.Count; i++)
                {
                    everyShownQuest.Add(_charViews[i].Quest);
                    var questIsHere = i < quests.Count;
                    if (_charViews[i]!= null)
                    {
                        _charViews[i].gameObject.SetActive(questIsHere);
                        if (questIsHere)
                        {
                            _charViews[i].SetEntireQuestData(quests[i], shouldIShowExclamation);

                            if (!_questItemIdsForWhichPopUpdWasPlayed.Contains(quests[i].Id))
                            {
                                _questItemIdsForWhichPopUpdWasPlayed.Add(quests[i].Id);
                                _charViews[i].PlayPopUpAnimation();
                            }

                            if (!shouldBeBlocked && quests[i].IsDialogBlockedForThisQuest)
                                shouldBeBlocked = true;
                        }
                    }
                }

                BlockAllQuestIcons(shouldBeBlocked);
            }
            
            if (GameObject != null)
            {
                GameObject.SetActive(shouldBeOpened);
                _grid.repositionNow = true;
            }
        }

        /// <summary>
        /// Hides the panel from view if the regular condition exists. <para/>
        /// </summary>
        /// <param name="onCompleteAction">The function to be invoked upon completing the effects</param>
        public override void ClosePanel(Action onCompleteAction = null)
        {
            GameObject.SetActive(false);

            if (onCompleteAction != null)
            {
                onCompleteAction();
            }
        }

        /// <summary>
        /// Reveals the panel when the regular condition exists. <para/>
        /// </summary>
        /// <param name="onCompleteAction">The function to be invoked upon completing the effects</param>
        public override void OpenPanel(Action onCompleteAction = null)
        {
            GameObject.SetActive(true);
            _grid.repositionNow = true;

            if (onCompleteAction != null)
            {
                onCompleteAction();
            }
        }

        /// <summary>
        /// Acts upon quest view button click. <para/>
        /// Goes to quest event.
        /// </summary>
        /// <param name="quest">Quest item.</param>
        public void HandleOnCharIconClicked(QuestItem quest)
        {
            if (_panelIsBlocked || quest == null || quest.IsCompleted) return;

            _panelIsBlocked = true;
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

            Action openMainDialogAction = () =>
            {
                var questDetailDialog = QuestDetailDialogController.CreateDialog(quest);
                questDetailDialog.Instantiate();
                questDetailDialog.AddCloseCallback(UnblockPanel);
            };


            if (!quest.IsReviewed)
            {
                quest.MarkAsWatched();
                if (quest.QuestType.TalkBefore != null && quest.QuestType.TalkBefore.Count > 0)
                {
                    var talkItem = TalkController.CreateDialog(new TalkDialogItem(quest.QuestType.TalkBefore));
                    talkItem.Instantiate();
                    talkItem.AddCloseCallback(() => openMainDialogAction());
                }
                else
                {
                    openMainDialogAction();
                }
                
                
            }
            else
            {
                openMainDialogAction();
            }

            Update();
        }

        /// <summary>
        /// Unblocks quest char icons controls from clicking. <para/>
        /// Unblocks tapping on quest HUD elements.
        /// </summary>
        private void UnblockPanel()
        {
            _panelIsBlocked = false;
        }

        /// <summary>
        /// Hides the quest panel when the shop panel is opened.
        /// </summary>
        private void HandleOnShopPanelOpened()
        {
            ClosePanel();
        }

        /// <summary>
        /// Reveals the quest panel when the shop panel is closed.
        /// </summary>
        private void HandleOnShopPanelClosed()
        {
            OpenPanel();
        }


        /// <summary>
        /// Updates timer in the certain icon when time for quest is changed. <para/>
        /// Updates time on timer in the character icon when time is updated.
        /// </summary>
        private void HandleOnTimeLeftUpdated(QuestItem quest, int timeLeft)
        {
            for (var i = 0; i < _charViews.Count; i++)
            {
                var charView = _charViews[i];
                if (charView.isActiveAndEnabled && charView.Quest != null && charView.Quest.Id == quest.Id)
                {
                    charView.SetTimeLeftLabel(timeLeft);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Updates the view after quest is atctivated. <para/>
        /// Updates the quest panel with new information after quest was watched.
        /// </summary>
        /// <param name="quest">Quest witch used to be active and now state changed.</param>
        private void HandleOnQuestWatched(QuestItem quest)
        {
            Update();
        }
        
        /// <summary>
        /// Updates the view after quest is blocked or unblocked. <para/>
        /// Updates the quest panel with new information after quest stated changed.
        /// </summary>
        /// <param name="quest">Quest witch got some information updated.</param>
        private void HandleOnQuestBlocked(QuestItem quest, bool shouldBeBlocked)
        {
            Update();
        }

        /// <summary>
        /// Updates the view after task is changed. <para/>
        /// Updates the quest panel with new information after some task updated.
        /// </summary>
        /// <param name="task">Task witch got some information updated.</param>
        private void HandleOnTaskChanged(QuestTask task)
        {
            Update();
        }

        /// <summary>
        /// Blocks quest icons from clicks.
        /// </summary>
        public void BlockAllQuestIcons(bool shouldBeBlocked, params QuestItem[] exceptItems)
        {
            if (_charViews != null)
            {
                List<QuestItem> questItemsWithDontBlockState = null;
                
                if (exceptItems != null)
                {
                    questItemsWithDontBlockState = exceptItems.ToList();
                }
                
                for (var i = 0; i < _charViews.Count; i++)
                {
                    var currentView = _charViews[i];
                    if (currentView.Quest != null && (questItemsWithDontBlockState == null || questItemsWithDontBlockState.Find((x) => x.Id == currentView.Quest.Id) == null))
                    {
                        currentView.CharIcon.Block(shouldBeBlocked);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the quest HUD controller. <para/>
        /// Finds the quest HUD controller if it is available.
        /// </summary>
        /// <returns>The quest HUD element.</returns>
        public QuestHUDElement FindQuestHUDController(QuestItem questItem)
        {
            QuestHUDElement result = null;
            if (_charViews != null && questItem != null)
            {
                result = _charViews.Find(x => x.Quest != null && x.Quest.Id == questItem.Id);
            }

            return result;
        }
    }
}
