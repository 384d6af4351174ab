/*
 * Shows the dialog for a location point whose research is still running. It builds a subpanel
 * listing the possible rewards with their chance rings, a countdown with the boost cost, and a
 * bubble that cycles through the characters sent on the research. CreateDialog reuses an already
 * open instance by pointing it at the new location point, and otherwise constructs a new one.
 * Instantiate fills the view, links button and item events, and starts two TimerDispatcher loops:
 * Update reschedules itself every second and UpdateCharacter every seven seconds. Hide removes
 * both listeners and destroys the character controllers.
 */
using System;
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class LocationInProgressDialogController : DialogController
{
	private LocationInProgressOrRewardView _dialogView;
	private LocationInProgressPanel _locationPanel;
	private TimerListener _timerListener;
	private GameObject _prefabSubpanel;
	private GameObject _prefabCharacterCellView;
	private GameObject _prefabForReward;
	private GameObject _panelObject;
	private LocationBubleNVTView _bubleView;
	private CharacterBaseController _characterController;
	/// <summary>
	/// Starts at -1 so that the first increment in UpdateCharacter selects index 0.
	/// </summary>
	private int _currentCharacterNumber = -1;
	private TimerListener _characterExchangeTimer;
	/// <summary>
	/// Seconds between character swaps in the bubble.
	/// </summary>
	private int _characterChangeTime = 7;

	private LocationInProgressDialogController(LocationDialogItem item, Controller parent) 
		: base(item, parent)
	{
		Prefab = (GameObject)Resources.Load("LocationInProcessOrCompleteDialog");
		
		_prefabSubpanel = (GameObject)Resources.Load("LocationInProgress");
		_prefabCharacterCellView = (GameObject)Resources.Load("LocationPointBuble");
		_prefabForReward = (GameObject)Resources.Load("RewardGridItemLocation");
	}

	/// <summary>
	/// When this dialog type is already open, the existing instance is returned with its location
	/// point replaced instead of building a second dialog.
	/// </summary>
	public static LocationInProgressDialogController CreateDialog(LocationDialogItem item, Controller parent)
	{
		LocationInProgressDialogController dialogController = null;

		if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(LocationInProgressDialogController)))
		{
			dialogController = (LocationInProgressDialogController)Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(LocationInProgressDialogController));
			bool isOpened = Toolbox.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(LocationInProgressDialogController));
			// Events are unlinked before the swap because UnLinkEvents reads the item from Item;
			// swapping first would unsubscribe from the new item and leave handlers on the old
			// one.
			if (isOpened)
				dialogController.UnLinkEvents();
			((LocationDialogItem) dialogController.Item).LocationPointItem = item.LocationPointItem;
			if (isOpened)
				dialogController.LinkEvents();
		}
		else
		{
			dialogController = new LocationInProgressDialogController(item, parent);
		}

		return dialogController;
	}
	
	public override void LinkEvents()
	{
		base.LinkEvents();
		var locationPointItem = ((LocationDialogItem)Item).LocationPointItem;
		
		// Boosting takes two clicks: BoostButton only hides itself and reveals AcceptBoostButton,
		// and only the accept click spends the boost.
		_dialogView.CloseButton.onClick.Add(new EventDelegate(() =>
		{
		    ((DialogItem)Item).Close();
		}));

		_locationPanel.BoostButton.onClick.Add(new EventDelegate(() =>
		{
			Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
			_locationPanel.BoostButton.gameObject.SetActive(false);
			_locationPanel.AcceptBoostButton.gameObject.SetActive(true);
		}));

		_locationPanel.AcceptBoostButton.onClick.Add(new EventDelegate(() =>
		{
			Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
			_locationPanel.BoostButton.EnableButton(false, true);
			_locationPanel.AcceptBoostButton.EnableButton(false, true);
			// Both timer loops are stopped before boosting and closing, so neither callback fires
			// again for this dialog.
			TimerDispatcher.Instance.RemoveListener(_timerListener);
			TimerDispatcher.Instance.RemoveListener(_characterExchangeTimer);
		    if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
		    {
		        GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
		    }
			locationPointItem.BoostResearch();
			((DialogItem)Item).Close(); // Close locationInProgress dialog
		}));

		// The close button is disabled during the tutorial stage, so the dialog can only be left
		// through the boost.
		_dialogView.CloseButton.EnableButton(!Toolbox.Instance.TutorialManager.IsTutorialStageNow, true);
		// Any change on the location point closes the dialog, and a block change toggles the boost
		// buttons.
		locationPointItem.Update += CloseWindow;
		locationPointItem.OnLocationBlocked += Block;
	}
    
	public override void UnLinkEvents()
	{
		var locationPointItem = ((LocationDialogItem)Item).LocationPointItem;

		// Clear drops every delegate on these buttons, not only the ones added in LinkEvents.
		_dialogView.CloseButton.onClick.Clear();
		_locationPanel.BoostButton.onClick.Clear();
		_locationPanel.AcceptBoostButton.onClick.Clear();
		locationPointItem.Update -= CloseWindow;
		locationPointItem.OnLocationBlocked -= Block;
		base.UnLinkEvents();
	}

	/// <summary>
	/// The order matters: FillDialog sets _dialogView and _locationPanel, which LinkEvents, Update
	/// and Block all dereference.
	/// </summary>
	public override bool Instantiate()
	{
		bool result = base.Instantiate();
		if (result)
		{
			FillDialog();
			LinkEvents();
			Update();
			UpdateCharacter();
			var locationPointItem = ((LocationDialogItem)Item).LocationPointItem;
			Block(locationPointItem.IsBlocked);
		}

		return result;
	}
    
	public override void Hide(Item item = null)
	{
		// Parent is assumed to be a LocationPointController, and it is refreshed before the dialog
		// goes away.
		var locationPointController = Parent as LocationPointController;
		locationPointController.Update();
		TimerDispatcher.Instance.RemoveListener(_timerListener);
		TimerDispatcher.Instance.RemoveListener(_characterExchangeTimer);
		// Each dragged character cell in the grid owns a character controller that must be
		// destroyed explicitly.
		if (_dialogView.CharactersGrid != null)
		{
			LocationDragData[] gridItems = _dialogView.CharactersGrid.GetComponentsInChildren<LocationDragData>();
			for(var i = 0; i < gridItems.Length; i++)
				gridItems[i].CharacterController.Destroy();
		}
		
		base.Hide(item);
	}

	/// <summary>
	/// Runs once per second: the previous listener is removed before a new one is added, so only
	/// one tick is ever pending.
	/// </summary>
	public override void Update()
	{
		var locationPointItem = ((LocationDialogItem)Item).LocationPointItem;
		string formattedTime = TimeUtils.FormatTime(locationPointItem.ResearchTimeLeft, 2, true);
		if (_dialogView != null)
		{
			_locationPanel.Timer.text = formattedTime;
			_locationPanel.BoostCost.text = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(locationPointItem.ResearchTimeLeft).ToString();
		}

		TimerDispatcher.Instance.RemoveListener(_timerListener);
		// The boost is free during the tutorial or when the computed cost is zero.
		bool isForCrystals = !Toolbox.Instance.TutorialManager.IsTutorialStageNow
			&& Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(locationPointItem.ResearchTimeLeft) > 0;
		ChangeAcceptButtonView(isForCrystals);
		// For example, with 0.5 seconds left, no new tick is scheduled and the dialog closes.
		if (locationPointItem.ResearchTimeLeft >= 1)
			_timerListener = TimerDispatcher.Instance.AddListner(1, Update);
		else
			((DialogItem)Item).Close();
	}

	/// <summary>
	/// Selects the label key, and sets which button is visible only while the accept button is
	/// still hidden, so the per-second refresh does not undo a boost click already made.
	/// </summary>
	private void ChangeAcceptButtonView(bool isForCrystals)
	{
		_locationPanel.BoostForFreeLabel.key = isForCrystals ? "Buttons_confirm" : "Buttons_free_1";
		if (!_locationPanel.AcceptBoostButton.gameObject.activeSelf)
		{
			// A paid boost shows BoostButton first, while a free one goes straight to
			// AcceptBoostButton.
			_locationPanel.BoostButton.gameObject.SetActive(isForCrystals);
			_locationPanel.AcceptBoostButton.gameObject.SetActive(!isForCrystals);
		}
	}

	protected override void ClearDialog()
	{
		NGUITools.Destroy(_panelObject);
		RemoveGridChildren(_dialogView.CharactersGrid);
		RemoveGridChildren(_locationPanel.Rewards);
		if (_characterController != null)
		{
			_characterController.Destroy();
			_characterController = null;
		}
		TimerDispatcher.Instance.RemoveListener(_characterExchangeTimer);
		base.ClearDialog();
	}

	/// <summary>
	/// GetComponentsInChildren also returns the grid's own transform and deeper descendants; the
	/// parent check limits destruction to direct children.
	/// </summary>
	private void RemoveGridChildren(UIGrid grid)
	{
		var childrenObjects = grid.gameObject.GetComponentsInChildren<Transform>();
		foreach( var objectTransform in childrenObjects )
			if (objectTransform.parent == grid.transform)
				 NGUITools.Destroy(objectTransform.gameObject);
	}
	
	private void CloseWindow()
	{
		((DialogItem)Item).Close();
	}

	private void FillDialog()
	{
		var locationPointItem = ((LocationDialogItem)Item).LocationPointItem;
		_dialogView = GameObject.GetComponent<LocationInProgressOrRewardView>();
        if (_dialogView == null)
            throw new Exception("Location dialog view missed!");

        _panelObject = NGUITools.AddChild(GameObject, _prefabSubpanel);
	    _locationPanel = _panelObject.GetComponentInChildren<LocationInProgressPanel>();
	    if (_locationPanel == null)
	        throw new Exception("Child panel missed");

	    if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
	    {
	        // In the tutorial, a pointing hand is placed over the accept button.
	        var touchingHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightTop, 4f);
            touchingHandle.Instantiate();
            touchingHandle.GameObject.transform.parent = _locationPanel.transform;
            touchingHandle.SetPosition(_locationPanel.AcceptBoostButton.transform.position);
	    }
        GameObject bubleObject = NGUITools.AddChild(_dialogView.CharactersGrid.gameObject, _prefabCharacterCellView);
		_bubleView = bubleObject.GetComponent<LocationBubleNVTView>();
		if (_bubleView == null)
		    throw new Exception("Buble script not found!");

		// Only the character icon of the bubble is used here, so the bag and progress bar are
		// hidden.
		_bubleView.BagViewObject.SetActive(false);
		_bubleView.ProgressBar.transform.parent.gameObject.SetActive(false);
		
		_dialogView.Title.key = locationPointItem.LocationPointType.Name;
		// Disabling and then re-enabling the title component makes its enable logic run again with
		// the new key.
		_dialogView.Title.enabled = false;
		_dialogView.Title.enabled = true;
		foreach (var rewardDescription in locationPointItem.PosibleRewardsDescription)
		{
			GameObject itemObject = NGUITools.AddChild(_locationPanel.Rewards.gameObject, _prefabForReward);
			LocationRewardView rewardView = itemObject.GetComponent<LocationRewardView>();
			
			if (rewardView == null)
			    SystemInformationController.Debug("Reward view missed!");

            rewardView.Icon.SetSprite(rewardDescription.PrefabContentName);
		       
	        if (rewardDescription.AmountShouldBeShown)
	        {
	            rewardView.CountLabel.text = rewardDescription.Amount;
	        }
	        else
	        {
	            rewardView.CountLabel.gameObject.SetActive(false);
	            rewardView.CountLabelBackground.gameObject.SetActive(false);
	        }
            
	        // The ring fill is the chance after any matching buff is applied.
	        var chances = CalculateChances(rewardDescription);
	        rewardView.Chance.fillAmount = Convert.ToSingle(chances);
            
	        // Walks ChanceCircleColors from the start, taking each entry's color while its border
	        // is at most the chance, and stops at the first border above it. For example, with
	        // borders 0, 0.3 and 0.7 and a chance of 0.5, the second color is used.
	        var colorOfReward = LocationPointType.ChanceCircleColors[0].Color;
            bool geted = false;
	        for (var i = 0; i < LocationPointType.ChanceCircleColors.Length && !geted; i++)
	        {
	            if (LocationPointType.ChanceCircleColors[i].Border <= chances)
	            {
	                colorOfReward = LocationPointType.ChanceCircleColors[i].Color;
                }
	            else
	            {
	                geted = true;
	            }
	        }
	        rewardView.Chance.color = colorOfReward;

	        // The tooltip supplies the description data that ShowHideTooltip receives on hover.
	        TooltipParentObject tooltip = itemObject.GetComponentInChildren<TooltipParentObject>();
	        if (tooltip == null)
	            throw new Exception("Manufacture producing cell MUST contains tooltip script, but it doesn't");
	        tooltip.DataForFilling = rewardDescription.TooltipDescription;
	        tooltip.TooltipVisibility += ShowHideTooltip;
	    }
	}

	/// <summary>
	/// Starts from the reward's base chance; the first entry in CurrentChances with the same
	/// influence type transforms it through AffectOn, and with no match the base chance is returned
	/// unchanged.
	/// </summary>
	private double CalculateChances(RewardPrefabDescription rewardDescription)
	{
		var item = (((LocationDialogItem)Item).LocationPointItem);
		var buff = item.CurrentChances.Find(elem => elem.Influence == rewardDescription.InfluenceType);
		double result = rewardDescription.Chance;
		if (buff != null)
			result = buff.AffectOn(result);
		 return result;
	}
	
    /// <summary>
    /// On show, builds a title-and-text tooltip parented to the hovered cell; on hide, asks the
    /// interface manager to close it.
    /// </summary>
    private void ShowHideTooltip(GameObject objectToLinkWith, object data, bool isShow)
    {
        if (isShow)
        {
			var locData = data as LocationPointType.LocationPointTooltipDescription;
	        var controller = new SimpleTextTooltipController(
				new TooltipInputTextData(locData.TooltipTitleText, true), 
				new TooltipInputTextData(locData.TooltipDescriptionText, true), 
				Toolbox.Instance.UserInterfacesManagerController);
			
			controller.Instantiate();
			controller.SetParent(objectToLinkWith);
			controller.SetPositionUsingPivotScripts();
		}
        else
        {
            Toolbox.Instance.UserInterfacesManager.CloseTooltip();
		}
    }

	/// <summary>
	/// Reschedules itself every _characterChangeTime seconds while the bubble exists. The character
	/// is replaced only when none is shown yet or more than one was sent, so a single character
	/// stays shown without being rebuilt.
	/// </summary>
	private void UpdateCharacter()
	{
		var locItem = ((LocationDialogItem)Item).LocationPointItem;
		if (_characterExchangeTimer != null)
			TimerDispatcher.Instance.RemoveListener(_characterExchangeTimer);

		if (_bubleView != null)
		{
			_characterExchangeTimer = TimerDispatcher.Instance.AddListner(_characterChangeTime, UpdateCharacter);
            if (_characterController == null || locItem.SendedCharactersForResearching.Count > 1)
            {
                if (_characterController != null)
                {
                    _bubleView.CharacterIcon.gameObject.SetActive(false);
                    _bubleView.CharacterIcon.mainTexture = null;
                    _characterController.Destroy();
                    _characterController = null;
                }
                if (_characterController == null)
                {
                    // The index wraps around: with three characters it goes -1, 0, 1, 2, 0.
                    _currentCharacterNumber++;
                    _currentCharacterNumber = _currentCharacterNumber < locItem.SendedCharactersForResearching.Count ? _currentCharacterNumber : 0;
                }

                var character = locItem.SendedCharactersForResearching[_currentCharacterNumber];
                _characterController = character.CreateDialogController(this, false,
                    CharacterRenderToTexture.PivotType.Legs);
                _characterController.Instantiate();
                _characterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Happy]);
                _bubleView.CharacterIcon.gameObject.SetActive(true);
                // The character is rendered to a texture that the bubble icon displays.
                _bubleView.CharacterIcon.mainTexture = _characterController.AsTexture();
            }
		}
	}

	/// <summary>
	/// Blocking disables both boost buttons, so neither step of the boost can be clicked.
	/// </summary>
	private void Block(bool shouldBeBlocked)
	{
		_locationPanel.BoostButton.EnableButton(!shouldBeBlocked, true);
		_locationPanel.AcceptBoostButton.EnableButton(!shouldBeBlocked, true);
	}
}
