/*
 * Holds one placed or stored decoration built from its network record, with its type resolved from
 * admin data. Controllers subscribe to Update and Block, which UpdateController and MakeBlock
 * raise. Request methods send decoration messages to the server, and the answer methods re-key a
 * bought item to its server id and unblock it.
 */
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using Message;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
	/// <summary>
	/// Держит данные об объектах на карте.
	/// </summary>
	public class DecorationItem : Item, ICalculate
	{
		#region Fields
		public Vector3 Position { get; set; }

		public int Id { get; set; }

		public bool Rotated { get; set; }

		public bool IsHidedInStorage { get; set; }

		public DecorationType DecorationType { get; private set; }

		public bool IsBlocked { get; private set; }
		#endregion

		public event Action Update;
        public event Action<bool> Block;

		#region Initialization
		public DecorationItem(DecorationItem_Proto stageSceneryItem)
		{
			this.Position= new Vector3(stageSceneryItem.Position);
			this.IsHidedInStorage = stageSceneryItem.Hidden;
			this.Id = stageSceneryItem.Id;
			this.Rotated = stageSceneryItem.Rotated;
			// The type table indexer throws KeyNotFoundException if the record's type id is
			// unknown.
			this.DecorationType = MonoSingleton<Toolbox>.Instance.AdminData.DecorationTypes.Rows[stageSceneryItem.Type];
		}

		public DecorationController GetController()
		{
			return new DecorationController(this, MonoSingleton<Toolbox>.Instance.SceneController);
		}
		#endregion Initialization

		#region Calculation
		public void CalculateData()
		{
		}
		#endregion Calculation

		#region UpdatingView
		public void UpdateController()
		{
			// Raises Update only when some controller has subscribed; with none it does nothing.
			if (this.Update != null)
			{
				this.Update();
			}
		}
		#endregion UpdatingView

		#region Communicate with server
		public void HideDecorQueryToServer()
		{
			DecorationMessage_Proto message = new DecorationMessage_Proto
			{
				Function = DecorationFunction.DECORATION_HIDE,
				Id = this.Id
			};

			UnityEngine.Debug.Log("Start send message DECOR HIDED");
			RPCDispatcher.Instance.SendDataMessage(MessageModule.DECORATION, message);
		}

		public void FinishMovingQueryToServer(Vector3 position, bool rotated)
		{
			DecorationMessage_Proto message = new DecorationMessage_Proto
			{
				Function = DecorationFunction.DECORATION_MOVE,
				Id = this.Id,
				Position = position.ToProto(),
				Rotated = rotated
			};

			UnityEngine.Debug.Log("Start send message DECOR MOVED");
			RPCDispatcher.Instance.SendDataMessage(MessageModule.DECORATION, message);
		}

		public void BuyingQueryToServer(Vector3 position, bool rotated)
		{
			DecorationMessage_Proto message = new DecorationMessage_Proto
			{
				Function = DecorationFunction.DECORATION_BUY,
				Id = this.Id,
				TempId = this.Id,
				Type = this.DecorationType.Id,
				Position = position.ToProto(),
				Rotated = rotated
			};

			UnityEngine.Debug.Log("Start send message DECOR BUYED");
			RPCDispatcher.Instance.SendDataMessage(MessageModule.DECORATION, message);
		}

		public void BuyNewItemServerAnswer(int newIdFromServer)
		{
			// Re-keys the item: its entry under the temporary id in Rows and the buying queue
			// gives way to the server id, e.g. temp id 3 becoming 120 moves the Rows entry from
			// key 3 to key 120.
			int oldId = this.Id;
			this.Id = newIdFromServer;
			MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.Rows.Remove(oldId);
			MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.Rows.Add(this.Id, this);
			MonoSingleton<Toolbox>.Instance.DynamicData.BuyingQueue.Remove(oldId);
			if (OnItemWasBoughtDetailed != null)
			{
				ShopType type = ShopController.GetShopTypeByArchType(this.DecorationType);
				// Listeners get the shop cost, or null when the type has no shop entry.
				OnItemWasBoughtDetailed(this, type != null ? type.Cost : null);
			}
			this.MakeBlock(false);
		}

		public void MoveItemServerAnswer()
		{
			this.MakeBlock(false);
		}
		#endregion Communicate with server

		/// <summary>
		/// Sets IsBlocked and notifies subscribed controllers; requests pass true and server
		/// answers pass false.
		/// </summary>
		public void MakeBlock(bool shouldBeBlocked)
		{
			this.IsBlocked = shouldBeBlocked;
            if (this.Block != null)
            {
                this.Block(shouldBeBlocked);
            }
		}

		public static event Action<Item, Requirement> OnItemWasBoughtDetailed;
	}
}
