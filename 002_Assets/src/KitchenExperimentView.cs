/*
 * Drives the kitchen experiment screen by reading the player's kitchen state from the shared
 * Toolbox and showing exactly one of five modes: collect, new stage, restore (cooking in
 * progress), panda prompt or prepare. UpdateView picks the mode, and each SwitchTo method sets the
 * visibility of every panel, so no earlier mode's panels stay visible. Clicks from the prepare,
 * new-season and collect child views are re-raised as this view's own events for an outside
 * controller. AddIngredient refreshes the mode after adding, so an empty desk can change to a
 * filled one. Block passes input blocking down to the child panels.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using Message;
using UnityEngine;

public class KitchenExperimentView : MonoBehaviour
{
  [SerializeField]
  private UILocalize _seasonTitle;
  [SerializeField]
  private GameObject _ribbonParent;
  [SerializeField]
  private GameObject _whiteBGPanel;
  [SerializeField]
  private KitchenExperimentalRecoveryView _recoveryPanel;
  [SerializeField]
  private KitchenExperimentCollectView _collectView;
  [SerializeField]
  public Transform DropResultPosition;
  [SerializeField]
  private KitchenExperimentalNewSeasonView _newSeasonView;
  [SerializeField]
  private KitchenExperimentPrepareView _prepareView;

  [SerializeField]
  private GameObject _panda;

  [HeaderAttribute("Board")]
  [SerializeField]
  private GameObject _handle;
  [SerializeField]
  private UISprite _board;

  /// <summary>
  /// Stays null in the code shown here; clicks reach this view through _prepareView.OnCookClicked
  /// instead.
  /// </summary>
  private EventDelegate _onCookButtonClickedDelegate;

  /// <summary>
  /// Raised with the panda texture when the new-stage or panda mode is shown, so a listener can
  /// fill or animate it.
  /// </summary>
  public event Action<UITexture> OnShowPanda;
  public event Action<ResourceType> OnRemovePastedResource;
  public event Action OnCookButtonClicked;
  public event Action OnAcceptNewStageButtonClicked;
  public event Action OnCollectClicked;

  public KitchenExperimentalRecoveryView RecoveryPanel
  {
    get { return _recoveryPanel; }
  }

  /// <summary>
  /// Each subscription is removed before it is added, so the handlers are attached once even if
  /// Awake runs again on the same component.
  /// </summary>
  private void Awake()
  {
    //subscribing for prepare view links
    _prepareView.OnCookClicked -= HandleOnCookButtonClicked;
    _prepareView.OnCookClicked += HandleOnCookButtonClicked;
    _prepareView.OnRemovePastedResource -= HandleOnRemovePastedResource;
    _prepareView.OnRemovePastedResource += HandleOnRemovePastedResource;

    //new season panel
    _newSeasonView.OnOkButtonClicked -= HandleOnAcceptNewStageButtonClicked;
    _newSeasonView.OnOkButtonClicked += HandleOnAcceptNewStageButtonClicked;
    
    //collect view
    _collectView.OnCollectClicked -= HandleOnCollectClicked;
    _collectView.OnCollectClicked += HandleOnCollectClicked;
  }

  public void ClearPreparedResourcesGrid()
  {
    _prepareView.ClearIngredientsGrid();
  }

  public void AddIngredient(ResourceType resource)
  {
    _prepareView.AddResource(resource);
    UpdateView();
  }

  public void UpdateView()
  {
    // The cooking timer decides between restore and the other modes. A positive time left means an
    // experiment is still cooking.
    var kitchenItem = MonoSingleton<Toolbox>.Instance.DynamicData.KitchenItem;
    var timeLeft = TimeUtils.CalculateTimeToFinish(kitchenItem.StartTimeForCookExperiment, kitchenItem.KitchenType.ExperimentRecipeCookTime);
    var isRestorePanel = timeLeft > 0;
    var canShowNewStagePanel = !kitchenItem.CurrentStageItem.PlayerHaveReadNewStageText;
    // A dish is ready to claim only after cooking has finished and both the dish and the cooked
    // cells are set. For example, with 30 seconds left, this is false even if a dish is stored.
    var haveToClaim = (!isRestorePanel && (kitchenItem.ExperimentalDishToClaim != null) && (kitchenItem.PastedExperimentalCellsToBeCooked != null));

    // The modes are checked in priority order: claim, then unread new-stage text, then cooking in
    // progress, then panda or prepare.
    if (haveToClaim)
    {
      SwitchToCollectState(kitchenItem.GetRecourcesAndSucces(kitchenItem.PastedExperimentalCellsToBeCooked, kitchenItem.CurrentStageItem.KitchenStageType.Id, kitchenItem.ExperimentalDishToClaim), new List<Requirement> { kitchenItem.ExperimentalDishToClaim });
    }
    else if (canShowNewStagePanel)
    {
      SwitchToNewStageState(kitchenItem.CurrentStageItem.PreviousStageType.Name, kitchenItem.CurrentStageItem.KitchenStageType.Name);
    }
    else if (isRestorePanel)
    {
      SwitchToRestoreState(kitchenItem.CurrentStageItem.KitchenStageType.Name);
    }
    else
    {
      // In this branch the new-stage text has been read and nothing is cooking, so the choice here
      // depends only on whether the desk is empty.
      var pandaState = kitchenItem.CurrentStageItem.PlayerHaveReadNewStageText && IsDeskEmpty() && !isRestorePanel;

      if (pandaState)
      {
        SwitchToClickOnElementPandaState(kitchenItem.CurrentStageItem.KitchenStageType.Name);
      }
      else
      {
        SwitchToPrepareState(kitchenItem.CurrentStageItem.KitchenStageType.Name);
      }
    }

    //pasted view

    var haveResources = false;
    var havePastedCell = false;
    // These checks are only made while nothing is cooking. Otherwise both flags stay false.
    if (!isRestorePanel)
    {
      haveResources = _prepareView.HavePastedElement();
      havePastedCell = _prepareView.HavePastedIngredient();
    }
  }

  public bool IsDeskEmpty()
  {
    // The desk counts as empty when the prepare view reports zero pasted resources of any type.
    return _prepareView.GetAllPastedResourcesCount() == 0;
  }

  public bool HaveCellsToAddResource(ResourceType res)
  {
    return _prepareView.HaveCellsToAddResource(res);
  }

  public int GetPastedCountOfResource(ResourceType resType)
  {
    return _prepareView.GetPastedCountOfResource(resType);
  }

  public List<ResourceType> GetPastedTypesCloneList()
  {
    return _prepareView.GetPastedTypesCloneList();
  }

  #region Event handlers

  /// <summary>
  /// Handlers re-raise each child's event only when this view has subscribers. An event with no
  /// handlers is null in C#.
  /// </summary>
  private void HandleOnCookButtonClicked()
  {
    if (OnCookButtonClicked != null)
    {
      OnCookButtonClicked();
    }
  }

  private void HandleOnRemovePastedResource(ResourceType res)
  {
    if (OnRemovePastedResource != null)
    {
      OnRemovePastedResource(res);
    }
  }

  private void HandleOnAcceptNewStageButtonClicked()
  {
    if (OnAcceptNewStageButtonClicked != null)
    {
      OnAcceptNewStageButtonClicked();
    }
  }

  private void HandleOnCollectClicked()
  {
    if (OnCollectClicked != null)
    {
      OnCollectClicked();
    }
  }

  #endregion

  #region switch to

  /// <summary>
  /// The prepare mode shows the board, ribbon, season title and ingredient panel, and then
  /// refreshes the prepare view's own contents.
  /// </summary>
  private void SwitchToPrepareState(string stageNameKey)
  {
    BoardSetActive(true);

    _recoveryPanel.gameObject.SetActive(false);

    _newSeasonView.gameObject.SetActive(false);
    _whiteBGPanel.SetActive(false);

    _prepareView.gameObject.SetActive(true);
    _collectView.gameObject.SetActive(false);
    _panda.SetActive(false);
    _ribbonParent.SetActive(true);

    _seasonTitle.SetKey(stageNameKey);

    _prepareView.UpdateView();
  }

  /// <summary>
  /// Hides the board and shows the new-season panel, which displays the previous and current stage
  /// names. The panda texture is looked up among the panel's children, including inactive ones. If
  /// no UITexture is found, an error is logged instead of raising OnShowPanda, and the lookup is
  /// skipped when there are no listeners.
  /// </summary>
  private void SwitchToNewStageState(string prevStageNameKey, string currentStageNameKey)
  {
    BoardSetActive(false);

    _recoveryPanel.gameObject.SetActive(false);

    _newSeasonView.gameObject.SetActive(true);
    _whiteBGPanel.SetActive(false);

    _prepareView.gameObject.SetActive(false);
    _collectView.gameObject.SetActive(false);
    _panda.SetActive(false);
    _ribbonParent.SetActive(true);

    _seasonTitle.SetKey(currentStageNameKey);
    _newSeasonView.SetView(prevStageNameKey, currentStageNameKey);

    if (OnShowPanda != null)
    {
      var panda = _newSeasonView.GetComponentInChildren<UITexture>(true);
      if (panda != null)
      {
        OnShowPanda(panda);
      }
      else
      {
        SystemInformationController.Error(MessageModule.KITCHEN, "Cannot find UITexture for panda");
      }
    }
  }

  /// <summary>
  /// The collect mode hides the ribbon and leaves the season title unchanged. It hands the collect
  /// view each resource paired with its match flag, along with the reward list.
  /// </summary>
  public void SwitchToCollectState(List<KeyValuePair<ResourceType, bool>> recourceMatching, List<Requirement> rewards)
  {
    BoardSetActive(true);

    _recoveryPanel.gameObject.SetActive(false);

    _newSeasonView.gameObject.SetActive(false);
    _whiteBGPanel.SetActive(false);

    _prepareView.gameObject.SetActive(false);
    _collectView.gameObject.SetActive(true);
    _panda.SetActive(false);
    _ribbonParent.SetActive(false);


    _collectView.SetView(recourceMatching, rewards);

  }

  /// <summary>
  /// The restore mode shows the board and recovery panel, while the prepare panel stays hidden
  /// until cooking ends.
  /// </summary>
  private void SwitchToRestoreState(string stageNameKey)
  {
    BoardSetActive(true);

    _recoveryPanel.gameObject.SetActive(true);

    _newSeasonView.gameObject.SetActive(false);
    _whiteBGPanel.SetActive(false);

    _prepareView.gameObject.SetActive(false);
    _collectView.gameObject.SetActive(false);
    _panda.SetActive(false);
    _ribbonParent.SetActive(true);

    _seasonTitle.SetKey(stageNameKey);
  }

  /// <summary>
  /// Hides the board and shows the panda object, then passes its UITexture to OnShowPanda
  /// listeners.
  /// </summary>
  private void SwitchToClickOnElementPandaState(string stageNameKey)
  {
    BoardSetActive(false);

    _recoveryPanel.gameObject.SetActive(false);

    _newSeasonView.gameObject.SetActive(false);
    _whiteBGPanel.SetActive(false);

    _prepareView.gameObject.SetActive(false);
    _collectView.gameObject.SetActive(false);

    _panda.SetActive(true);
    _ribbonParent.SetActive(true);

    _seasonTitle.SetKey(stageNameKey);

    if (OnShowPanda != null)
    {
      OnShowPanda(_panda.GetComponent<UITexture>());
    }
  }

  #endregion


  /// <summary>
  /// The board sprite is hidden by disabling the UISprite component, not its GameObject, while the
  /// handle object is toggled as a whole.
  /// </summary>
  private void BoardSetActive(bool active)
  {
    _board.enabled = active;
    _handle.SetActive(active);
  }

  public void Block(bool shouldBeBlocked)
  {
    _prepareView.Block(shouldBeBlocked);
    RecoveryPanel.Block(shouldBeBlocked);
    _newSeasonView.Block(shouldBeBlocked);
  }
}
