/*
 * Displays a locked element's unlock cost and required level and runs a two-step unlock: the first
 * click checks the element's price and arms confirmation, either directly if affordable or through
 * the not-enough-resources dialog callback; the second click raises OnUnlockButtonClicked. SetView
 * and OnDisable disarm confirmation so each showing starts at step one.
 */
using Assets.Entities;
using System;

public class CustomizeUnlockWidgetView : UnityEngine.MonoBehaviour
{
  public Action OnUnlockButtonClicked;
    [UnityEngine.SerializeField]
    private ButtonWithConfirmationAndCost _unlockButton;
    [UnityEngine.SerializeField]
    private UILabel _descriptionLabel;
    /// <summary>
    /// Set by SetView; the click handler uses it to look up the element's unlock price.
    /// </summary>
    private int _currentSetElementId;

    public void Awake()
    {
    _unlockButton.onClick.Add(new EventDelegate(new EventDelegate.Callback(HandleUnlockButtonClicked)));
    }

    public void SetView(int setElementId, int cost, int levelToUnlock)
    { 
       _currentSetElementId = setElementId;
      _unlockButton.Cost = cost;
      _descriptionLabel.text = string.Format(Localization.Get("customize_need_level", true), levelToUnlock);
    _unlockButton.IsConfirmationActive = false;
    }
  private void HandleUnlockButtonClicked()
  {
    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
    if(!_unlockButton.IsConfirmationActive)
    {
      Requirement priceForBuying = Toolbox.Instance.AdminData.CustomizeManagerType.FindSetElementById(_currentSetElementId).UnlockPrice;
      bool hasResourceForBuying = Toolbox.Instance.RequirementsManager.Has(priceForBuying);
      if (hasResourceForBuying)
      {
        _unlockButton.IsConfirmationActive = true;
      }
      else
      {
        // Confirmation is armed only from the dialog's callback, not right away.
        Toolbox.Instance.RequirementsManager.ShowDialogNotEnoughResources(new System.Collections.Generic.List<Requirement>() { priceForBuying }, () =>
        {
          _unlockButton.IsConfirmationActive = true;
        }, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
      }
    }
    else
    {
      OnUnlockButtonClicked?.Invoke();
    }
  }
  public void SetActive(bool active)
  {
    gameObject.SetActive(active);
  }
  public void Block(bool willBeBlocked)
    {
    // Inverted because EnableButton takes an enable flag.
    _unlockButton.EnableButton(!willBeBlocked, true);

  }

  private void OnDisable()
  {
    _unlockButton.IsConfirmationActive = false;
  }
}
