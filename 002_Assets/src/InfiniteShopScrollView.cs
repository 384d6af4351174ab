/*
 * Fills a recycled shop scroll view from per-tab lists of shop entries. Init builds the map of tab
 * numbers to element subtypes once. It then moves the entry matching the tutorial's
 * ManufactureMill building to the front of the manufacture tab, and resets the widget count before
 * the base setup runs. FillWidget maps a widget index, which may be negative, to an entry of
 * CurrentTab and writes that entry's title, icon, cost, counts, drag handler and click action into
 * the widget's ShopElementParts. ShopScrollViewTab keeps its entries sorted and caches the subset
 * that passes its filter, and ShopDataStruct links a shop type to a row in the shop items table.
 * ShopElements must already hold the manufacture tab before Init runs and hold CurrentTab before
 * FillWidget or the scroll checks run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Arch.Mvc;
using Assets.Entities;
using Assets.GUIUtils;
using Assets.NGUIUtils;
using UnityEngine;
using Type = Assets.Arch.Mvc.Type;

public class InfiniteShopScrollView : InfiniteScrollView
{
	#region public fields

	[HideInInspector]
	public int CurrentTab;

	/// <summary>
	/// Элементы ScrollView, отсортированные по номерам вкладок.
	/// </summary>
	public Dictionary<int, ShopScrollViewTab> ShopElements;

	#endregion

	#region fields

	private bool _firstInit = false;

	private Dictionary<int, List<ShopElementSubtype>> _tabsAndContentData;

	private const int _startRealCountOfWidget = 5;

	private bool _tutorialManufactureSorted;

	private int _manufactureTabNumber;

	#endregion

	#region MonoBehaviour methods

	public InfiniteShopScrollView()
	{
	}

	#endregion

	#region public methods

	public override void Init()
	{
		// The tab layout and the manufacture tab number are built only on the first call; later
		// calls reuse them.
		if (!_firstInit)
		{
			_prefabName = "ShopContentItem";
			OneTimeWidgetsCountVisible = 3;
			_tabsAndContentData = new Dictionary<int, List<ShopElementSubtype>>
			{
				{
					0, new List<ShopElementSubtype>
					{
						ShopElementSubtype.DECORATION_SHOP_ELEMENT
						, ShopElementSubtype.YARD_SCENARY_SHOP_ELEMENT
					}
				}
				, {
					1, new List<ShopElementSubtype>
					{
						ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT
					}
				}
				, {
					2, new List<ShopElementSubtype>
					{
						ShopElementSubtype.ENVIRONMENT_SHOP_ELEMENT
					}
				}
			};
			// Picks the first tab whose subtype list holds MANUFACTURE_SHOP_ELEMENT, which is tab
			// 1 with the table above; First throws if no tab holds it.
			_manufactureTabNumber = _tabsAndContentData.First(elem => elem.Value.Contains(ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT)).Key; 
			_firstInit = true;
		}

		// The flag is set only when a match is found, so a tab without the mill entry is searched
		// again on every Init.
		if (_tutorialManufactureSorted == false)
		{
			for (int index = 0; index < ShopElements[_manufactureTabNumber].Items.Length; index++)
			{
				ShopDataStruct element = ShopElements[_manufactureTabNumber].Items[index];
				if (element.ShopType.ElementType.TryGetIntId() == TutorialManager.SpecialBuildingsData[TutorialManager.SpecialData.ManufactureMill].Id)
				{
					ShopElements[_manufactureTabNumber].Remove(element);
					// The matching entry goes to position 0 of the tab's full list; Insert does
					// not re-sort, so it stays first until the next Add or Items assignment.
					ShopElements[_manufactureTabNumber].Insert(0, element);
					_tutorialManufactureSorted = true;
				}
			}
		}

		// Every Init restarts from 5 widgets before the base setup runs.
		RealCountOfWidgets = _startRealCountOfWidget;
		base.Init();
	}
	#endregion

	#region internal methods

	protected override bool FillWidget(int indexOfWidgetToFill)
	{
		ShopScrollViewTab currentTabElements = ShopElements[CurrentTab];
		// Negative indexes count back from the end: with 10 items, -1 maps to 9 and -10 to 0,
		// while -11 gives -1 and the widget is reported unfilled.
		int itemIndex = (indexOfWidgetToFill < 0) ? currentTabElements.Items.Length + indexOfWidgetToFill : indexOfWidgetToFill;
		bool widgetCouldBeFilled = itemIndex >= 0 && currentTabElements.Items.Length > itemIndex;
		if (widgetCouldBeFilled)
		{
			ShopDataStruct itemToInterpretIndex = currentTabElements.Items[itemIndex];
			// The slot comes from the raw index modulo RealCountOfWidgets; C# keeps the sign, so
			// -1 with 5 widgets gives -1 before GetModuleOfOffset.
			GameObject actualWidget = _widgets[GetModuleOfOffset(indexOfWidgetToFill % RealCountOfWidgets)];
			Type forUseType = itemToInterpretIndex.ShopType.ElementType;
			string forUseTypeName = forUseType.Name;
			// The icon name is read by reflection from a PrefabForUIName property on the runtime
			// class of the element type; without it the widget is left as it was but still counts
			// as filled.
			PropertyInfo prefabForUiNameGetter = forUseType.GetType().GetProperty("PrefabForUIName");
			if ((forUseTypeName != null) && (prefabForUiNameGetter != null))
			{
				ShopElementParts currentWidgetParts = actualWidget.GetComponent<ShopElementParts>();
				string localizationName = forUseTypeName;
				bool elementAvaliable = forUseType.IsOpened();
				currentWidgetParts.AvaialbleStateView.SetActive(elementAvaliable);
				currentWidgetParts.BlockedStateView.SetActive(!elementAvaliable);
				currentWidgetParts.Title.SetKey(localizationName);
				string unsafeIcon = (string)prefabForUiNameGetter.GetValue(forUseType, null);
				if (elementAvaliable)
				{
					currentWidgetParts.AvailableDescription.SetKey(itemToInterpretIndex.ShopType.Description);
					currentWidgetParts.AvaialbleIcon.SetSprite(unsafeIcon);
					Requirement elementOecupation = itemToInterpretIndex.ShopType.Cost;
					int maxAmount = forUseType.AmountOfAwaliableOnThisLevel;
					int currentlyAmountOfObjects = itemToInterpretIndex.ItemCountThatPlayerHas;

					// Environment entries show how many already exist and hide the cost when there
					// is at least one; other entries show owned over maximum, for example 2/5.
					bool isStaticComplexType = itemToInterpretIndex.ShopType.Subtype == ShopElementSubtype.ENVIRONMENT_SHOP_ELEMENT;
					currentWidgetParts.Cost.text = elementOecupation.Count.ToString();
					currentWidgetParts.CostIcon.SetSprite(elementOecupation.ResourceType.PrefabForUIName);
					if (isStaticComplexType)
					{
						int staticItemsCount = itemToInterpretIndex.ShopType.CountExistingShopElements(true);
						bool shouldDescruict = staticItemsCount > 0;
						currentWidgetParts.CountOfItemBackground.gameObject.SetActive(shouldDescruict);
						currentWidgetParts.MaxUserCount.gameObject.SetActive(shouldDescruict);
						currentWidgetParts.CostBlock.SetActive(!shouldDescruict);
						if (shouldDescruict)
						{
							currentWidgetParts.MaxUserCount.text = staticItemsCount.ToString();
						}
					}
					else
					{
						currentWidgetParts.MaxUserCount.text = currentlyAmountOfObjects + "/" + maxAmount;
					}

					ShopItemForBuying itemForBuying = currentWidgetParts.ItemToBuy.GetComponent<ShopItemForBuying>();
					if (itemForBuying == null)
					{
						SystemInformationController.Debug("ShopItemForBuying script not found!");
					}
					itemForBuying.BuyingShopType = itemToInterpretIndex.ShopType;
					itemForBuying.CountInShopLabel = currentWidgetParts.MaxUserCount;
					itemForBuying.CountInShopLabelBackground = currentWidgetParts.CountOfItemBackground;
					itemForBuying.CostBlock = currentWidgetParts.CostBlock;
					ShopDragDropItem dragDropItem = currentWidgetParts.GetComponentInChildren<ShopDragDropItem>();
					var objectCollider = dragDropItem.GetComponent<Collider2D>();
					if (objectCollider != null)
					{
						// Dragging stays possible while the owned count is below the level
						// maximum, so 5 of 5 disables the collider.
						objectCollider.enabled = currentlyAmountOfObjects < maxAmount || isStaticComplexType;//если блок маркированых недвижимых объектов, то пусть всегда будет включен
					}
					dragDropItem.TabIndex = CurrentTab;
					dragDropItem.ElementNewItemsAvaliableScript = currentWidgetParts.NewItemsAwaliable;

					UIButton buttonToClick = dragDropItem.GetComponent<UIButton>();
					// Clearing first keeps a reused widget from gaining one more click handler on
					// every fill.
					buttonToClick.onClick.Clear();
					buttonToClick.onClick.Add(new EventDelegate(() =>
					{
						// Taps are ignored while the shop panel is still opening.
						if (!Toolbox.Instance.OverlayMainPanel.ShopPanel.IsInOpeningProcess)
						{
							dragDropItem.DragDropInstantSimulation(); //for tap click instantiate
						}
					}));

					if (isStaticComplexType)
					{
						// Showing an environment entry marks its shop item row as observed; other
						// entries show the new-items marker while more can be placed.
						Toolbox.Instance.DynamicData.ShopItems.Rows[itemToInterpretIndex.ShopItemId].Observed = true;
						currentWidgetParts.NewItemsAwaliable.gameObject.SetActive(false);
					}
					else
					{
						currentWidgetParts.NewItemsAwaliable.gameObject.SetActive(currentlyAmountOfObjects < maxAmount);
					}
				}
				else
				{
					currentWidgetParts.BlockedDescription.text = string.Format(Localization.Get("Text_will_be_avaliable_on_specific_level"), forUseType.AvailableOnLevel());
					currentWidgetParts.BlockedIcon.SetSprite(unsafeIcon);
				};
			}
		}
		// False only when the index falls outside the current tab's items.
		return widgetCouldBeFilled;
	}

	/// <summary>
	/// Проверка вышел ли нижний край индекса итема из диапазона возможных индексов.
	/// Чтобы не выходило за границы возможных индексов.
	/// </summary>
	/// <returns><c>true</c>, if scroll up was mayed, <c>false</c> otherwise.</returns>
	protected override bool MayScrollUp()
	{
		// Without RepeatContent, scrolling up is allowed while CurrentContentIndex is at most
		// items minus widgets, so 12 items and 5 widgets allow up to 7; with RepeatContent it is
		// always allowed.
		return (CurrentContentIndex <= ShopElements[CurrentTab].Items.Length - RealCountOfWidgets) && !RepeatContent || RepeatContent;
	}

	protected override bool DownBorderNotAlreadyReached()
	{
		// Same bound as MayScrollUp, checked against the last shown content index.
		return (_lastContentIndex <= (ShopElements[CurrentTab].Items.Length - RealCountOfWidgets)) && !RepeatContent || RepeatContent;
	}

	#endregion

	#region shopDataStruct

	public class ShopDataStruct : IComparable<ShopDataStruct>
	{
		#region implementation

		public ShopDataStruct(ShopType shopType, Filter linkedFilters = Filter.All)
		{
			ShopType = shopType;
			// Invokes a public Create method on the element type by reflection; the resulting item
			// only decides whether ItemCountThatPlayerHas returns 0.
			ItemForThisType = shopType.ElementType.GetType().GetMethod("Create").Invoke(shopType.ElementType, null) as Item;
			LinkedFilters = linkedFilters;
			// Reuses the row whose ShopType matches; otherwise adds a row keyed one above the
			// highest key, so keys 3 and 7 give 8, and an empty table gives 1.
			ShopItem itemData = Toolbox.Instance.DynamicData.ShopItems.Rows.Values.ToList().Find(e => e.ShopType == shopType);
			if (itemData == null)
			{
				ShopItem item = ShopType.Create();
				var ids = Toolbox.Instance.DynamicData.ShopItems.Rows.Keys;
				int maxId = (ids != null) && (ids.Count > 0) ? (ids.Max()) : (0);
				int freeId = maxId + 1;
				item.Id = freeId;
				Toolbox.Instance.DynamicData.ShopItems.Rows.Add(freeId, item);
				ShopItemId = freeId;
			}
			else
			{
				ShopItemId = itemData.Id;
			}
		}

		#endregion

		/// <summary>
		/// Сам тип для добавления в визульаный список.
		/// </summary>
		public ShopType ShopType { get; private set; }
		/// <summary>
		/// Инстанс объекта по типу, созданного для того чтоб узнать сколько уже таких объектов есть в мире.
		/// </summary>
		public Item ItemForThisType { get; private set; }
		/// <summary>
		/// Количество таких элементов существующих в мире в данный момент.
		/// </summary>
		public int ItemCountThatPlayerHas
		{
			get
			{
				// Zero when Create returned nothing or something that is not an Item.
				return ItemForThisType == null ? 0 : ShopType.CountExistingShopElements(false);
			}
		}

		public int ShopItemId { get; private set; }

		public Filter LinkedFilters { get; private set; }

		/// <summary>
		/// Entries are equal when subtype and element match; List.Remove in ShopScrollViewTab
		/// relies on this.
		/// </summary>
		public override bool Equals(object obj)
		{
			ShopDataStruct objAsShopDataStruct = (ShopDataStruct)obj;
			return objAsShopDataStruct.ShopType != null
					&& ShopType != null
					&& objAsShopDataStruct.ShopType.Subtype == ShopType.Subtype
					&& objAsShopDataStruct.ShopType.Element == ShopType.Element;
		}

		public override int GetHashCode()
		{
			// Hashing only Element agrees with Equals, since equal entries share Element.
			return ShopType.Element.GetHashCode();
		}

		/// <summary>
		/// Tabs sort entries by element type order; a null entry sorts before any other.
		/// </summary>
		public int CompareTo(ShopDataStruct other)
		{
			if (other == null)
			{
				return 1;
			}

			Type otherType = other.ShopType.ElementType;

			return ShopType.ElementType.CompareTo(otherType);
		}
	}
	#endregion

	#region ShopScrollViewTab

	public class ShopScrollViewTab
	{
		private InfiniteShopScrollView.Filter _activeFilter;

		private List<InfiniteShopScrollView.ShopDataStruct> _allItems;
		private List<InfiniteShopScrollView.ShopDataStruct> _lastUsedList;

		/// <summary>
		/// Set by every change to the items or filter, and cleared once Items has rebuilt the
		/// cached list.
		/// </summary>
		private bool _needToRecreateSelectedItems;
		public ShopScrollViewTab ()
		{
			_allItems = new List<InfiniteShopScrollView.ShopDataStruct>();
			_needToRecreateSelectedItems = true;
		}

		/// <summary>
		/// Chains to the parameterless constructor so the list exists before the filter is set.
		/// </summary>
		public ShopScrollViewTab(Filter activeFilter = Filter.All) : this()
		{
			ActiveFilters = activeFilter;
		}

		/// <summary>
		/// Фильтры, на которые откликается этот набор вкладок.
		/// </summary>
		public Filter ActiveFilters
		{
			get
			{
				return _activeFilter;
			}
			set
			{
				_activeFilter = value;
				_needToRecreateSelectedItems = true;
			}
		}

		/// <summary>
		/// items used for content drawing / элементы используемые для рисования контента.
		/// </summary>
		public ShopDataStruct[] Items
		{
			get
			{
				if (_needToRecreateSelectedItems)
				{
					// An entry passes when its filters or the tab's are All, or when its filters
					// hold every bit of the active filter: active DecorPlants (8) accepts 9 but
					// not 16, and active None accepts everything.
					_lastUsedList = _allItems.FindAll(e => (((e.LinkedFilters & Filter.All) == Filter.All) || ((ActiveFilters & Filter.All) == Filter.All) || ((e.LinkedFilters & ActiveFilters) == ActiveFilters))).ToList();
				}
				_needToRecreateSelectedItems = false;
				// A fresh array each call, so editing it leaves the tab unchanged.
				return _lastUsedList.ToArray();
			}
			set
			{
				// Assigned items are copied and sorted, dropping any order made by Insert.
				_allItems = value.ToList();
				_allItems.Sort();
				_needToRecreateSelectedItems = true;
			}
		}

		public void Add(ShopDataStruct newItem)
		{
			_allItems.Add(newItem);
			_allItems.Sort();
			_needToRecreateSelectedItems = true;
		}

		public void Insert(int index, ShopDataStruct newItem)
		{
			_allItems.Insert(index, newItem);
			_needToRecreateSelectedItems = true;
		}

		public void Remove(ShopDataStruct newItem)
		{
			// Removes the first entry equal by subtype and element, not necessarily the same
			// instance.
			_allItems.Remove(newItem);
			_needToRecreateSelectedItems = true;
		}
	}
	#endregion

	#region Filter
	/// <summary>
	/// Тип фильтра используемого для вывода элементов неосновных типов.
	/// Элементы обязаны быть битовыми (1,2,4,8,16,32, и тд)
	/// </summary>
	public enum Filter
	{
		/// <summary>
		/// Values combine as bit flags; All is -1, so every bit is set.
		/// </summary>
		None = 0,
		BuyingByCoins = 1,
		BuyingByCrystalls = 2,
		DecorPuzzleLike = 4,
		DecorPlants = 8,
		DecorOther = 16,
		All = -1,
	}
	#endregion
}
