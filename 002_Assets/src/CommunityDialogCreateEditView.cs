/*
 * Drives one dialog that both creates a new community and edits an existing one. Awake routes NGUI
 * button clicks, selector arrows and colors, type toggles, the language window and input changes
 * to private handlers. SetView then fills the widgets, with defaults when no community is given or
 * from a given CommunityItem. The handlers keep _selectedClosureState, _selectedLanguage and the
 * preview icon in step with the widgets. On create or apply, a fresh CommunityItem is built from
 * the current widget state and passed to outside listeners through the public events, and Block
 * switches interactivity on or off.
 */
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CommunityDialogCreateEditView : MonoBehaviour
{
	#region Inspector Variables
	/// <summary>
	/// Preview of the combined icon, rebuilt from the three selectors after every arrow, color or
	/// SetView change.
	/// </summary>
	[SerializeField] private CommunityIconView _communityEditIconView = null;

	[SerializeField] private UIInput _communityCreateEditTitleInput = null;
	[SerializeField] private UIInput _communityCreateEditDescriptionInput = null;

	[SerializeField] private UIButton _createButton = null;
	[SerializeField] private UILabel _crystalCountLabel = null;

	[SerializeField] private UIButton _applyEditButton = null;
	[SerializeField] private UIButton _revertEditButton = null;

	[Space]
	[SerializeField] private CommunityIconSelectionView _backgroundSelector = null;
	[SerializeField] private CommunityIconSelectionView _borderSelector = null;
	[SerializeField] private CommunityIconSelectionView _iconSelector = null;
	[Space]
	[SerializeField] private CommunityEditTypeElementView _openType = null;
	[SerializeField] private CommunityEditTypeElementView _byRequestType = null;
	[SerializeField] private CommunityEditTypeElementView _closedType = null;

	[SerializeField] private UIInput _minLevelInput = null;

	[SerializeField] private CommunityEditLangButtonView _selectLangButtonView = null;
	[SerializeField] private CommunityEditLangWindowView _selectLangWin = null;

	[SerializeField] private GameObject _editStuff = null;
	[SerializeField] private GameObject _createStuff = null;
	#endregion

	#region ~Selectors
	/// <summary>
	/// Set only by the three type-toggle handlers and by SetView; read when building the
	/// CommunityItem.
	/// </summary>
	private ClosureDegree _selectedClosureState;
	/// <summary>
	/// Set by SetView and by the language window's save; read when building the item and when
	/// reopening the window.
	/// </summary>
	private SystemLanguage _selectedLanguage;
	#endregion
	#region ~Events
	public event Action<CommunityItem> OnCreateButtonClicked;
	public event Action OnRevertEditButtonClicked;
	public event Action<CommunityItem> OnApplyButtonClicked;
	public event Action OnSelectLanguageWinCloseClicked;
	#endregion

	#region Unit Methods
	/// <summary>
	/// Clearing before Add, and removing before adding with -=, leaves each handler attached at
	/// most once, and also drops any delegates assigned in the inspector.
	/// </summary>
	private void Awake()
	{
		// NGUI limits typed characters to an integer form, but an empty value is still possible,
		// so later code parses with TryParse or a guarded Parse.
		_minLevelInput.validation = UIInput.Validation.Integer;

		_createButton.onClick.Clear();
		_createButton.onClick.Add(new EventDelegate(HandleOnCreateButtonClicked));

		_revertEditButton.onClick.Clear();
		_revertEditButton.onClick.Add(new EventDelegate(HandleOnRevertEditButtonClicked));

		_applyEditButton.onClick.Clear();
		_applyEditButton.onClick.Add(new EventDelegate(HandleOnApplyButtonClicked));

		_selectLangButtonView.OnClicked -= HandleOnSelectLangWinToBeOpenedClicked;
		_selectLangButtonView.OnClicked += HandleOnSelectLangWinToBeOpenedClicked;

		_openType.OnElementClicked -= HandleOnOpenTypeSelectionClicked;
		_openType.OnElementClicked += HandleOnOpenTypeSelectionClicked;
		_byRequestType.OnElementClicked -= HandleOnRequestTypeSelectionClicked;
		_byRequestType.OnElementClicked += HandleOnRequestTypeSelectionClicked;
		_closedType.OnElementClicked -= HandleOnClosedTypeSelectionClicked;
		_closedType.OnElementClicked += HandleOnClosedTypeSelectionClicked;

		_selectLangWin.OnClose -= HandleOnSelectLangWinCloseClicked;
		_selectLangWin.OnClose += HandleOnSelectLangWinCloseClicked;
		_selectLangWin.OnSave -= HandleOnSelectLangWinSaveClicked;
		_selectLangWin.OnSave += HandleOnSelectLangWinSaveClicked;

		_backgroundSelector.OnArrowClicked -= HandleOnArrowClickedBG;
		_backgroundSelector.OnArrowClicked += HandleOnArrowClickedBG;
		// All three selectors share one color handler, which only rebuilds the preview from the
		// current selector state.
		_backgroundSelector.OnColorSelectorClicked -= HandleOnColorSelectorClicked;
		_backgroundSelector.OnColorSelectorClicked += HandleOnColorSelectorClicked;

		_borderSelector.OnArrowClicked -= HandleOnArrowClickedBorder;
		_borderSelector.OnArrowClicked += HandleOnArrowClickedBorder;
		_borderSelector.OnColorSelectorClicked -= HandleOnColorSelectorClicked;
		_borderSelector.OnColorSelectorClicked += HandleOnColorSelectorClicked;

		_iconSelector.OnArrowClicked -= HandleOnArrowClickedIcon;
		_iconSelector.OnArrowClicked += HandleOnArrowClickedIcon;
		_iconSelector.OnColorSelectorClicked -= HandleOnColorSelectorClicked;
		_iconSelector.OnColorSelectorClicked += HandleOnColorSelectorClicked;

		// Shared by all three inputs, so any edit re-evaluates the create button; a blocked temple
		// item keeps it disabled whatever the inputs hold.
		EventDelegate.Callback any_Input_OnChange = delegate ()
		{
			// always block the create button if part of the Air/Community Temple is blocked
			bool part_of_this_temple_is_blocked = MonoSingleton<Toolbox>.Instance.DynamicData.AirTempleItem.IsBlocked;
			_createButton.EnableButton(!part_of_this_temple_is_blocked && this.InputDataAreValidForCreation());
		};
		_communityCreateEditTitleInput.onChange.Clear();
		_communityCreateEditTitleInput.onChange.Add(new EventDelegate(any_Input_OnChange));

		_communityCreateEditDescriptionInput.onChange.Clear();
		_communityCreateEditDescriptionInput.onChange.Add(new EventDelegate(any_Input_OnChange));

		_minLevelInput.onChange.Clear();
		_minLevelInput.onChange.Add(new EventDelegate(any_Input_OnChange));
	}
	#endregion

	#region Methods
	/// <summary>
	/// Passing null means create mode: defaults are loaded and the crystal cost is shown. A
	/// non-null community loads its values; editMode only decides whether the edit controls appear.
	/// </summary>
	public void SetView(CommunityItem community, bool editMode)
	{
		_selectLangWin.gameObject.SetActive(false);

		// Edit controls show only for a non-null community with editMode true, and create controls
		// only for null, so a community with editMode false shows neither group.
		_editStuff.SetActive(community != null && editMode);
		_createStuff.SetActive(community == null);

		_communityCreateEditTitleInput.defaultText = Localization.Get("Air_Temple_Community_CreateEdit_Input");
		_communityCreateEditDescriptionInput.defaultText = Localization.Get("Air_Temple_Community_CreateEditDescription_Input");

		if (community == null)
		{
			bool part_of_this_temple_is_blocked = MonoSingleton<Toolbox>.Instance.DynamicData.AirTempleItem.IsBlocked;

			_createButton.EnableButton(!part_of_this_temple_is_blocked && this.InputDataAreValidForCreation());

			// Only the first toll entry whose genesis type is crystal sets the label, and entries
			// without a ResourceType are skipped; if no crystal entry exists, the label keeps its
			// earlier text.
			var req = MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CommunityCreateToll;
			if (req == null || req.Count == 0)
			{
				SystemInformationController.Debug("No community create toll");
			}
			else
			{
				foreach (var set in req)
				{
					var resource_type = set.ResourceType;
					if (resource_type == null)
					{
						continue;
					}
					var res_type = resource_type.GenesisType;

					if (res_type == ResourceSubtypes.CRYSTAL_RESOURCE)
					{
						_crystalCountLabel.text = set.Count.ToString();
						break;
					}
				}
			}

			// Create defaults: open type, the selectors' default views with arguments 1, 2 and 3,
			// and a minimum level of 16.
			HandleOnOpenTypeSelectionClicked();
			_backgroundSelector.SetDefaultView(1);
			_borderSelector.SetDefaultView(2);
			_iconSelector.SetDefaultView(3);

			_minLevelInput.value = 16.ToString();

			// The selected language starts from the current localization language, using the key
			// of the pair TryToGetLangData returns.
			var user_set_lang = Localization.language;
			KeyValuePair<SystemLanguage, LanguageCustomSettings.LanguageData> lang_data = LanguageCustomSettings.TryToGetLangData(user_set_lang);
			_selectedLanguage = lang_data.Key;
		}
		else
		{
			// Stored directly so that a value matching none of the cases still takes effect,
			// though no toggle is then highlighted.
			_selectedClosureState = community.ClosureDegree;
			switch (community.ClosureDegree)
			{
				case ClosureDegree.OPEN:
					HandleOnOpenTypeSelectionClicked();
					break;
				case ClosureDegree.CLOSE:
					HandleOnRequestTypeSelectionClicked();
					break;
				case ClosureDegree.PRIVATE:
					HandleOnClosedTypeSelectionClicked();
					break;
			}
			_backgroundSelector.SetView(community.Icon.BackgroundTextureId, community.Icon.BackgroundColor);
			_borderSelector.SetView(community.Icon.BorderTextureId, community.Icon.BorderColor);
			_iconSelector.SetView(community.Icon.IconTextureId, community.Icon.IconColor);

			_communityCreateEditTitleInput.Set(community.Title);
			_communityCreateEditDescriptionInput.Set(community.Description);

			_minLevelInput.value = community.MinLevelToJoin.ToString();

			_selectedLanguage = community.Language;
		}

		// Built after the selectors are set, so the preview shows either the defaults or the
		// community's own icon.
		_communityEditIconView.SetIconView(this.CreateIconFromSelectors(_backgroundSelector, _borderSelector, _iconSelector));
		this.SetLanguageView(_selectedLanguage);
	}

	/// <summary>
	/// Single path for changing the language, keeping the field and the button label together; used
	/// by SetView and by the language window's save.
	/// </summary>
	void SetLanguageView(SystemLanguage hardSetLangToUI)
	{
		_selectedLanguage = hardSetLangToUI;
		_selectLangButtonView.SetView(_selectedLanguage);
	}

	/// <summary>
	/// Valid only when title and description are non-empty and the minimum level parses as an int.
	/// For example, an empty level or "abc" fails, and so does "99999999999", which overflows int.
	/// A whitespace-only title passes.
	/// </summary>
	private bool InputDataAreValidForCreation()
	{
		int num;
		bool is_not_valid =
			string.IsNullOrEmpty(_communityCreateEditTitleInput.value) ||
			string.IsNullOrEmpty(_communityCreateEditDescriptionInput.value) ||
			!int.TryParse(_minLevelInput.value, out num);

		bool is_valid = !is_not_valid;
		return is_valid;
	}

	/// <summary>
	/// The three toggle handlers always leave exactly one type selected, mapping open to OPEN,
	/// by-request to CLOSE and closed to PRIVATE.
	/// </summary>
	private void HandleOnOpenTypeSelectionClicked()
	{
		_openType.SetSelected(true);
		_byRequestType.SetSelected(false);
		_closedType.SetSelected(false);

		_selectedClosureState = ClosureDegree.OPEN;
	}

	private void HandleOnRequestTypeSelectionClicked()
	{
		_openType.SetSelected(false);
		_byRequestType.SetSelected(true);
		_closedType.SetSelected(false);

		_selectedClosureState = ClosureDegree.CLOSE;
	}

	private void HandleOnClosedTypeSelectionClicked()
	{
		_openType.SetSelected(false);
		_byRequestType.SetSelected(false);
		_closedType.SetSelected(true);

		_selectedClosureState = ClosureDegree.PRIVATE;
	}

	/// <summary>
	/// Builds a new item on each call. If the level fails to parse, it logs the text and keeps 0.
	/// The max player count comes from the game constant, not from any edited community, and
	/// LastUpdateTime is set to now.
	/// </summary>
	private CommunityItem CreateCommunityFromDialogInputs()
	{
		int minConvertedLevel = 0;
		try
		{
			minConvertedLevel = int.Parse(_minLevelInput.value);
		}
		catch
		{
			SystemInformationController.Debug("Bad Format: " + _minLevelInput.value);
		}

		var protoModel = new CommunityItem_Proto
		{
			ClosureDegree = _selectedClosureState,
			Language = (int)_selectedLanguage,
			MaxPlayersCount = MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CommunityMaxSize,
			MinLevelToJoin = (int)minConvertedLevel,
			Title = _communityCreateEditTitleInput.value,
			Description = _communityCreateEditDescriptionInput.value
		};
		var communityItem = new CommunityItem(protoModel);
		communityItem.Icon = this.CreateIconFromSelectors(_backgroundSelector, _borderSelector, _iconSelector);
		communityItem.LastUpdateTime = TimeUtils.CalculateNowTime();

		return communityItem;
	}

	/// <summary>
	/// Texture ids come first, then colors, each in background, border, icon order.
	/// </summary>
	private CommunityIconItem CreateIconFromSelectors
	(
		CommunityIconSelectionView bg,
		CommunityIconSelectionView border,
		CommunityIconSelectionView icon
	)
	{
		return new CommunityIconItem
		(
			bg.IconId,
			border.IconId,
			icon.IconId,

			bg.Color,
			border.Color,
			icon.Color
		);
	}
	#endregion

	#region EventHandling Methods
	/// <summary>
	/// The item is only built when someone is subscribed.
	/// </summary>
	private void HandleOnCreateButtonClicked()
	{
		if (OnCreateButtonClicked != null)
		{
			OnCreateButtonClicked(this.CreateCommunityFromDialogInputs());
		}
	}

	private void HandleOnRevertEditButtonClicked()
	{
		if (OnRevertEditButtonClicked != null)
		{
			OnRevertEditButtonClicked();
		}
	}

	/// <summary>
	/// The click is ignored unless a listener exists and the minimum level parses, so an empty or
	/// overflowing level does nothing in edit mode.
	/// </summary>
	private void HandleOnApplyButtonClicked()
	{
		int minLevel;
		if (OnApplyButtonClicked != null && int.TryParse(_minLevelInput.value, out minLevel))
		{
			OnApplyButtonClicked(this.CreateCommunityFromDialogInputs());
		}
	}

	private void HandleOnSelectLangWinCloseClicked()
	{
		if (OnSelectLanguageWinCloseClicked != null)
		{
			OnSelectLanguageWinCloseClicked();
		}
	}

	/// <summary>
	/// Only updates the selection and button label; closing the window is left to the window or the
	/// listeners.
	/// </summary>
	private void HandleOnSelectLangWinSaveClicked(SystemLanguage langToSave)
	{
		this.SetLanguageView(langToSave);
	}

	/// <summary>
	/// The window opens with the current language preselected.
	/// </summary>
	private void HandleOnSelectLangWinToBeOpenedClicked()
	{
		_selectLangWin.Show(_selectedLanguage);
	}

	/// <summary>
	/// A result of -1 from GetIndexOf stops the step. Otherwise the index picks, by position, a key
	/// from the admin background texture collection, which becomes the new texture id; the current
	/// color is kept.
	/// </summary>
	private void HandleOnArrowClickedBG(bool left)
	{
		int index = _backgroundSelector.GetIndexOf(left);
		if (index == -1)
		{
			return;
		}

		_backgroundSelector.SetView(MonoSingleton<Toolbox>.Instance.AdminData.CommunityTexturesBackground.ElementAt(index).Key, _backgroundSelector.Color);
		_communityEditIconView.SetIconView(this.CreateIconFromSelectors(_backgroundSelector, _borderSelector, _iconSelector));
	}

	private void HandleOnColorSelectorClicked(UIButton button)
	{
		_communityEditIconView.SetIconView(this.CreateIconFromSelectors(_backgroundSelector, _borderSelector, _iconSelector));
	}

	/// <summary>
	/// Same stepping as the background arrows, over the admin border textures.
	/// </summary>
	private void HandleOnArrowClickedBorder(bool left)
	{
		int index = _borderSelector.GetIndexOf(left);
		if (index == -1)
		{
			return;
		}

		_borderSelector.SetView(MonoSingleton<Toolbox>.Instance.AdminData.CommunityTexturesBorder.ElementAt(index).Key, _borderSelector.Color);
		_communityEditIconView.SetIconView(this.CreateIconFromSelectors(_backgroundSelector, _borderSelector, _iconSelector));
	}

	/// <summary>
	/// Same stepping as the background arrows, over the admin icon textures.
	/// </summary>
	private void HandleOnArrowClickedIcon(bool left)
	{
		int index = _iconSelector.GetIndexOf(left);
		if (index == -1)
		{
			return;
		}

		_iconSelector.SetView(MonoSingleton<Toolbox>.Instance.AdminData.CommunityTexturesIcon.ElementAt(index).Key, _iconSelector.Color);
		_communityEditIconView.SetIconView(this.CreateIconFromSelectors(_backgroundSelector, _borderSelector, _iconSelector));
	}
	#endregion

	#region enableDisable Methods
	/// <summary>
	/// Create still needs valid inputs when unblocked, but this path skips the temple-blocked check
	/// that the input handler applies. Apply and revert follow the flag alone. The text inputs are
	/// not blocked here.
	/// </summary>
	public void Block(bool shouldBeBlocked)
	{
		_createButton.EnableButton(!shouldBeBlocked && this.InputDataAreValidForCreation());

		_applyEditButton.EnableButton(!shouldBeBlocked);
		_revertEditButton.EnableButton(!shouldBeBlocked);

		_backgroundSelector.Block(shouldBeBlocked);
		_borderSelector.Block(shouldBeBlocked);
		_iconSelector.Block(shouldBeBlocked);

		_openType.Block(shouldBeBlocked);
		_byRequestType.Block(shouldBeBlocked);
		_closedType.Block(shouldBeBlocked);

		_selectLangButtonView.Block(shouldBeBlocked);
	}
	#endregion
}
