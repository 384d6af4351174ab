/*
 * Drives the kitchen dialog, with experimental, recipe-of-the-day and cook-book tabs plus a
 * separate friend-mode view. It wires view events to KitchenItem operations and item events back
 * into view refreshes. Almost every change ends in Update, which refills the whole view through
 * Fill and FillDialog and then reapplies blocking. DialogState picks the tab and also decides
 * whether the bottom resource lists have desk-pasted amounts subtracted. CreateDialog reuses an
 * already open kitchen dialog instead of making a second one.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class KitchenDialogController : DialogController
    {
        /// <summary>
        /// Passed to Fill on every Update.
        /// </summary>
        private DialogView.Settings _dialogSettings = new DialogView.Settings(true, true);
        
        /// <summary>
        /// Created on first panda request and reused for later textures; ClearDialog destroys it.
        /// </summary>
        private CharacterBaseController _pandaController;

        /// <summary>
        /// GenesisType values that count as elements. CanPasteResource uses this list to route a
        /// resource to the element list.
        /// </summary>
        private readonly List<ResourceSubtypes> _elementSubtypes = new List<ResourceSubtypes>
        {
            ResourceSubtypes.ELEMENT_OF_FIRE_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_WATER_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_EARTH_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_LIGHT_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_DARK_RESOURCE,
            ResourceSubtypes.ELEMENT_OF_AIR_RESOURCE,
        };
        
        /// <summary>
        /// GenesisType values that count as dish ingredients, the second route in CanPasteResource.
        /// </summary>
        private readonly List<ResourceSubtypes> _ingredientsSubtypes = new List<ResourceSubtypes>
        {
            ResourceSubtypes.KITCHEN_DISH_INGREDIENT,
        };

        /// <summary>
        /// Private so that callers go through CreateDialog. A new dialog opens on the experimental
        /// tab, and its prefab is loaded from Resources by the kitchen type's UI prefab name.
        /// </summary>
        private KitchenDialogController(KitchenItem item, Arch.Mvc.Controller parent) : base(new KitchenDialogItem(item), parent)
        {
            Prefab = Resources.Load<GameObject>(item.KitchenType.PrefabForUIName);

            DialogState = KitchenDialogState.EXPERIMENTAL;
        }

        /// <summary>
        /// Hides the base _view with a typed cast of _uniView. It is null when the view is absent
        /// or not a KitchenDialogView, which is why ClearDialog and Block check for null.
        /// </summary>
        private new KitchenDialogView _view
        {
            get { return _uniView as KitchenDialogView; }
        }

        /// <summary>
        /// Set only by the three header button handlers and the constructor. Read when filling,
        /// blocking and pasting.
        /// </summary>
        public KitchenDialogState DialogState { get; private set; }

        /// <summary>
        /// If a kitchen dialog is already open, its Item is replaced with one built from the new
        /// kitchen and the same instance is returned, so parent is ignored in that case.
        /// </summary>
        public static KitchenDialogController CreateDialog(KitchenItem item, Arch.Mvc.Controller parent)
        {
            KitchenDialogController dialog = null;

            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(KitchenDialogController)))
            {
                dialog = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(KitchenDialogController)) as KitchenDialogController;
                dialog.Item = new KitchenDialogItem(item);
            }
            else
            {
                dialog = new KitchenDialogController(item, parent);
            }

            return dialog;
        }
        
    

        /// <summary>
        /// Wiring happens only when the base instantiation succeeded, because every step below
        /// needs the view.
        /// </summary>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                // Starts with the info panel hidden.
                _view.InfoPanel.SetActive(false, KitchenDialogState.RECIPE_OF_THE_DAY);
                // The two panda subscriptions are made here rather than in LinkEvents;
                // UnLinkEvents removes them too.
                _view.KitchenExperimentView.OnShowPanda += HandleOnShowPanda;
                _view.RecipOfTheDayView.NotAvailableView.OnShowPanda += HandleOnShowPanda;
                // Update fills the view before LinkEvents subscribes, so the first fill does not
                // fire any of the handlers linked below.
                Update();
                LinkEvents();

                KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;

                // Applies the kitchen's current blocked flag right away rather than waiting for
                // the item's BlockDialogController event.
                Block(itemDescription.IsDialogControllerBlocked);
            }

            return result;
        }

        /// <summary>
        /// Subscribes to item events, application pause, header and tab views, and every
        /// recipe-of-the-day and friend card. Each subscription here has a matching removal in
        /// UnLinkEvents, so a handler added here must be removed there as well.
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();

            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            
            Toolbox.Instance.OnApplicationPaused += HandleOnApplicationPaused;
            itemDescription.BlockDialogController += Block;
            itemDescription.Update += Update;
            itemDescription.OnExperimentDeskBoosted += HandleOnExperimentDeskBoosted;
            itemDescription.OnRecipeOfTheDayCollected += HandleRecipeOfTheDayCollected;
            itemDescription.OnBonusQuestCollected += HandleBonusQuestCollected;
            itemDescription.OnFriendRewardCollected += HandleFriendRewardCollected;
            _view.OnElementResourceClicked += HandleOnElementResourceClicked;
            _view.OnIngredientResourceClicked += HandleOnIngredientResourceClicked;
            _view.KitchenExperimentView.OnRemovePastedResource += HandleOnRemovePastedResource;
            _view.KitchenExperimentView.OnCollectClicked += HandleOnCollectExperimentalDishClicked;
            _view.KitchenExperimentView.OnCookButtonClicked += HandleOnExperimentMakeDishButtonClicked;
            _view.KitchenExperimentView.RecoveryPanel.OnSpeedUpButtonClicked += HandleOnSpeedUpExpRecoveryButtonClicked;
            _view.KitchenExperimentView.OnAcceptNewStageButtonClicked += HandleOnAcceptNewStageButtonClicked;
            _view.OnHeaderRightButtonClicked += HandleOnHeaderRightButtonClicked;
            _view.OnHeaderCenterButtonClicked += HandleOnHeaderCenterButtonClicked;
            _view.OnHeaderLeftButtonClicked += HandleOnHeaderLeftButtonClicked;
            _view.BookOfRecipesView.OnMakeRecipeClicked += HandleOnMakeRecipeClicked;
            itemDescription.OnDailyTimerFinishedRefreshing += HandleOnDailyTimerFinishedRefreshing;
            // One loop per card event; all loops walk the same RecipeCards array.
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].OnReceiptTimerDispatch += HandleOnReceptTimerDispatch;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnCookButtonClicked +=
                    HandleOnCookRecipeOfDayButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnCallHelpCellButtonClicked += HandleOnCallHelpCellButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnThankCellButtonClicked += HandleOnThankCellButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].DoneStateView.OnCollectButtonClicked +=
                    HandleOnCollectRecipeOfDayButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].PrepareStateView.OnBoostButtonClicked +=
                    HandleOnBoostRecipeOfDayButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnOpenCardRemovalButtonClicked +=
                    HandleOpenCardRemovalWindow;
            }
            _view.RecipOfTheDayView.DeleteView.OnRemoveButtonClicked +=
                HandleOnRemoveRecipeButtonClicked;
            _view.RecipOfTheDayView.BonusView.OnCollectButtonClicked += HandleOnCollectBonusQuestClicked;
            // Friend cards are a separate array from the recipe-of-the-day cards.
            for (int i = 0; i < _view.KitchenFriendView.RecipeCards.Length; i++)
            {
                _view.KitchenFriendView.RecipeCards[i].OnGiveButtonClicked += HandleOnGiveIngredientClicked;
            }
        }

        /// <summary>
        /// Mirrors LinkEvents and also removes the panda handlers added in Instantiate.
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;

            Toolbox.Instance.OnApplicationPaused -= HandleOnApplicationPaused;
            itemDescription.BlockDialogController -= Block;
            itemDescription.Update -= Update;
            itemDescription.OnExperimentDeskBoosted -= HandleOnExperimentDeskBoosted;
            itemDescription.OnRecipeOfTheDayCollected -= HandleRecipeOfTheDayCollected;
            itemDescription.OnFriendRewardCollected -= HandleFriendRewardCollected;
            itemDescription.OnBonusQuestCollected -= HandleBonusQuestCollected;
            _view.OnElementResourceClicked -= HandleOnElementResourceClicked;
            _view.OnIngredientResourceClicked -= HandleOnIngredientResourceClicked;
            _view.KitchenExperimentView.OnRemovePastedResource -= HandleOnRemovePastedResource;
            _view.KitchenExperimentView.OnCollectClicked -= HandleOnCollectExperimentalDishClicked;
            _view.KitchenExperimentView.OnCookButtonClicked -= HandleOnExperimentMakeDishButtonClicked;
            _view.KitchenExperimentView.RecoveryPanel.OnSpeedUpButtonClicked -= HandleOnSpeedUpExpRecoveryButtonClicked;
            _view.KitchenExperimentView.OnAcceptNewStageButtonClicked -= HandleOnAcceptNewStageButtonClicked;
            _view.RecipOfTheDayView.NotAvailableView.OnShowPanda -= HandleOnShowPanda;
            _view.KitchenExperimentView.OnShowPanda -= HandleOnShowPanda;
            _view.OnHeaderRightButtonClicked -= HandleOnHeaderRightButtonClicked;
            _view.OnHeaderCenterButtonClicked -= HandleOnHeaderCenterButtonClicked;
            _view.OnHeaderLeftButtonClicked -= HandleOnHeaderLeftButtonClicked;
            _view.BookOfRecipesView.OnMakeRecipeClicked -= HandleOnMakeRecipeClicked;
            itemDescription.OnDailyTimerFinishedRefreshing -= HandleOnDailyTimerFinishedRefreshing;
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].OnReceiptTimerDispatch -= HandleOnReceptTimerDispatch;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnCookButtonClicked -=
                    HandleOnCookRecipeOfDayButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnCallHelpCellButtonClicked -= HandleOnCallHelpCellButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnThankCellButtonClicked -= HandleOnThankCellButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].DoneStateView.OnCollectButtonClicked -=
                    HandleOnCollectRecipeOfDayButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].PrepareStateView.OnBoostButtonClicked -=
                    HandleOnBoostRecipeOfDayButtonClicked;
            }
            for (int i = 0; i < _view.RecipOfTheDayView.CardsView.RecipeCards.Length; i++)
            {
                _view.RecipOfTheDayView.CardsView.RecipeCards[i].RecipeStateView.OnOpenCardRemovalButtonClicked -=
                    HandleOpenCardRemovalWindow;
            }
            _view.RecipOfTheDayView.DeleteView.OnRemoveButtonClicked -=
                HandleOnRemoveRecipeButtonClicked;
            _view.RecipOfTheDayView.BonusView.OnCollectButtonClicked -= HandleOnCollectBonusQuestClicked;
            for (int i = 0; i < _view.KitchenFriendView.RecipeCards.Length; i++)
            {
                _view.KitchenFriendView.RecipeCards[i].OnGiveButtonClicked -= HandleOnGiveIngredientClicked;
            }
        }

        /// <summary>
        /// Sets the title from the kitchen type name, then rebuilds the body for the current tab or
        /// friend mode.
        /// </summary>
        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            _view.TitleView.Title.SetKey(itemDescription.KitchenType.Name);
            
            FillDialog();
        }

        private void FillDialog()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            
            // Outside friend mode, the header handlers are called with false before SetView to
            // show the matching tab. The recipe-of-the-day content is filled only when that tab is
            // active.
            if(Toolbox.Instance.isFriendModeActive == false)
            {
                switch (DialogState)
                {
                    case KitchenDialogState.EXPERIMENTAL:
                        _view.HandleOnRightButtonClicked(false);
                        break;
                    case KitchenDialogState.RECIPE_OF_THE_DAY:
                        _view.HandleOnCenterButtonClicked(false);
                        FillRecipeOfTheDay();
                        break;
                    case KitchenDialogState.COOK_BOOK:
                        _view.HandleOnLeftButtonClicked(false);
                        break;
                }
                _view.SetView(DialogState, itemDescription);
                FillBottomResources(true,true);
            }
            else
            {
                // Friend mode shows the FRIEND layout and fills only ingredients; element lists
                // are not set here.
                FillBottomResources(false, true);
                _view.SetView(KitchenDialogState.FRIEND, itemDescription);
            }
        }

        /// <summary>
        /// Each flag refreshes one bottom row, so click handlers can redraw only the row they
        /// changed. The ingredient list also feeds the friend view's bottom row.
        /// </summary>
        private void FillBottomResources(bool fillElements, bool fillIngredients)
        {
            if (!fillElements && !fillIngredients) {
                return;
            }

            if (fillElements) {
                List<ResourceItem> en = GetResourceElementsValidForPasting();
                _view.SetBottomElements(en);
            }
            if (fillIngredients) {
                List<ResourceItem> bn = GetResourceIngredientsValidForPasting();
                _view.SetBottomIngredients(bn);
                _view.KitchenFriendView.SetBottomIngredients(bn);
            }
        }
				
		/// <summary>
		/// Gets owned element resources. On the experimental tab it subtracts what is already
		/// placed on the desk and drops entries with nothing left. For example, 3 owned fire
		/// elements with 2 placed show 1, and with 3 placed the entry is removed. The Count change
		/// is made on the ResourceItem objects the query returned.
		/// </summary>
		private List<ResourceItem> GetResourceElementsValidForPasting() {
            List<ResourceItem> elements = Toolbox.Instance.PlayerObserverData.ResourceItems
            .GetAllResourcesOfTypes(_elementSubtypes, true, true);

            if(elements != null
               && DialogState == KitchenDialogState.EXPERIMENTAL)
            {
                // Walks backwards so RemoveAt does not shift entries that have not been checked
                // yet.
                for (int j = elements.Count - 1; j >= 0; j--) 
                { 
                    int num = _view.KitchenExperimentView.GetPastedCountOfResource(elements[j].ResourceType);
                    elements[j].Count -= num;
                    if (elements[j].Count <= 0) 
                    {
                        elements.RemoveAt(j); 
                    }
                }
            }

            return elements;
        }

        /// <summary>
        /// Allows a paste only when the desk has a free cell for the resource and the resource
        /// still has a count left after the desk subtraction. The resource's GenesisType picks
        /// which list is searched, and any other GenesisType returns false.
        /// </summary>
        private bool CanPasteResource(ResourceType resource) {
            if (_view.KitchenExperimentView.HaveCellsToAddResource(resource)) {
                if (this._elementSubtypes.Contains(resource.GenesisType)) {
                    List<ResourceItem> en = this.GetResourceElementsValidForPasting();
                    // Matches by ResourceType Id, so an entry removed for being fully placed makes
                    // this return null.
                    ResourceItem a = en.Find( (ResourceItem e) => {
                        return e.ResourceType.Id == resource.Id;
                    });
                    return a != null;
                } else if (this._ingredientsSubtypes.Contains(resource.GenesisType)) {
                    List<ResourceItem> b = this.GetResourceIngredientsValidForPasting();
                    ResourceItem d = b.Find( (ResourceItem e) => {
                        return e.ResourceType.Id == resource.Id;
                    });
									  return d != null;
								}
							}
							return false;
						}

        /// <summary>
        /// Same subtraction as the element version, applied to dish ingredients; it is also used
        /// for the friend view.
        /// </summary>
        private List<ResourceItem> GetResourceIngredientsValidForPasting()
        {
            List<ResourceItem> ingredients = Toolbox.Instance.PlayerObserverData.ResourceItems
            .GetAllResourcesOfTypes(_ingredientsSubtypes, true, true);

            if(ingredients != null
               && DialogState == KitchenDialogState.EXPERIMENTAL)
            {
                for (int j = ingredients.Count - 1; j >= 0; j--) 
                { 
                    int num = _view.KitchenExperimentView.GetPastedCountOfResource(ingredients[j].ResourceType);
                    ingredients[j].Count -= num;
                    if (ingredients[j].Count <= 0) 
                    {
                        ingredients.RemoveAt(j); 
                    }
                } 
            }

            return ingredients;
        }

        private void FillRecipeOfTheDay()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            // Below the admin unlock level, only the not-available panel is shown, with that level
            // passed to it, and the bonus and card panels are hidden.
            if (Toolbox.Instance.PlayerObserverData.PlayerData.Level <
                Toolbox.Instance.AdminData.AltarType.LevelForAvaliable)
            {
                _view.RecipOfTheDayView.NotAvailableView.Show(
                    Toolbox.Instance.AdminData.AltarType.LevelForAvaliable);
                _view.RecipOfTheDayView.NotAvailableView.gameObject.SetActive(true);
                _view.RecipOfTheDayView.BonusView.gameObject.SetActive(false);
                _view.RecipOfTheDayView.CardsView.gameObject.SetActive(false);
            }
            else
            {
                _view.RecipOfTheDayView.NotAvailableView.gameObject.SetActive(false);
                _view.RecipOfTheDayView.BonusView.gameObject.SetActive(true);
                _view.RecipOfTheDayView.CardsView.gameObject.SetActive(true);
                _view.RecipOfTheDayView.BonusView.SetView(itemDescription.BonusQuest);
                // The player's level is passed as the count argument, together with the kitchen's
                // level thresholds for two- and three-star recipes.
                var recipeCount = Toolbox.Instance.PlayerObserverData.PlayerData.Level;
                _view.RecipOfTheDayView.CardsView.SetView(itemDescription.RecipeOfTheDayItems,recipeCount,
                    itemDescription.KitchenType.TwoStarRecipeLevelAvailable,
                    itemDescription.KitchenType.ThreeStarRecipeLevelAvailable);
            }
        }

        /// <summary>
        /// Opens the info panel for the tab that is currently shown.
        /// </summary>
        protected override void ShowInfo()
        {
            base.ShowInfo();
            HandleInfoButtonClicked(DialogState);
        }

        
        /// <summary>
        /// Fill rebuilds the view, so blocking is applied again afterwards to keep the rebuilt
        /// controls in the kitchen's current blocked state.
        /// </summary>
        public override void Update()
        {
            base.Update();

            Fill(_dialogSettings);

            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            Block(itemDescription.IsDialogControllerBlocked);
        }

        /// <summary>
        /// Frees the panda render controller and hides both bottom resource rows; the null check
        /// covers a view that was never created.
        /// </summary>
        protected override void ClearDialog()
        {
            base.ClearDialog();

            if (_pandaController != null)
            {
                _pandaController.Destroy();
                _pandaController = null;
            }

            if (_view != null)
            {
                _view.HideBottomResource();
                _view.KitchenFriendView.HideBottomResource();
            }
        }

        /// <summary>
        /// In friend mode the view is blocked with the FRIEND state instead of the current tab.
        /// </summary>
        private void Block(bool willBeBlocked)
        {
             if (_view != null && Toolbox.Instance.isFriendModeActive == false)
            {
                _view.Block(DialogState, willBeBlocked);
            }
            else if(_view != null)
            {
                _view.Block(KitchenDialogState.FRIEND,willBeBlocked);
            }
        }
        
        /// <summary>
        /// Adds to the desk only when the kitchen is not blocked, the experimental tab is shown,
        /// and CanPasteResource passes. Otherwise the click is ignored with no feedback.
        /// </summary>
        private void AddResourceToExperimentalDesk(ResourceType resourceType)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            
            if (!itemDescription.IsDialogControllerBlocked
                && DialogState == KitchenDialogState.EXPERIMENTAL
                && CanPasteResource(resourceType))
            {
                _view.KitchenExperimentView.AddIngredient(resourceType);
            }
        }

        /// <summary>
        /// Only a resume unblocks the view; a pause leaves it as it is.
        /// </summary>
        private void HandleOnApplicationPaused(bool nowPaused)
        {
            if (nowPaused == false)
            {
                Block(false);
            }
        }

        /// <summary>
        /// Refreshes only the element row after a paste, since only element counts changed.
        /// </summary>
        private void HandleOnElementResourceClicked(ResourceType resourceType)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            if(!itemDescription.ElementAndResourceButtonsAtExpKitchenShouldBeBlocked)
            {
                AddResourceToExperimentalDesk(resourceType);
                FillBottomResources(true, false);
            }
        }

        /// <summary>
        /// The ingredient counterpart of the element handler; it refreshes only the ingredient row.
        /// </summary>
        private void HandleOnIngredientResourceClicked(ResourceType resourceType)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            if(!itemDescription.ElementAndResourceButtonsAtExpKitchenShouldBeBlocked)
            {
                AddResourceToExperimentalDesk(resourceType);
                FillBottomResources(false, true);
            }
        }

        /// <summary>
        /// A full Update rebuilds both rows, so the removed resource's count comes back.
        /// </summary>
        private void HandleOnRemovePastedResource(ResourceType cell)
        {
            Update();
        }

        /// <summary>
        /// Drops the pending dish reward, if any, at the desk's result position, then claims the
        /// dish whether or not a reward was present.
        /// </summary>
        private void HandleOnCollectExperimentalDishClicked()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;

            if (itemDescription.ExperimentalDishToClaim != null)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(
                    itemDescription.ExperimentalDishToClaim,
                    _view.KitchenExperimentView.DropResultPosition.position, false);
            }
            itemDescription.KitchenExperimentalClaimDish();
        }

        private void HandleOnCookRecipeOfDayButtonClicked(long recipeId)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.MakeRecipeOfTheDay(recipeId);
        }

        /// <summary>
        /// Collects only when the reward fits in storage; otherwise nothing happens here. An
        /// unknown id is only logged.
        /// </summary>
        private void HandleOnCollectRecipeOfDayButtonClicked(long recipeId)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            var recipeItem = itemDescription.RecipeOfTheDayItems.Find(x => x.Id == recipeId);

            if(recipeItem != null){
                bool isRecipeFitsInStorage = Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(recipeItem.KitchenRecipeType.Reward, false);
                if (isRecipeFitsInStorage)
                {
                    itemDescription.CollectRecipeOfTheDay(recipeId);
                }
            }else{
                SystemInformationController.Debug("Recipe of the day Id "+recipeId+" not found");
            }

            
            
        }

        private void HandleOnBoostRecipeOfDayButtonClicked(KitchenRecipeItem recipe)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.BoostRecipeOfTheDayCooking(recipe);
        }

        private void HandleOnRemoveRecipeButtonClicked(long recipeId)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.RemoveRecipeOfTheDayCard(recipeId);
        }

        private void HandleOnCollectBonusQuestClicked()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.CollectBonusQuest();
        }

        private void HandleOnGiveIngredientClicked(long recipeId, int cellNumber)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.GiveIngredientToFriend(recipeId, cellNumber);
        }

        /// <summary>
        /// Checks whether one unit of resource 199 fits in storage before cooking. If it fits, a
        /// clone of the pasted resource types is sent to the item. If not, the dialog closes and
        /// the storage-full dialog opens for that resource.
        /// </summary>
        private void HandleOnExperimentMakeDishButtonClicked()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            var requirementPageCountCheck = new Requirement((new Requirement_Proto
            {
                Type = RequirementType.RESOURCE,
                Element = 199,
                Count = 1
            }));

            var isRequirementFitsInStorage = Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(requirementPageCountCheck, false);
            if (isRequirementFitsInStorage)
            {
                itemDescription.ExperimentMakeDish(_view.KitchenExperimentView.GetPastedTypesCloneList());
            }
            else
            {
                Close();
                Toolbox.Instance.RequirementsManager.ShowDialogResourceStorageIsFull(requirementPageCountCheck.ResourceType);
            }
        }

        /// <summary>
        /// Drops each reward at dropPos when the list is not null, then clears the desk grid and
        /// redraws the current tab.
        /// </summary>
        private void HandleOnCollectExperimentalDishButtonClicked(List<Requirement> rewards, Vector3 dropPos)
        {
            if (rewards != null)
            {
                var manager = Toolbox.Instance.RequirementsManager;
                foreach (var requirement in rewards)
                {
                    manager.DropAndCollect(requirement, dropPos);
                }
            }

            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            _view.KitchenExperimentView.ClearPreparedResourcesGrid();
            _view.SetView(DialogState, itemDescription);
        }

        public void HandleOpenCardRemovalWindow(KitchenRecipeItem recipe)
        {
            _view.RecipOfTheDayView.DeleteView.OpenWindow(recipe);
        }
        
        private void HandleOnSpeedUpExpRecoveryButtonClicked()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.BoostExperimentRestoring();
        }

        private void HandleOnAcceptNewStageButtonClicked()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.CloseStageMessageWindow();
        }

        /// <summary>
        /// The character is created and started on its happy animation only once; later calls just
        /// assign its existing render texture to the given UITexture.
        /// </summary>
        private void HandleOnShowPanda(UITexture texture)
        {
            var pandaType = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(12);
            if (_pandaController == null)
            {
                _pandaController = pandaType.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
                _pandaController.Instantiate();
                _pandaController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Happy]);
            }

            texture.mainTexture = _pandaController.AsTexture();
        }

        /// <summary>
        /// Redraws the experimental tab regardless of which tab DialogState holds.
        /// </summary>
        private void HandleOnExperimentDeskBoosted()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;

            _view.SetView(KitchenDialogState.EXPERIMENTAL, itemDescription);
        }

        /// <summary>
        /// Drops the reward from the dish icon of the card the cards view reports as active.
        /// </summary>
        private void HandleRecipeOfTheDayCollected(Requirement requirement)
        {
            int activeCardIndex = _view.RecipOfTheDayView.CardsView.GetIndexActiveCard();
            Vector3 pointerIcon = _view.RecipOfTheDayView.CardsView.RecipeCards[activeCardIndex].DoneStateView.DishIcon.transform.position;
            Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, pointerIcon);
            
        }

        private void HandleBonusQuestCollected(Requirement requirement)
        {
            Vector3 pointerIcon = _view.RecipOfTheDayView.BonusView.RewardButton.transform.position;
            Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, pointerIcon);
        }

        /// <summary>
        /// Experience and money rewards fly from the matching pivot on the friend card at
        /// recipeIndex. Any other subtype starts from Vector3.zero.
        /// </summary>
        private void HandleFriendRewardCollected(Requirement requirement, int recipeIndex)
        {
            Vector3 cardsPivot = Vector3.zero;
            if (requirement.ResourceType.GenesisType == ResourceSubtypes.BONUS_XP_RESOURCE)
            {
                cardsPivot = _view.KitchenFriendView.RecipeCards[recipeIndex].ExperiencePivot.position;
            }
            else if (requirement.ResourceType.GenesisType == ResourceSubtypes.MONEY_RESOURCE)
            {
                cardsPivot = _view.KitchenFriendView.RecipeCards[recipeIndex].GoldPivot.position;
            }
            
            Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, cardsPivot);
        }

        /// <summary>
        /// Passes each card's timer tick to the prepare-state view so it can redraw its timer from
        /// the recipe item.
        /// </summary>
        void HandleOnReceptTimerDispatch(KitchenRecipeItem item,KitchenCardPrepareStateView view)
        {
            view.UpdateTimer(item);
        }

        private void HandleOnDailyTimerFinishedRefreshing()
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.RefreshRecipeOfTheDay();
        }
        
        /// <summary>
        /// Each header button plays the click sound, sets the tab and calls Update, which refills
        /// the dialog for the new state.
        /// </summary>
        private void HandleOnHeaderRightButtonClicked()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            DialogState = KitchenDialogState.EXPERIMENTAL;
            Update();
        }
        
        private void HandleOnHeaderCenterButtonClicked()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            DialogState = KitchenDialogState.RECIPE_OF_THE_DAY;
            Update();
        }
        
        private void HandleOnHeaderLeftButtonClicked()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            DialogState = KitchenDialogState.COOK_BOOK;
            Update();
        }
        
        private void HandleOnCallHelpCellButtonClicked(long recipeId, int cellNumber)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.CallHelpRecipeOfTheDay(recipeId, cellNumber);
        }

        private void HandleOnThankCellButtonClicked (long recipeId, int cellNumber)
        {
            KitchenItem itemDescription = (Item as KitchenDialogItem).KitchenItem;
            itemDescription.ThankRecipeOfTheDay(recipeId, cellNumber);
        }

        /// <summary>
        /// Does nothing for the FRIEND state; otherwise shows the info panel for DialogState.
        /// </summary>
        private void HandleInfoButtonClicked(KitchenDialogState currentState)
        {
            if (currentState == KitchenDialogState.FRIEND) return;
			_view.InfoPanel.SetActive(true, DialogState);

        }

        /// <summary>
        /// Switches to the experimental tab first, because AddResourceToExperimentalDesk requires
        /// that state. Then it replays each recipe cell's resource as a bottom-row click. Resources
        /// that are neither element nor kitchen ingredient are skipped, and clicks that fail
        /// CanPasteResource are dropped, so a recipe the player cannot fully supply fills only part
        /// of the desk.
        /// </summary>
        private void HandleOnMakeRecipeClicked(KitchenRecipeType recipe)
        {
            HandleOnHeaderRightButtonClicked();
            for (int i = 0; i < recipe.CellTypes.Count; i++) {
                ResourceType res = recipe.CellTypes[i].Toll.ResourceType;
                if (res.IsElementType()) {
                    this.HandleOnElementResourceClicked(res);
                } else if (res.GenesisType == ResourceSubtypes.KITCHEN_DISH_INGREDIENT) {
                    this.HandleOnIngredientResourceClicked(res);
                }
            }
        }
    }
}
