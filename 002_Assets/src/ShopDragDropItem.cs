using Assets.Arch.Mvc;
using Assets.Entities;
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Assets.Arch.Events;
using Type = Assets.Arch.Mvc.Type;

/// <summary>
/// Controlls drag & drop item from the shop pamel. 
/// </summary>
public class ShopDragDropItem : CommonUIDragDrop
{
	//ссылка на скрипт, кладемый на прабы в ViewScripts/ShopItemForBuying
	//как он работает: он в префабах указывает тип, его нужно инициализировать в процессе игры 
	public ShopItemForBuying BuyingShopType;
	public Item BuyingItem;
	public Controller BuyingController;
	public ShopNewItemsAvaliableView ElementNewItemsAvaliableScript;

	public int TabIndex;

	#region UIDragDropItem implementation

	/// <summary>
	/// Starts the dragging.Стартует процесс создания клона перетаскиваемого объекта и созданием клона объекта для добавления в мир.
	/// <note> 
	/// 1. если в инспекторе выбран параметр cloneOnDrag, то метод выпоняется по алгоритму старта драг дропа.
	/// 2. если cloneOnDrag не settappeb, то метод думает, что обработка старта драг дропа была уже выполнена.
	/// по этому создается экземпляр объекта указанного в родительском UIScrollView
	/// </note>
	/// </summary>
	public override void StartDragging()
	{
		if (!interactable) return;
		if (!mDragging)
		{
			BuyingShopType = (ShopItemForBuying)this.gameObject.GetComponent<ShopItemForBuying>();
			if (BuyingShopType == null)
			{
				throw new Exception("ShopItemForBuying script not found!");
			}

			if (cloneOnDrag)
			{
				mPressed = false;

				//создаем клон объекта, для того чтоб перетаскивать его - не тот объект, у скроллинга будет
				GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
				clone.transform.localPosition = transform.localPosition;
				clone.transform.localRotation = transform.localRotation;
				clone.transform.localScale = transform.localScale;
				
				UIButtonColor bc = clone.GetComponent<UIButtonColor>();
				
				if (bc != null)
				{
					bc.defaultColor = GetComponent<UIButtonColor>().defaultColor;
				}
				
				if (mTouch != null && mTouch.pressed == gameObject)
				{
					mTouch.current = clone;
					mTouch.pressed = clone;
					mTouch.dragged = clone;
					mTouch.last = clone;
				}
				
				ShopDragDropItem item = clone.GetComponent<ShopDragDropItem>();
				item.cloneOnDrag = false;


				UIButton btn = item.GetComponent<UIButton>();
				if (btn != null)
				{
					Destroy(btn);
				}
				
				
				ShopItemForBuying controller = clone.GetComponent<ShopItemForBuying>();
				if (controller == null)
				{
					SystemInformationController.Debug("ShopItemForBuying script not found on clone!");
				}

				controller.BuyingShopType = BuyingShopType.BuyingShopType;
				controller.CountInShopLabel = BuyingShopType.CountInShopLabel;
				controller.CountInShopLabelBackground = BuyingShopType.CountInShopLabelBackground;
				controller.CostBlock = BuyingShopType.CostBlock;
				item.StartDragActions = StartDragActions;
				item.FinishDragActions = FinishDragActions;
				UIButton btn2 = controller.GetComponentInChildren<UIButton>();
				if (btn2 != null)
				{
					Destroy(btn2);
				}			
				item.mTouch = mTouch;
				item.mPressed = true;
				item.mDragging = true;
				item.Start();
				item.OnClone(gameObject);
				item.OnDragDropStart(); //вызов эвента для клона, а не этого

				if (UICamera.currentTouch == null) UICamera.currentTouch = mTouch;

				mTouch = null;

				// Remove the pressed event
				UICamera.Notify(gameObject, "OnPress", false);
				UICamera.Notify(gameObject, "OnHover", false);
			}
			else
			{
				mDragging = true;
				OnDragDropStart(); //вызов эвента для этого, тоесть если не создан клон то он станет перетаскиваемым
			}
		}
	}

	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		StartDragNewObject();

		foreach (Transform child in transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
		FinishDragBuyingObject();
	}
	#endregion

	/// <summary>
	/// моментальное исполнение всей цепочки перетаскивания (считается что для клика кнопки)
	/// </summary>
	public void DragDropInstantSimulation()
	{
		if (Toolbox.Instance.DynamicData.BuyingItem != null)
		{
			return;
		}

		enabled = false;//выключает текущий объект и его событие. включается в конце функции обратно
		if (StartDragActions != null)
		{
			for (int index = 0, count = StartDragActions.Count; index < count; index++)
			{
				Action action = StartDragActions[index];
				if (action != null)
				{
					action.Invoke();
				}
			}
		}
		StartDragNewObject();
		bool finishDragBuyingSucsessful = FinishDragBuyingObject();
		if (finishDragBuyingSucsessful)
		{
			if (FinishDragActions != null)
			{
				for (int index = 0, count = FinishDragActions.Count; index < count; index++)
				{
					Action action = FinishDragActions[index];
					if (action != null)
					{
						action.Invoke();
					}
				}
			}

			Camera cam = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
			Vector3 worldPoint = cam.transform.position;
			Vector2 screenPoint = cam.WorldToScreenPoint(worldPoint);
			(BuyingController as MovableController).EndMovingObject(new PositionaryInputEvent(screenPoint));
		}
		enabled = true;//после выполнения событие обратно включается
	}

	private void StartDragNewObject()
	{
		if (Toolbox.Instance.DynamicData.BuyingItem == null)
		{
			BuyingShopType = (ShopItemForBuying)this.gameObject.GetComponent<ShopItemForBuying>();
			if (BuyingShopType == null)
			{
				SystemInformationController.Debug("ShopItemForBuying script lost!");
			}                              

			Toolbox.Instance.OverlayMainPanel.ShopPanel.ClosePanel(); //закрытие магазина - все равно он заблочен

			Type objectType = BuyingShopType.BuyingShopType.ElementType;

			if (objectType != null)
			{
				if (objectType is DecorationType)
				{
					BuyingItem = Toolbox.Instance.PlayerObserverData.DecorationItems.GetItemHoldedInStorage(objectType as DecorationType);
				}

				if (BuyingItem == null)
				{
					MethodInfo objectCreator = objectType.GetType().GetMethod("Create");
					if (objectCreator != null)
					{
						var createResult = objectCreator.Invoke(objectType, null);
						if (createResult != null)
						{
							BuyingItem = createResult as Item;
						}
						
						int id = -1;
						bool success = false;
						while (!success)
						{
							success = !Toolbox.Instance.DynamicData.BuyingQueue.ContainsKey(id);
							if (!success)
							{
								id--;
							}
						}

						BuyingItem.SetProperty("Id", id);
						Toolbox.Instance.DynamicData.BuyingQueue.Add(id, BuyingItem);
					}
				}

				if (BuyingItem != null)
				{
					Toolbox.Instance.DynamicData.BuyingItem = BuyingItem;
					MovableController mover = BuyingItem.GetType().GetMethod("GetController").Invoke(BuyingItem, null) as MovableController;
					mover.InstantiateController();

					Vector3 touchWorldPosition;
					Vector2 dragPosition = _inputController.GetPushPosition();
					touchWorldPosition = Toolbox.Instance.UserInterfacesManagerController.MainCamera.ScreenToWorldPoint(dragPosition);

					if (mover.GameObject == null)
					{
						SystemInformationController.Debug("Controller GameObject must be filled in constructor for shop items!");
					}

					Collider2D colider = mover.GameObject.GetComponentInChildren<Collider2D>();
					if (colider == null)
					{
						SystemInformationController.Debug("Controller has NO collider. What are you want to drag?!");
					}
					Vector3 centerInWorldCoordinates = colider.bounds.center;

					//на сколько нужно сместится до курсора. Считается, что тапнули по центру обьекта
					Vector3 shift = mover.Prefab.transform.position - centerInWorldCoordinates;
					touchWorldPosition = touchWorldPosition + shift;
					var newItemTypeCoord = Assets.Common.GridUtils.Calculate2DIndexes(touchWorldPosition);
					BuyingItem.GetType().GetProperty("Position").SetValue(BuyingItem, newItemTypeCoord, null);
					mover.Destroy();
					mover = null;

					var buyingController = BuyingItem.GetType().GetMethod("GetController").Invoke(BuyingItem, null) as Controller;
					BuyingController = buyingController;
					BuyingController.Instantiate();

					Toolbox.Instance.CameraMovementController.SetEventPermissions(Assets.Common.CameraScripts.CameraEvent.FollowDragObject, false);

					if (BuyingController is MovableController)
					{
						((MovableController)BuyingController).FromShop = true;
						(BuyingController as MovableController).StartMovingObject(new PositionaryInputEvent(dragPosition));
					}
				}
			}

			(BuyingController as MovableController).ShopItemForBuyingNewElement = this;
		}
	}

	/// <summary>
	/// Завершение перетаскивания нового объекта из магазина
	/// </summary>
	private bool FinishDragBuyingObject()
	{
		bool moveObjectToShop = true;
		if (BuyingItem != null)
		{
			Type buyingItemType = Item.GetTypeOfItem(BuyingItem);
			bool hidedAsStorage = false;
			if (buyingItemType is DecorationType)
			{
				hidedAsStorage |= (BuyingItem as DecorationItem).IsHidedInStorage;
			}

			Requirement requirement = BuyingShopType.BuyingShopType.Cost;
			if (requirement != null)
			{
				moveObjectToShop = !hidedAsStorage && (!Toolbox.Instance.RequirementsManager.Has(requirement));
				if (moveObjectToShop)
				{
					(BuyingController as MovableController).Destroy();
					Toolbox.Instance.CameraMovementController.SetEnabled(true);

					Action afterAction = delegate
					{
						Toolbox.Instance.OverlayMainPanel.ShopPanel.OpenPanel();
					};

					if (requirement.ResourceType == Toolbox.Instance.AdminData.ResourceTypes.CrystallsType)
					{
						Toolbox.Instance.RequirementsManager.ShowDialogBuyCurrency(BuyCurrencyDialogItem.Mode.Crystals, afterAction);
					}
					else
					{
						Toolbox.Instance.RequirementsManager.ShowDialogNotEnoughResources(Toolbox.Instance.RequirementsManager.GetMissingResources(requirement, true), afterAction, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
					}
				}
			}
			else
			{
				SystemInformationController.Debug("Can't get cost for buying item!");
			}
		}

		return !moveObjectToShop;
	}

	//сброс присвоенных параметров, если кладем, а не в корзину отправляем
	public void Reset()
	{
		BuyingItem = null;
		BuyingController = null;
	}
}
