/*
 * Shows a bubble over a location point with research progress, a bag icon once the research is
 * done, and a rotating portrait of the characters sent. Instantiate starts UpdateProgressTimer,
 * which redraws the progress bar every second, and Update, which reschedules itself every seven
 * seconds, swaps the shown character, plays the completion sound once and reapplies the blocked
 * state. The item's Update event also calls Update. Destroy removes the character timer and
 * unsubscribes from the item.
 */
using System;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class LocationInProgressOrReadyNVT: NotVanishingToolbarController
{
	private const float _timeBetweenCharacters = 7f;
	private WindowToControllerPivotPoint _windowPivotScript;
	private LocationBubleNVTView _bubleView;
	private int _currentCharacterIndexToShow;
	private TimerListener _charactersUpdateTimer;
	private TimerListener _progressBarTimer;
	private CharacterBaseController _currentShowingCharacter;
	/// <summary>
	/// Makes sure the completion sound plays only once per bubble.
	/// </summary>
	private bool _completeSoundNotPlayed;

	public LocationInProgressOrReadyNVT(LocationPointItem item, Controller parent) 
		: base(item, parent)
	{
		
		Prefab = (GameObject)Resources.Load("LocationPointBuble");
        _currentCharacterIndexToShow = 0;
		_completeSoundNotPlayed = true;
	}
	
	/// <summary>
	/// Falls back to the bubble's own position until the pivot script has been found.
	/// </summary>
	public override Vector3 GetPivotPosition()
	{
        if(_windowPivotScript == null)
            return GameObject.transform.position;
        
        return _windowPivotScript.PivotPoint.position;
    }

	public override void LinkEvents()
	{
		var locationPointItem = Item as LocationPointItem;
		    
        locationPointItem.Update += Update;
		
		// Clicking the bubble raises the item's event that opens the main location dialog.
		UIButton button = GameObject.GetComponent<UIButton>();
        if (button != null)
        {
            button.onClick.Add(new EventDelegate(() =>
            {
                locationPointItem.TriggerOnOpenMainDialogEvent();
            }));
		}

		base.LinkEvents();
	}

	public override void InstantiateController()
	{
		base.InstantiateController();
		
		GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
		// The bubble follows a pivot on the parent's object, and it is required.
		_windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
        if(_windowPivotScript == null)
            throw new Exception("Pivot script lost!");

        _bubleView = GameObject.GetComponent<LocationBubleNVTView>();
        RecalculateNVTPosition(null);
	}

    /// <summary>
    /// Stops rescheduling once GameObject is null. Progress is the elapsed share: with
    /// RealResearchTime 100 and ResearchTimeLeft 25, the bar shows 0.75; converting to float before
    /// dividing avoids integer division.
    /// </summary>
    private void UpdateProgressTimer()
    {
        if (GameObject != null)
        {
            var locationPointItem = Item as LocationPointItem;
            
			if (_progressBarTimer != null)
                TimerDispatcher.Instance.RemoveListener(_progressBarTimer);
            
            bool isInProgress = locationPointItem.ResearchTimeLeft > 0;
            // The bag is visible exactly when no research time is left.
            _bubleView.BagViewObject.SetActive(locationPointItem.ResearchTimeLeft == 0);

            var progressBar = _bubleView.ProgressBar.transform.parent.gameObject;
            if(progressBar.activeSelf != isInProgress)
                progressBar.SetActive(isInProgress);
            if (isInProgress)
            {
                _bubleView.ProgressBar.value = Convert.ToSingle(locationPointItem.RealResearchTime - locationPointItem.ResearchTimeLeft) / locationPointItem.RealResearchTime;
            }

			_progressBarTimer = TimerDispatcher.Instance.AddListner(1, UpdateProgressTimer);
        }
    }

	public override void Update()
	{
		base.Update();
		if (GameObject != null)
		{
		    var locationPointItem = Item as LocationPointItem;

		    if (_charactersUpdateTimer != null)
		        TimerDispatcher.Instance.RemoveListener(_charactersUpdateTimer);

            // Both the timer and the item event call Update, so the pending listener is replaced
            // on each call instead of being stacked.
            _charactersUpdateTimer = TimerDispatcher.Instance.AddListner(7, Update);
		    if (_currentShowingCharacter != null)
		    {
                _bubleView.CharacterIcon.gameObject.SetActive(false);
                _bubleView.CharacterIcon.mainTexture = null;
                _currentShowingCharacter.Destroy();
		        _currentShowingCharacter = null;
		    }
		    bool isInProgress = locationPointItem.ResearchTimeLeft > 0;
		    _bubleView.BagViewObject.SetActive(locationPointItem.ResearchTimeLeft == 0);
		    if (isInProgress)
		    {
		        if (locationPointItem.SendedCharactersForResearching.Count > _currentCharacterIndexToShow)
		        {
		            _currentShowingCharacter = locationPointItem.SendedCharactersForResearching[_currentCharacterIndexToShow].CreateDialogController(this, false, 
		                CharacterRenderToTexture.PivotType.Legs);
		            _currentShowingCharacter.Instantiate();
		            _currentShowingCharacter.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Happy]);
		            _bubleView.CharacterIcon.gameObject.SetActive(true);
		            _bubleView.CharacterIcon.mainTexture = _currentShowingCharacter.AsTexture();
		            // Advances and wraps the index: with two characters it goes 0, 1, 0.
		            _currentCharacterIndexToShow = (_currentCharacterIndexToShow + 1) < locationPointItem.SendedCharactersForResearching.Count ? ++_currentCharacterIndexToShow : 0;
		        }
		    }
		    else if (locationPointItem.ResearchTimeLeft == 0 && _completeSoundNotPlayed)
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Research_completed");
				_completeSoundNotPlayed = false;
            }
		    Block(IsBlocked);
		}
    }

	public override bool Instantiate()
	{
		var instantiateResult = base.Instantiate();
	    if (instantiateResult)
	    {
	        UpdateProgressTimer();
	        Update();
		}

		return instantiateResult;
    }

	public override void Destroy(Item item = null)
	{
		var locationPointItem = Item as LocationPointItem;
		if (_charactersUpdateTimer != null)
			TimerDispatcher.Instance.RemoveListener(_charactersUpdateTimer);
		  
		if (_currentShowingCharacter != null)
		{
			_bubleView.CharacterIcon.gameObject.SetActive(false);
            _bubleView.CharacterIcon.mainTexture = null;
			_currentShowingCharacter.Destroy();	
		}
		
		locationPointItem.Update -= Update;
		base.Destroy (item);
	}
	
	public override void Block(bool shouldBeBlocked)
	{
		base.Block(shouldBeBlocked);
		if (GameObject != null)
		{
			// The sprites include inactive ones, so hidden parts are also gray when the bubble is
			// shown later.
			SpriteRenderer[] sprites = GameObject.GetComponentsInChildren<SpriteRenderer>(true);
			if (sprites != null)
			{
				Color color = shouldBeBlocked ? Color.gray : Color.white;
				for (int i = 0; i < sprites.Length; i++)
					 sprites[i].color = color;
			}
			
			UIButton button = GameObject.GetComponent<UIButton>();
			if (button != null)
				button.EnableButton(!shouldBeBlocked, true);
		}
	}
}
