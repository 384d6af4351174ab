/*
 * Builds and refreshes the shop overlay panel: three tabs of purchasable types, a filter for
 * decorations, and new-item badges per tab and overall. The constructor loads the prefab and fixes
 * which subtypes each tab index holds; InstantiateController finds the tab script and the infinite
 * scroll view, then Instantiate wires button, tab and filter events. Update rebuilds
 * ShopStructureScrollData.ShopElements from the types available on the current level plus the
 * nearest blocked ones, tags decoration entries with filter flags, reapplies the filter and
 * refreshes tab colours, title and badges. The _isFirstInitilization flag makes the first Update
 * initialise the scroll view itself.
 */
using Assets.Arch.Mvc;
using Assets.Entities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Type = Assets.Arch.Mvc.Type;

namespace Assets.Entities
{
    public class ShopController : OverlayPanelsController
    {
        /// <summary>
        /// Maps a tab index, which is also its position in TabsContentScript.TabsAndContent and its
        /// key in ShopElements, to the shop subtypes shown on that tab.
        /// </summary>
        private Dictionary<int, ShopElementSubtype[]> _tabsAndContentData;
        public ShopTabsLinkContent TabsContentScript;
        public InfiniteShopScrollView ShopStructureScrollData;
        /// <summary>
        /// The enumeration order of this map sets the filter widget's options: the sprite list
        /// handed to the widget and the index lookup in FilterChanged both read it, so entry 0 is
        /// All, entry 1 coins, and so on.
        /// </summary>
        private Dictionary<InfiniteShopScrollView.Filter, string> _spriteNamesForDecorationFilter;
        
        /// <summary>
        /// True until the first Update has run; while it is set, FilterChanged leaves Init to
        /// Update. The flag is also passed to FindAllTypesAvailableOnCurrentLevel.
        /// </summary>
        private bool _isFirstInitilization = true;
        
        public ShopController() : base(null, MonoSingleton<Toolbox>.Instance.OverlayMainPanel)
        {
            // The controller's prefab comes from a Resources asset named MainPanelShop.
            Prefab = Resources.Load<GameObject>("MainPanelShop");

            // Tab 0 lists beds and plants, tab 1 manufactures and tab 2 decorations; only a tab
            // holding decorations shows the filter.
            _tabsAndContentData = new Dictionary<int, ShopElementSubtype[]>
            {
                { 0, new[] {ShopElementSubtype.BED_SHOP_ELEMENT, ShopElementSubtype.PLANT_SHOP_ELEMENT} },
                { 1, new[] {ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT} },
                { 2, new[] {ShopElementSubtype.DECORATION_SHOP_ELEMENT} },
            };
            
            _spriteNamesForDecorationFilter = new Dictionary<InfiniteShopScrollView.Filter, string>
            {
                { InfiniteShopScrollView.Filter.All,                  "tf_shop_filter_icon_all"       },
                { InfiniteShopScrollView.Filter.BuyingByCoins,        "tf_shop_filter_icon_coin"      },
                { InfiniteShopScrollView.Filter.BuyingByCrystalls,    "tf_shop_filter_icon_crystall"  },
                { InfiniteShopScrollView.Filter.DecorOther,           "tf_shop_filter_icon_furniture" },
                { InfiniteShopScrollView.Filter.DecorPuzzleLike,      "tf_shop_filter_icon_paths"     },
                { InfiniteShopScrollView.Filter.DecorPlants,          "tf_shop_filter_icon_plants"    },
            };

            _isFirstInitilization = true;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            // Both components are read from the instantiated panel, so they exist only after
            // base.InstantiateController has run.
            TabsContentScript = GameObject.GetComponent<ShopTabsLinkContent>();
            ShopStructureScrollData = GameObject.GetComponentInChildren<InfiniteShopScrollView>();
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                // Events are wired only when the base instantiation succeeded, since the handlers
                // use the components found in InstantiateController.
                LinkEvents();
            }
            return result;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // Clicking the toggling panel button plays a click sound and brings the overlay main
            // panel into focus.
            OverlayTogglingPanelsLinkerScript.Button.onClick.Add(new EventDelegate(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                MonoSingleton<Toolbox>.Instance.OverlayMainPanel.MakeFocused();
            }));

            for (var i = 0; i < TabsContentScript.TabsAndContent.Count; i++)
            {
                // Copied into a local so each tab's click handler keeps its own index rather than
                // the loop counter's final value.
                var currentTabIndex = i;
                var tabLink = TabsContentScript.TabsAndContent[i];
                tabLink.Button.onClick.Add(new EventDelegate(() =>
                {
                    MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                    ChangeTab(currentTabIndex);
                }));
            }

            // The sprite names must be set before the filter links its events; ValueChanged then
            // routes the selected index to FilterChanged.
            TabsContentScript.Filter.ValueSpriteNames = _spriteNamesForDecorationFilter.Values.ToList();
            TabsContentScript.Filter.LinkEvents();
            TabsContentScript.Filter.ValueChanged += FilterChanged;
        }

        private void ChangeTab(int tabIndex)
        {
            // Clicking the tab that is already active does nothing, so the scroll view is not
            // rebuilt needlessly.
            if (ShopStructureScrollData.CurrentTab != tabIndex)
            {
                ShopStructureScrollData.CurrentTab = tabIndex;
                ShopStructureScrollData.Init();
                UpdateTabParts();
            }
        }

        private void UpdateTabParts()
        {
            // Highlights the active tab's background and dims all the others.
            for (var tabNum = 0; tabNum < TabsContentScript.TabsAndContent.Count; tabNum++)
            {
                var tabLink = TabsContentScript.TabsAndContent[tabNum];

                var isActive = ShopStructureScrollData.CurrentTab == tabNum;
                if (isActive)
                {
                    tabLink.TabBg.color = UnityColorExt.DialogActiveTabBackgroundColor;
                }
                else
                {
                    tabLink.TabBg.color = UnityColorExt.InactiveDialogTabBackgroundColor;
                }
            }
            
            var currentTab = ShopStructureScrollData.CurrentTab;
            // The filter replaces the title only on a tab that holds decorations; the other tabs
            // show a localized title instead.
            var isFilterVisible = _tabsAndContentData[currentTab].Contains(ShopElementSubtype.DECORATION_SHOP_ELEMENT);
            TabsContentScript.Filter.gameObject.SetActive(isFilterVisible);
            TabsContentScript.Title.gameObject.SetActive(!isFilterVisible);

            if (!isFilterVisible)
            {
                // Tab 0 (beds and plants) gets the plants title and tab 1 the manufactures title;
                // a tab with neither keeps an empty key.
                var titleString = string.Empty;
                if (_tabsAndContentData[currentTab].Contains(ShopElementSubtype.PLANT_SHOP_ELEMENT)
                || _tabsAndContentData[currentTab].Contains(ShopElementSubtype.BED_SHOP_ELEMENT))
                {
                    titleString = "Main_shop_title_plants";
                }
                else if (_tabsAndContentData[currentTab].Contains(ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT))
                {
                    titleString = "Main_shop_title_manufactures";
                }

                TabsContentScript.Title.key = titleString;
                // Disabling and re-enabling the localize component makes it apply the newly
                // assigned key.
                TabsContentScript.Title.enabled = false;
                TabsContentScript.Title.enabled = true;
            }
        }

        public override void Update()
        {
            // On the first call ShopElements is null, so a fresh map is seeded with one empty tab,
            // filter None, for each tab key; later calls add to the existing lists.
            var shopElements = ShopStructureScrollData.ShopElements ?? new Dictionary<int, InfiniteShopScrollView.ShopScrollViewTab>();
            if (ShopStructureScrollData.ShopElements == null)
            {
                for (var tabIndex = 0; tabIndex < _tabsAndContentData.Count; tabIndex++)
                {
                    shopElements.Add(_tabsAndContentData.ElementAt(tabIndex).Key, new InfiniteShopScrollView.ShopScrollViewTab(InfiniteShopScrollView.Filter.None));
                }
            }
            
            // Starts from the types available on the current level, then adds, for each tab, the
            // nearest blocked types of that tab's level-up kinds, so upcoming items are listed
            // too.
            var expansionTypes = MonoSingleton<Toolbox>.Instance.AdminData.FindAllTypesAvailableOnCurrentLevel(_isFirstInitilization);
            for (var tabIndex = 0; tabIndex < _tabsAndContentData.Count; tabIndex++)
            {
                var tabData = _tabsAndContentData.ElementAt(tabIndex);
                var blockerTypesForCurrentTab = new List<AdminData.LevelUpElementType>();
                for (var shopSubTypeIndex = 0; shopSubTypeIndex < tabData.Value.Length; shopSubTypeIndex++)
                {
                    var tmpBlockerTypeHolder = ShopTypeToLevelUpElementType(tabData.Value[shopSubTypeIndex]);
                    // Subtypes without a level-up kind map to _NONE and are left out of the query.
                    if (tmpBlockerTypeHolder != AdminData.LevelUpElementType._NONE)
                    {
                        blockerTypesForCurrentTab.Add(tmpBlockerTypeHolder);
                    }
                }
                var blockedTypes = MonoSingleton<Toolbox>.Instance.AdminData.FindNearestBlockedSpecialTypes(blockerTypesForCurrentTab.ToArray());
                // A null result means this tab has no blocked types, and it is skipped.
                if (blockedTypes != null)
                {
                    expansionTypes.AddRange(blockedTypes);
                }
            }

            for (int newTypeIndex = 0; newTypeIndex < expansionTypes.Count; newTypeIndex++)
            {
                // Types with no matching shop row return null and are skipped.
                var newShopType = GetShopTypeByArchType(expansionTypes[newTypeIndex]);
                if(newShopType != null)
                {
                    // Finds the tab whose subtype list contains the new type's subtype; that
                    // entry's key is the tab index.
                    var shopTypeTabIndexAndSubType = _tabsAndContentData.FirstOrDefault(elem => elem.Value.Contains(newShopType.Subtype));
                    var tabIndex = shopTypeTabIndexAndSubType.Key;
                    InfiniteShopScrollView.ShopScrollViewTab currentTab;
                    if (shopElements.TryGetValue(tabIndex, out currentTab))
                    {
                        // Decoration entries get combined flags, one for currency and one for
                        // category; a coin-priced plant decoration, for example, becomes
                        // BuyingByCoins | DecorPlants. Entries on other tabs are tagged All.
                        var currentEntityFilterType = InfiniteShopScrollView.Filter.None;
                        if (shopTypeTabIndexAndSubType.Value.Contains(ShopElementSubtype.DECORATION_SHOP_ELEMENT))
                        {
                            if(newShopType.Cost.ResourceType == MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CoinsType)
                            {
                                currentEntityFilterType |= InfiniteShopScrollView.Filter.BuyingByCoins;
                            }
                            else if (newShopType.Cost.ResourceType == MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType)
                            {
                                currentEntityFilterType |= InfiniteShopScrollView.Filter.BuyingByCrystalls;
                            }

                            var decorSubType = newShopType.ElementType as DecorationType;
                            if (decorSubType.FilterType == DecorationShopFilterType.SHOPFILTER_OTHER)
                            {
                                currentEntityFilterType |= InfiniteShopScrollView.Filter.DecorOther;
                            }
                            else if (decorSubType.FilterType == DecorationShopFilterType.SHOPFILTER_PLANT)
                            {
                                currentEntityFilterType |= InfiniteShopScrollView.Filter.DecorPlants;
                            }
                            else if (decorSubType.FilterType == DecorationShopFilterType.SHOPFILTER_PUZZLE_LIKE)
                            {
                                currentEntityFilterType |= InfiniteShopScrollView.Filter.DecorPuzzleLike;
                            }
                        }
                        else
                        {
                            currentEntityFilterType = InfiniteShopScrollView.Filter.All;
                        }

                        var shopDataStruct = new InfiniteShopScrollView.ShopDataStruct(newShopType, currentEntityFilterType);
                        // An entry the tab already holds is not added again, so repeated Update
                        // calls do not duplicate items.
                        if (!shopElements[tabIndex].Items.Contains(shopDataStruct))
                        {
                            shopElements[tabIndex].Add(shopDataStruct);
                        }
                    }
                    else
                    {
                        // A tab key missing from the map gets a new tab with filter All, holding
                        // only this entry.
                        currentTab = new InfiniteShopScrollView.ShopScrollViewTab(InfiniteShopScrollView.Filter.All);
                        currentTab.Add(new InfiniteShopScrollView.ShopDataStruct(newShopType, InfiniteShopScrollView.Filter.All));
                        shopElements.Add(shopTypeTabIndexAndSubType.Key, currentTab);
                    }
                }
            }
            // ShopElements must be assigned before FilterChanged, which indexes it by the current
            // tab.
            ShopStructureScrollData.ShopElements = shopElements;
            FilterChanged(TabsContentScript.Filter.CurrentIndex);
            // The first Update initialises the scroll view here, because FilterChanged skipped
            // Init while the flag was set.
            if (_isFirstInitilization)
            {
                ShopStructureScrollData.Init();
                _isFirstInitilization = false;
            }

            UpdateTabParts();
            UpdateAllNewItemsAvaliable();
        }

        /// <summary>
        /// Scans every shop row and matches by element type name. When several rows match, the last
        /// one scanned is returned; when none matches, the result is null.
        /// </summary>
        public static ShopType GetShopTypeByArchType(Type searchingType)
        {
            ShopType locShopType = null;
            var shopTypesCollection = MonoSingleton<Toolbox>.Instance.AdminData.ShopTypes.Rows;
            for (int newTypeIndex = 0; newTypeIndex < shopTypesCollection.Count; newTypeIndex++)
            {
                var shopElem = shopTypesCollection.ElementAt(newTypeIndex).Value;
                if (shopElem.ElementType.Name == searchingType.Name)
                {
                    locShopType = shopElem;
                }
            }
            return locShopType;
        }

        /// <summary>
        /// Recounts the badges for every tab, then refills the scroll view's widgets.
        /// </summary>
        public void UpdateAllNewItemsAvaliable()
        {
            for (int i = 0; i < TabsContentScript.TabsAndContent.Count; i++)
            {
                UpdateNewItemsAvaliable(i);
            }
            ShopStructureScrollData.RefillWidgets();
        }

        public void UpdateNewItemsAvaliable(int tabIndex)
        {
            // A tab index beyond either the tab list or the built element map is ignored.
            if (TabsContentScript.TabsAndContent.Count > tabIndex
                && ShopStructureScrollData.ShopElements.Count > tabIndex)
            {
                var tab = TabsContentScript.TabsAndContent[tabIndex];
                var shopElements = ShopStructureScrollData.ShopElements[tabIndex];
                var newAvaliableItemsCount = 0;
                
                // Decoration tabs skip the count, so their badge stays at zero and is hidden.
                if (!_tabsAndContentData[tabIndex].Contains(ShopElementSubtype.DECORATION_SHOP_ELEMENT))
                    for (var i = 0; i < shopElements.Items.Length; i++)
                    {
                        var currentShopDataStruct = shopElements.Items[i];
                        var shopElementSubtype = currentShopDataStruct.ShopType.Subtype;
                        // Remaining stock for this level: with 3 allowed and 1 owned, 2 remain and
                        // the item counts as new.
                        var availableItemCount = currentShopDataStruct.ShopType.ElementType.AmountOfAwaliableOnThisLevel - currentShopDataStruct.ItemCountThatPlayerHas;
                        var currentItem = MonoSingleton<Toolbox>.Instance.DynamicData.ShopItems.Rows[currentShopDataStruct.ShopItemId];
                        if (shopElementSubtype != ShopElementSubtype.DECORATION_SHOP_ELEMENT && availableItemCount > 0
                            || shopElementSubtype == ShopElementSubtype.DECORATION_SHOP_ELEMENT && !currentItem.Observed)
                        {
                            newAvaliableItemsCount++;
                        }
                    }
                
                TabsContentScript.TabsAndContent[tabIndex].NewItemsAwaliable.Text.text = newAvaliableItemsCount.ToString();
                TabsContentScript.TabsAndContent[tabIndex].NewItemsAwaliable.AvaliableCount = newAvaliableItemsCount;
                TabsContentScript.TabsAndContent[tabIndex].NewItemsAwaliable.gameObject.SetActive(newAvaliableItemsCount != 0);

                // The overall badge sums the stored counts of all tabs, including tabs not
                // recounted in this call.
                var summInAllTabs = 0;
                for (var i = 0; i < TabsContentScript.TabsAndContent.Count; i++)
                {
                    summInAllTabs += TabsContentScript.TabsAndContent[i].NewItemsAwaliable.AvaliableCount;
                }

                TabsContentScript.NewItemsAwaliable.Text.text = summInAllTabs.ToString();
                TabsContentScript.NewItemsAwaliable.gameObject.SetActive(summInAllTabs != 0);
            }
        }

        /// <summary>
        /// Returns the position of the first tab listing the subtype, for example 2 for
        /// decorations, or -1 when no tab lists it.
        /// </summary>
        public int GetTabIndexBySubype(ShopElementSubtype typeToVerify)
        {
            for (var i = 0; i < _tabsAndContentData.Count; i++)
                if (_tabsAndContentData.ElementAt(i).Value.Contains(typeToVerify))
                {
                    return i;
                }
            
            return -1;
        }

        public void OpenPanelAtTab(ShopElementSubtype tab,
            System.Action onCompleteAction = null)
        {
            // The tab switch and the caller's callback run only once OpenPanel invokes its
            // completion action.
            var newOnComplete = new System.Action(() =>
            {
                ChangeTab(GetTabIndexBySubype(tab));

                if (onCompleteAction != null)
                {
                    onCompleteAction();
                }
            });
            OpenPanel(newOnComplete);
        }

        private void FilterChanged(int indexOfFilter)
        {
            // The index picks the filter at the same position as the sprite names the widget
            // shows; for example, index 2 selects BuyingByCrystalls.
            var filter = _spriteNamesForDecorationFilter.ElementAt(indexOfFilter).Key;
            
            // Stores the filter on the current tab only; the other tabs keep their own active
            // filters.
            ShopStructureScrollData.ShopElements[ShopStructureScrollData.CurrentTab].ActiveFilters = filter;
            if (!_isFirstInitilization)
            {
                ShopStructureScrollData.Init();
            }
        }

        /// <summary>
        /// Maps a shop subtype to the level-up kind used to query blocked types; any other value
        /// yields _NONE.
        /// </summary>
        public static AdminData.LevelUpElementType ShopTypeToLevelUpElementType(ShopElementSubtype value)
        {
            var result = AdminData.LevelUpElementType._NONE;
            switch (value)
            {
                case ShopElementSubtype.BED_SHOP_ELEMENT:
                    result = AdminData.LevelUpElementType.BED_LEVELUP;
                    break;
                case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                    result = AdminData.LevelUpElementType.TREE_LEVELUP;
                    break;
                case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                    result = AdminData.LevelUpElementType.MANUFACTURE_LEVELUP;
                    break;
                case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                    result = AdminData.LevelUpElementType.DECOR_LEVELUP;
                    break;
            }

            return result;
        }
    }
}
