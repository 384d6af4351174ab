/*
 * Shows one kitchen recipe card: star difficulty, cooking time, dish icon, energy reward, and a
 * grid of ingredient and element cells, and forwards player clicks as events carrying the recipe
 * id. SetView must be called before the buttons do anything, because every click handler first
 * checks that a current recipe is stored. SetView also decides, through CheckCookAvailable,
 * whether the cook button is usable. Block can later lock the card while keeping that decision, so
 * that unblocking restores it.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenCardRecipeStateView : MonoBehaviour
{
	
	[SerializeField]
	private UIButton _resetButton;

	[SerializeField]
	private UILabel _energyRewardAmount;

	[SerializeField]
	private UILabel _cookingTime;

	[SerializeField]
	private UIButton _cookButton;
	
	/// <summary>
	/// Records whether the recipe allows cooking, separate from the collider state, so that Block
	/// can disable the button and still know what to restore.
	/// </summary>
	private bool _cookButtonEnable;

	[SerializeField]
	private UISprite _dishIcon;

	[SerializeField]
	private UIGrid _ingredientGrid;

	[SerializeField]
	private UIGrid _elementGrid;

	[SerializeField]
	private KitchenStarsView _stars;

	/// <summary>
	/// Filled lazily on the first SetView call and reused for every later recipe; the grids are
	/// never rescanned.
	/// </summary>
	private List<KitchenCardIngredientGridCellView> _ingredientCellViews;

	private List<KitchenCardElementGridCellView> _elementCellViews;

	private KitchenRecipeItem _currentRecipe;

	private EventDelegate _onCookButtonClickedDelegate;

	private EventDelegate _onOpenRemovalWindowButtonClickedDelegate;

	public event Action<long> OnCookButtonClicked;

	public event Action<KitchenRecipeItem> OnOpenCardRemovalButtonClicked;

	public event Action<long, int> OnCallHelpCellButtonClicked;

	public event Action<long, int> OnThankCellButtonClicked;

	public UIButton CookButton
	{
		get
		{
			return this._cookButton;
		}
	}

	private void Awake()
	{
		// Each button's click is routed through KitchenDialogView.SetSingleButtonDelegate, and the
		// created delegate is kept in the matching field.
		KitchenDialogView.SetSingleButtonDelegate(this._cookButton.onClick, ref this._onCookButtonClickedDelegate, new EventDelegate.Callback(this.HandleOnCookButtonClicked));
		KitchenDialogView.SetSingleButtonDelegate(this._resetButton.onClick, ref this._onOpenRemovalWindowButtonClickedDelegate, new EventDelegate.Callback(this.HandleOnOpenCardRemovalButtonClicked));
	}

	private void HandleOnCookButtonClicked()
	{
		if (this._currentRecipe != null && this.OnCookButtonClicked != null)
		{
			this.OnCookButtonClicked(this._currentRecipe.Id);
		}
	}

	private void HandleOnOpenCardRemovalButtonClicked()
	{
		if (this._currentRecipe != null && this.OnOpenCardRemovalButtonClicked != null)
		{
			this.OnOpenCardRemovalButtonClicked(this._currentRecipe);
		}
	}

	public void SetView(KitchenRecipeItem recipe)
	{
		this._currentRecipe = recipe;
		if (this._ingredientCellViews == null)
		{
			this._ingredientCellViews = new List<KitchenCardIngredientGridCellView>();
			// Passing true includes inactive children, so cells hidden by an earlier recipe are
			// still collected. Help and thank handlers are subscribed only here, once per cell
			// view.
			this._ingredientGrid.GetComponentsInChildren<KitchenCardIngredientGridCellView>(true, this._ingredientCellViews);
			for (int i = 0; i < this._ingredientCellViews.Count; i++)
			{
				this._ingredientCellViews[i].OnHelpButtonClicked += this.HandleOnHelpCellButtonClicked;
				this._ingredientCellViews[i].OnThankButtonClicked += this.HandleOnThankCellButtonClicked;
			}
		}
		if (this._elementCellViews == null)
		{
			this._elementCellViews = new List<KitchenCardElementGridCellView>();
			this._elementGrid.GetComponentsInChildren<KitchenCardElementGridCellView>(true, this._elementCellViews);
		}
		this._stars.SetStarsActive(recipe.KitchenRecipeType.Difficulty);
		this._cookingTime.text = TimeUtils.FormatTime(recipe.KitchenRecipeType.TimeForMaking, 2, true, " ");
		// If several rewards are dishes, the last one in the list sets the icon, and the loop
		// below likewise sets the amount from the last dish's BasicWorth.
		for (int j = 0; j < recipe.KitchenRecipeType.Reward.Count; j++)
		{
			if (recipe.KitchenRecipeType.Reward[j].ResourceType.GenesisType == ResourceSubtypes.KITCHEN_DISH)
			{
				this._dishIcon.SetSprite(recipe.KitchenRecipeType.Reward[j].GetPrefabForUIName());
			}
		}
		for (int k = 0; k < recipe.KitchenRecipeType.Reward.Count; k++)
		{
			if (recipe.KitchenRecipeType.Reward[k].ResourceType.GenesisType == ResourceSubtypes.KITCHEN_DISH)
			{
				this._energyRewardAmount.text = recipe.KitchenRecipeType.Reward[k].ResourceType.BasicWorth.ToString();
			}
		}
		int count = recipe.IngredientCells.Count;
		// Views beyond the recipe's cell count are hidden. For example, with 5 views and 3 cells,
		// views 0 to 2 are shown and 3 and 4 are deactivated. Cells beyond the number of views are
		// not displayed.
		for (int l = 0; l < this._ingredientCellViews.Count; l++)
		{
			KitchenCardIngredientGridCellView kitchenCardIngredientGridCellView = this._ingredientCellViews[l];
			if (l < count)
			{
				kitchenCardIngredientGridCellView.gameObject.SetActive(true);
				kitchenCardIngredientGridCellView.SetPositionByIndex(l);
				// The last argument is true only while the recipe has not called for help.
				kitchenCardIngredientGridCellView.SetView(recipe.IngredientCells[l], recipe.KitchenRecipeType.GetCellTypeByNumber(recipe.IngredientCells[l].Number), !recipe.CalledForHelp);
			}
			else
			{
				kitchenCardIngredientGridCellView.gameObject.SetActive(false);
			}
		}
		int count2 = recipe.ElementCells.Count;
		for (int m = 0; m < this._elementCellViews.Count; m++)
		{
			KitchenCardElementGridCellView kitchenCardElementGridCellView = this._elementCellViews[m];
			if (m < count2)
			{
				kitchenCardElementGridCellView.gameObject.SetActive(true);
				kitchenCardElementGridCellView.SetView(recipe.ElementCells[m], recipe.KitchenRecipeType.GetCellTypeByNumber(recipe.ElementCells[m].Number));
			}
			else
			{
				kitchenCardElementGridCellView.gameObject.SetActive(false);
			}
		}
		this.SetStateCookButton(this.CheckCookAvailable(recipe), true);
		// After cells are activated or deactivated, the grids are asked to lay their children out
		// again.
		this._ingredientGrid.repositionNow = true;
		this._elementGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Active controls whether the collider accepts clicks. When withSprite is false the alpha is
	/// left as it was, so a blocked button can keep its enabled look.
	/// </summary>
	private void SetStateCookButton(bool active, bool withSprite = true)
	{
		this._cookButtonEnable = active;
		this._cookButton.GetComponent<BoxCollider2D>().enabled = active;
		if (withSprite)
		{
			if (active)
			{
				this._cookButton.GetComponent<UIWidget>().alpha = 1f;
			}
			else
			{
				this._cookButton.GetComponent<UIWidget>().alpha = 0.5f;
			}
		}
	}

	/// <summary>
	/// Walks CellItems and CellTypes by the same index. Cells that have a Helper cost the player
	/// nothing. Any other cell fails the check when the player's count of its Toll resource is
	/// below the Toll count, for example 2 owned against 3 needed. An empty cell list yields true.
	/// </summary>
	public bool CheckCookAvailable(KitchenRecipeItem recipe)
	{
		bool result = true;
		for (int i = 0; i < recipe.CellItems.Count; i++)
		{
			if (recipe.CellItems[i].Helper == null)
			{
				ResourceItem resourceItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(recipe.KitchenRecipeType.CellTypes[i].Toll.ResourceType);
				if (resourceItem.Count < recipe.KitchenRecipeType.CellTypes[i].Toll.Count)
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	public void HandleOnHelpCellButtonClicked(int cellNumber)
	{
		if (this._currentRecipe != null && this.OnCallHelpCellButtonClicked != null)
		{
			this.OnCallHelpCellButtonClicked(this._currentRecipe.Id, cellNumber);
		}
	}

	public void HandleOnThankCellButtonClicked(int cellNumber)
	{
		if (this._currentRecipe != null && this.OnThankCellButtonClicked != null)
		{
			this.OnThankCellButtonClicked(this._currentRecipe.Id, cellNumber);
		}
	}

	/// <summary>
	/// The reset button simply follows the block flag. Ingredient cells are blocked only once
	/// SetView has collected them.
	/// </summary>
	public void Block(bool shouldBeBlocked)
	{
		this._resetButton.EnableButton(!shouldBeBlocked, true);

		// For an enabled button being blocked, only the collider is switched off and the alpha
		// stays at 1. The flag, which SetStateCookButton set to false, is then restored to true so
		// that a later unblock turns the button back on. In the other three cases the stored state
		// is reapplied with its sprite.
		if (this._cookButtonEnable && shouldBeBlocked)
		{
			this.SetStateCookButton(!this._cookButtonEnable, false);
			this._cookButtonEnable = true;
		}
		else if (this._cookButtonEnable && !shouldBeBlocked)
			this.SetStateCookButton(this._cookButtonEnable, true);
		else if (!this._cookButtonEnable && shouldBeBlocked)
			this.SetStateCookButton(this._cookButtonEnable, true);
		else if (!this._cookButtonEnable && !shouldBeBlocked)
			this.SetStateCookButton(this._cookButtonEnable, true);
		
		if (this._ingredientCellViews != null)
		{
			for (int i = 0; i < this._ingredientCellViews.Count; i++)
			{
				this._ingredientCellViews[i].Block(shouldBeBlocked);
			}
		}
	}
}
