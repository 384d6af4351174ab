/*
 * Models one resource storage building on the client: its level, placement and type, its occupancy
 * and capacity, and the server calls that restore, upgrade or move it. Level 0 is the unrestored
 * state, so UpgradeBarnStock sends a restore query there and an upgrade query otherwise. Each
 * query blocks the item through MakeBlock, and the matching server answer method unblocks it.
 * UpgradeStorageServerAnswer also raises the level and fires Upgrade, plus the static
 * OnStorageRestored when the level went from 0 to 1. Views subscribe to the instance events, which
 * the public trigger methods raise only when someone is subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
	public class ResourceStorageItem : Item
	{
		public static Action<ResourceStorageItem> OnStorageRestored;
		public event Action Upgrade;
		public event Action ChangeOccupacySubstate;
		public event Action MoveToAndShowRestoreToolbar;
		public event Action BarnOrStockRestored;
		public event Action<bool> Block;
		public ResourceStorageType ResourceStorageType { get; private set; }
		public Vector3 Position { get; set; }
		public bool Rotated { get; set; }
		public int Id { get; set; }
		public int Level { get; set; }
		public bool IsBlocked { get; private set; }

		/// <summary>
		/// Sums occupancy over all player resources of the subtypes this storage keeps.
		/// </summary>
		public int CurrentOccupancy
		{
			get
			{
				var resources = Toolbox.Instance.PlayerObserverData.ResourceItems.GetAllResourcesOfTypes(
						ResourceStorageType.TypesToKeep, false, false);
				return Toolbox.Instance.PlayerObserverData.ResourceItems.CalculateOccupancy(resources, true);
			}
		}

		public int CurrentLevelCapasity
		{
			get { return CalculateCapasity(Level); }
		}

		public int NextLevelCapasity
		{
			get { return CalculateCapasity(Level+1); }
		}

		public float CurrentOccupationAsFraction
		{
			get { var ocupancy = CurrentOccupancy;
				return (ocupancy*1.0f)/ CurrentLevelCapasity;
			}
		}

		public ResourceStorageItem(ResourceStorageItem_Proto barnStockItem)
		{
			// A null proto is replaced by a default one; the type is then looked up by its Type
			// key in the admin data dictionary, whose indexer throws if the key is absent.
			if (barnStockItem == null)
			{
				barnStockItem = new ResourceStorageItem_Proto();
			}
			Id = barnStockItem.Id;
			Level = barnStockItem.Level;
			Position = new Assets.Common.Vector3(barnStockItem.Position);
			Rotated = barnStockItem.Rotated;
			ResourceStorageType = Toolbox.Instance.AdminData.ResourceStorageTypes.Rows[barnStockItem.Type];
		}

		public BarnStockController GetController()
		{
			return new BarnStockController(this, Toolbox.Instance.SceneController);
		}

		/// <summary>
		/// CapasitytAtLevels maps a level to the capacity each level adds from there on, and
		/// entries are read in dictionary order, each covering levels from its key up to the next
		/// key or the requested level. With {1:10, 3:5} and level 4, the first entry covers levels
		/// 1-2 for 20 and the second covers 3-4 for 10, giving 30; level 2 gives 20. A level below
		/// the first key throws.
		/// </summary>
		private int CalculateCapasity(int barnStockLevel)
		{
			int calculatedAlrealyLevel = 0;
			int additinalValue = 0;
			int lastAddValue = 0;
			List<int> levels = ResourceStorageType.CapasitytAtLevels.Keys.ToList();
			int additionalValueLevel = 0; 
			foreach (var item in  ResourceStorageType.CapasitytAtLevels)
			{
				if (calculatedAlrealyLevel <= barnStockLevel)
				{
					int nextAdditionalValue = item.Key; 
					if (ResourceStorageType.CapasitytAtLevels.Count > additionalValueLevel + 1)
					{
						nextAdditionalValue = levels[additionalValueLevel + 1];
					}
				
					int itemToCalculateLevel = 0;
					if (barnStockLevel >= item.Key)
					{
						if (nextAdditionalValue != item.Key && barnStockLevel >= nextAdditionalValue ) 
						{
							itemToCalculateLevel = nextAdditionalValue - item.Key;
						}
						else
						{
							itemToCalculateLevel = barnStockLevel - item.Key + 1;
						}
					}
					else
					{
						throw new Exception("BarnStockLevel less that minimum AdditionalSizeValue!");
					}
				
					additinalValue += itemToCalculateLevel * item.Value;
					calculatedAlrealyLevel = item.Key + itemToCalculateLevel;
					lastAddValue = item.Value;
					additionalValueLevel++;
				}
			}

			if (calculatedAlrealyLevel < barnStockLevel)
			{
				additinalValue += (barnStockLevel - calculatedAlrealyLevel)*lastAddValue;
			}
			return additinalValue;
		}

		public void OpenMainDialog()
		{
			var barnStockDialog = BarnStockMainDialogController.CreateDialog(new ResourceStorageDialogItem(this));
			barnStockDialog.Instantiate();
		}

		public void ChangeSubstate()
		{
			if (ChangeOccupacySubstate != null)
			{
				ChangeOccupacySubstate();
			}
		}

		public void BarnStockWasRestored()
		{
			if (BarnOrStockRestored != null)
			{
				BarnOrStockRestored();
			}
		}

		public void UpgradeBarnStock()
		{
			MakeBlock(true);
			if (Level == 0)
			{
				RestoringServerQuery();
			}
			else
			{
				UpgradeServerQuery();
			}
		}

		public void UpgradeStorageServerAnswer()
		{
			MakeBlock(false);
			Level++;
			if (Upgrade != null)
			{
				Upgrade();
			}
			// Level was just incremented, so Level-1 == 0 means this answer finished a restore
			// rather than an upgrade.
			if (Level-1 == 0 && OnStorageRestored != null)
			{
				OnStorageRestored(this);
			}
		}

		public override void Restore()
		{
			// Only an unrestored storage can be restored; at higher levels the call does nothing.
			if (Level == 0)
			{
				base.Restore();
				UpgradeBarnStock();
			}
		}

		public void MoveToForRestoring()
		{
			if (MoveToAndShowRestoreToolbar != null && Level == 0)
			{
				MoveToAndShowRestoreToolbar();
			}
			// Sent on every call, even when no toolbar is shown because the level is above 0 or
			// nobody subscribed.
			AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_ResourceStorage, null, ResourceStorageType.RewardForRestore, "Storage");
		}

		public void FinishMovingServerAnswer()
		{
			MakeBlock(false);
			if(Toolbox.Instance.TutorialManager.IsTutorialStageNow)
			{
				Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
			}

		}

		public void RestoringServerQuery()
		{
			var message = new ResourceStorageMessage_Proto();
			message.Function = ResourceStorageFunction.RESOURCE_STORAGE_RESTORE;
			message.Id = Id;
			Debug.Log("Start send message RESOURCE STORAGE RESTORED");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.RESOURCE_STORAGE, message);
		}

		public void UpgradeServerQuery()
		{
			var message = new ResourceStorageMessage_Proto();
			message.Function = ResourceStorageFunction.RESOURCE_STORAGE_UPGRADE;
			message.Id = Id;
			Debug.Log("Start send message RESOURCE STORAGE UPGRADED");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.RESOURCE_STORAGE, message);
		}

		public void FinishMovingQueryToServer(Vector3 position, bool rotated)
		{
			var message = new ResourceStorageMessage_Proto();
			message = new ResourceStorageMessage_Proto();
			message.Function = ResourceStorageFunction.RESOURCE_STORAGE_MOVE;
			message.Id = Id;
			message.Position = position.ToProto();
			message.Rotated = rotated;
			Debug.Log("Start send message RESOURCE STORAGE MOVED");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.RESOURCE_STORAGE, message);
		}

		/// <summary>
		/// Stores the flag before notifying, so subscribers read the updated IsBlocked.
		/// </summary>
		public void MakeBlock(bool shouldBeBlocked)
		{
			IsBlocked = shouldBeBlocked;
			if (Block != null)
			{
				Block(shouldBeBlocked);
			}
		}
	}
}
