/*
 * Shows the player's six elements as a grid of icons and counts, plus one highlighted main
 * element. On Instantiate, FillPanel asks the player data for resources of the listed subtypes,
 * puts them in the panel order, adds one child view per element, and records each type and view
 * pair. Clicking an element stores its grid index as active, refreshes the panel and closes it.
 * Update rewrites every count and picks the main element: the element the player data marks as
 * just collected wins, otherwise the active index does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using UnityEngine;
using UnityEngineInternal;

namespace Assets.Entities
{
	public class ElementsPanelController : OverlayPanelsController
	{
		private MainPanelElementsView _elementsView;
		private List<ElementData> _differentElements;
		private GameObject _prefabForOneElement;
		/// <summary>
		/// Fixed display order. SortElements also uses it as the slot index of each element by
		/// genesis type.
		/// </summary>
		private List<ResourceSubtypes> _orderOfElementsInPanel;
		/// <summary>
		/// Grid index of the element shown as the main one, when no collected element overrides it.
		/// It starts at the first slot, copper.
		/// </summary>
		private int _activeElementNumber;

		public ElementsPanelController()  : base(null, Toolbox.Instance.OverlayMainPanel)
        {
            Prefab = Resources.Load<GameObject>("MainPanelElementsList");
			_prefabForOneElement = Resources.Load<GameObject>("MainPanelOneElement");
            _differentElements = new List<ElementData>();
			
			_orderOfElementsInPanel = new List<ResourceSubtypes>
				{
				ResourceSubtypes.COPPER_RESOURCE,
				ResourceSubtypes.ZINC_RESOURCE,
				ResourceSubtypes.ALUMINIUM_RESOURCE,
				ResourceSubtypes.COBALT_RESOURCE,
				ResourceSubtypes.MAGNESIUM_RESOURCE,
				ResourceSubtypes.VALENCIUM_RESOURCE
				};
			
			_activeElementNumber = 0;
        } 

		public override void LinkEvents()
		{
			base.LinkEvents();

			_elementsView = GameObject.GetComponent<MainPanelElementsView>();
			// A missing view is only logged, so the dereference just below still fails on null.
			if (_elementsView == null)
			{
				Assets.Entities.SystemInformationController.Debug("Elements view script is not found!");
			}
			
			_elementsView.OpenPanel.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            }));
			
			_elementsView.ClosePanel.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                ClosePanel();
            }));
			
			OverlayTogglingPanelsLinkerScript.Button.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // Pressing the toggling button brings the main overlay panel into focus.
                Toolbox.Instance.OverlayMainPanel.MakeFocused();
            }));
		}

		public override bool Instantiate()
		{
            bool instantiated = base.Instantiate();
			// Children are only built when the base actually instantiated the panel, so they are
			// not duplicated on a failed call.
			if (instantiated)
			{
				FillPanel();
			}            
            return instantiated;
		}

		private void FillPanel()
		{
		    FlyObjectsToScript = GameObject.GetComponent<MainPanelFlyObjectsTo>();
            List<ResourceItem> elementsToShow = Toolbox.Instance.PlayerObserverData.ResourceItems.GetAllResourcesOfTypes(_orderOfElementsInPanel, false, false);
            // The resource query's order is not relied on. Sorting makes the grid index match the
            // position in _orderOfElementsInPanel.
            elementsToShow = SortElements(elementsToShow);
			for (int i = 0; i < elementsToShow.Count; i++)
			{
				ResourceItem element = elementsToShow[i];
				GameObject newElement = _elementsView.ElementsGrid.gameObject.AddChild(_prefabForOneElement);
				MainPanelElementsOneView oneElementScript = newElement.GetComponent<MainPanelElementsOneView>();
				if (oneElementScript == null)
				{
					// Every element prefab must carry this script. Without it the panel cannot
					// show counts, so filling stops with an exception.
					throw new Exception("Element script not found!");
				}
				oneElementScript.Icon.spriteName = element.ResourceType.PrefabForUIName;
				_differentElements.Add(new ElementData(element.ResourceType, oneElementScript));
				UIButton button = newElement.GetComponentInChildren<UIButton>();
			    // The index is stored on the view script, and the click handler reads it from
			    // there.
			    oneElementScript.ThisElemenetOrderedNumber = i;
				button.onClick.Add( new EventDelegate( () =>
				{
				    _activeElementNumber = oneElementScript.ThisElemenetOrderedNumber;
					// Update runs before closing, so the main sprite and count already show the
					// clicked element.
					Update();
					Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
					ClosePanel();
				} ) );
				button.normalSprite = element.ResourceType.PrefabForUIName;

			}
		}

		public override void Update()
		{
		    base.Update();

		    ResourceItem chosenResource = null;
		    for (int i = 0; i < _differentElements.Count; i++)
			{
			    ElementData element = _differentElements[i];
			    // A type missing from the player's items keeps its old count text and is only
			    // logged.
			    ResourceItem playerOwns = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(element.Type);
				if (playerOwns != null)
				{
					element.View.Count.text = playerOwns.Count.ToString();
				    // A value of -1 means nothing was just collected. Any id of 0 or more is
				    // matched by element type id.
				    int elementWasCollectedId = Toolbox.Instance.PlayerObserverData.ResourceItems.LastOfElementsCollectedId;
				    if (elementWasCollectedId >= 0)
				    {
				        if (element.Type.Id == elementWasCollectedId)
				        {
				            chosenResource = playerOwns;
                            // Resetting the marker makes the collected highlight apply once.
                            // Because the reset happens inside the loop, elements later in the
                            // loop are then checked against _activeElementNumber. For example, if
                            // copper (index 0) was collected and index 3 is active, index 3 is
                            // chosen in this call.
                            Toolbox.Instance.PlayerObserverData.ResourceItems.LastOfElementsCollectedId = -1;
				        }

				    }
				    else
				    {
				        if (i == _activeElementNumber)
				        {
				            chosenResource = playerOwns;
				        }
				    }
				}
				else
				{
				    SystemInformationController.Debug("Element " + element.Type + " has no item");
				}
			}

		    // When no element is chosen, the main label and sprite keep their previous contents.
		    if (chosenResource != null)
		    {
		        _elementsView.ElementsCount.text = chosenResource.Count.ToString();
		        _elementsView.MainElementSprite.spriteName = chosenResource.ResourceType.PrefabForUIName;
		    }
        }

        /// <summary>
        /// Places each item into the slot given by its genesis type's position in the order list.
        /// For example, a zinc item goes to slot 1. Each item's type must be listed, and its index
        /// must be below the item count, or the array write throws. Two items of one type leave the
        /// later one in the slot.
        /// </summary>
        private List<ResourceItem> SortElements(List<ResourceItem> elementsToSort)
        {
            ResourceItem[] sorted = new ResourceItem[elementsToSort.Count];
            for (int i = 0; i < elementsToSort.Count; i++)
            {
                ResourceItem item = elementsToSort[i];
                int pos = _orderOfElementsInPanel.IndexOf(item.ResourceType.GenesisType);
                sorted[pos] = item;
            }
            return sorted.ToList();
        }
        

        /// <summary>
        /// Pairs an element type with its grid view so Update can refresh the count without
        /// searching the grid.
        /// </summary>
        private struct ElementData
		{
			public Assets.Entities.ResourceType Type;
			public MainPanelElementsOneView View;

		    public ElementData(ResourceType type, MainPanelElementsOneView view)
			{
				Type = type;
				View = view;
			}
		}
	}

}
