/*
 * Holds a player's loaded game state as a set of wrapper objects built from one DynamicData_Proto.
 * The constructor only stores the proto. Deploy must run next to turn each proto section into its
 * wrapper, and then the Calculate coroutine has the deployed wrappers compute derived data over
 * several frames. PrepareToCollect and StopDraggingProcesses move plant and bed objects in and out
 * of drag-to-collect mode, and a flag stops the same switch from being repeated. The two static
 * methods only send requests for a player's dynamic data through the RPC dispatcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
	public class DynamicData
	{
		/// <summary>
		/// Deploy reads every section from this proto. A second Deploy call therefore builds fresh
		/// wrappers from the same proto and drops the earlier ones, except BlockingBuildingCells,
		/// which is kept once it has been created.
		/// </summary>
		private DynamicData_Proto _proto;

		public AirTempleItem AirTempleItem { get; private set; }
		public BedItems BedItems { get; private set; }
		/// <summary>
		/// The obsolete marks make the compiler warn on any use of these loaded sections.
		/// PlayerObserverData.Deploy clones each marked section into its own property, so code for
		/// the active player should read those clones.
		/// </summary>
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public BuyCurrencyOffers BuyCurrencyOffers { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public ResourceItems ResourceItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public PlayerData PlayerData { get; private set; }
		public OrderTreeItem OrderTreeItem { get; private set; }
		public OrderItems OrderItems { get; private set; }
		public OrderCellItems OrderCellItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public QuestItems QuestItems { get; private set; }
		public Item BuyingItem;
		/// <summary>
		/// Deploy replaces this with a new empty dictionary and Destroy empties it, so queued
		/// entries survive neither call.
		/// </summary>
		public Dictionary<int, Item> BuyingQueue;
		public CharacterItems CharacterItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public ResourceStorageItems ResourceStorageItems { get; private set; }
		public KinoRoomItem KinoRoomItem { get; private set; }
		public PlantationItems PlantationItems { get; private set; }
		public ZoneItems ZoneItems { get; private set; }
		public TeaHouseItems TeaHouseItems { get; private set; }
		public GarbageItems GarbageItems { get; private set; }
		public TeaItems TeaItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public TeaChipItems TeaChipItems { get; private set; }
		public AchievementRoomItem AchievementRoomItem { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public AchievementItems AchievementItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public CraftItems CraftItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public CustomizeManagerItem CustomizeManagerItem { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public DecorationItems DecorationItems { get; private set; }
		public LaboratoryItem LaboratoryItem { get; private set; }
		public LeaderboardItem LeaderboardItem { get; private set; }
		public LibraryItem LibraryItem { get; private set; }
		public ChestItems ChestItems { get; private set; }
		public LocationItems LocationItems { get; private set; }
		public LocationPointItems LocationPointItems { get; private set; }
		public RoadsideShopItem RoadsideShopItem { get; private set; }
		public MarketItem MarketItem { get; private set; }
		public PlantItems PlantItems { get; private set; }
		public ManufactureItems ManufactureItems { get; private set; }
		public BlockingBuildingCells BlockingBuildingCells { get; private set; }
		public AltarItem AltarItem { get; private set; }
		public TotemItems TotemItems { get; private set; }
		public ShopItems ShopItems { get; private set; }
		public SteleItem SteleItem { get; private set; }
		public LightTempleItem LightTempleItem { get; private set; }
		public LightTemplePuzzleItems LightTemplePuzzleItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public LightTemplePuzzlePieceItems LightTemplePuzzlePieceItems { get; private set; }

		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public List<string> PlayersThatLikedMe { get; private set; }
		/// <summary>
		/// Unlike the other sections, this one has a public setter, so outside code can replace it
		/// after Deploy. Calculate then works on whatever object it holds at that moment.
		/// </summary>
		public WheelOfFortuneItem WheelOfFortuneItem { get; set; }
		public TarsiHouseItem TarsiHouseItem { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public TarsiChestItems TarsiChestItems { get; private set; }
		[Obsolete("This is loaded data. Use copy in PlayerObserverData, if you work with active player")]
		public MailboxItem MailboxItem { get; private set; }

		public KitchenItem KitchenItem { get; private set; }
		public CeremonyItem CeremonyItem { get; private set; }
		public StallItem StallItem { get; private set; }

		/// <summary>
		/// Stores the proto without reading it. Every section property stays null and BuyingQueue
		/// stays unset until Deploy runs.
		/// </summary>
		public DynamicData(DynamicData_Proto dynamicDataProto)
		{
			_proto = dynamicDataProto;
		}

		/// <summary>
		/// Builds each section's wrapper from the matching proto section. A null proto section
		/// leaves its property null, so later code must null-check it, as Calculate does. Two
		/// properties differ: PlayersThatLikedMe falls back to an empty list, and
		/// BlockingBuildingCells is created with no proto data.
		/// </summary>
		public void Deploy()
		{
			AirTempleItem = _proto.AirTempleItem == null ? null : new AirTempleItem(_proto.AirTempleItem);
			BedItems = _proto.BedItems == null ? null : new BedItems(_proto.BedItems);
			BuyCurrencyOffers = _proto.BuyCurrencyOffers == null ? null : new BuyCurrencyOffers(_proto.BuyCurrencyOffers);
			OrderTreeItem = _proto.OrderTreeItem == null ? null : new OrderTreeItem(_proto.OrderTreeItem);
			OrderItems = _proto.OrderItems == null ? null : new OrderItems(_proto.OrderItems);
			OrderCellItems = _proto.OrderTreeCellItems == null ? null : new OrderCellItems(_proto.OrderTreeCellItems);
			ResourceStorageItems = _proto.ResourceStorageItems == null ? null : new ResourceStorageItems(_proto.ResourceStorageItems);
			KinoRoomItem = _proto.KinoRoomItem == null ? null : new KinoRoomItem(_proto.KinoRoomItem);
			PlantationItems = _proto.PlantationItems == null ? null : new PlantationItems(_proto.PlantationItems);
			TeaHouseItems = _proto.TeaHouseItems == null ? null : new TeaHouseItems(_proto.TeaHouseItems);
			GarbageItems = _proto.GarbageItems == null ? null : new GarbageItems(_proto.GarbageItems);
			AchievementRoomItem = _proto.AchievementRoomItem == null ? null : new AchievementRoomItem(_proto.AchievementRoomItem);
			AchievementItems = _proto.AchievementItems == null ? null : new AchievementItems(_proto.AchievementItems);
			DecorationItems = _proto.DecorationItems == null ? null : new DecorationItems(_proto.DecorationItems);
			LeaderboardItem = _proto.LeaderboardItem == null ? null : new LeaderboardItem(_proto.LeaderboardItem);
			LibraryItem = _proto.LibraryItem == null ? null : new LibraryItem(_proto.LibraryItem);
			LaboratoryItem = _proto.LaboratoryItem == null ? null : new LaboratoryItem(_proto.LaboratoryItem);
			ChestItems = _proto.ChestItems == null ? null : new ChestItems(_proto.ChestItems);
			CustomizeManagerItem = _proto.CustomizeManagerItem == null ? null : new CustomizeManagerItem(_proto.CustomizeManagerItem);
			CharacterItems = _proto.CharacterItems == null ? null : new CharacterItems(_proto.CharacterItems);
			LocationPointItems = _proto.LocationPointItems == null ? null : new LocationPointItems(_proto.LocationPointItems);
			LocationItems = _proto.LocationItems == null ? null : new LocationItems(_proto.LocationItems);
			RoadsideShopItem = _proto.RoadsideShopItem == null ? null : new RoadsideShopItem(_proto.RoadsideShopItem);
			MarketItem = _proto.MarketItem == null ? null : new MarketItem(_proto.MarketItem);
			PlantItems = _proto.PlantItems == null ? null : new PlantItems(_proto.PlantItems);
			ManufactureItems = _proto.ManufactureItems == null ? null : new ManufactureItems(_proto.ManufactureItems);
			AltarItem = _proto.AltarItem == null ? null : new AltarItem(_proto.AltarItem);
			TotemItems = _proto.TotemItems == null ? null : new TotemItems(_proto.TotemItems);
			LightTempleItem = _proto.LightTempleItem == null ? null : new LightTempleItem(_proto.LightTempleItem);
			LightTemplePuzzleItems = _proto.LightTemplePuzzleItems == null ? null : new LightTemplePuzzleItems(_proto.LightTemplePuzzleItems);
			LightTemplePuzzlePieceItems = _proto.LightTemplePuzzlePieceItems == null ? null : new LightTemplePuzzlePieceItems(_proto.LightTemplePuzzlePieceItems);
			// The proto's list object itself is stored, not a copy. A null list becomes an empty
			// one, and PlayerObserverData relies on that when it copies this list with the List
			// constructor, which throws on null.
			PlayersThatLikedMe = _proto.PlayersThatLikedMe == null ? new List<string>() : _proto.PlayersThatLikedMe;
			ResourceItems = _proto.ResourceItems == null ? null : new ResourceItems(_proto.ResourceItems);
			PlayerData = _proto.PlayerDataItem == null ? null : new PlayerData(_proto.PlayerDataItem);
			// QuestItems is the only section built with an extra argument, false here. The clone
			// taken by PlayerObserverData passes true instead.
			QuestItems = _proto.QuestItems == null ? null : new QuestItems(_proto.QuestItems, false);
			ZoneItems = _proto.ZoneItems == null ? null : new ZoneItems(_proto.ZoneItems);
			TeaItems = _proto.TeaItems == null ? null : new TeaItems(_proto.TeaItems);
			TeaChipItems = _proto.TeaChipItems == null ? null : new TeaChipItems(_proto.TeaChipItems);
			CraftItems = _proto.CraftItems == null ? null : new CraftItems(_proto.CraftItems);
			ShopItems = _proto.ShopElementItems == null ? null : new ShopItems(_proto.ShopElementItems);
			SteleItem = _proto.SteleItem == null ? null : new SteleItem(_proto.SteleItem);
			WheelOfFortuneItem = _proto.WheelOfFortuneItem == null ? null : new WheelOfFortuneItem(_proto.WheelOfFortuneItem);
			TarsiHouseItem = _proto.TarsiHouseItem == null ? null : new TarsiHouseItem(_proto.TarsiHouseItem);
			TarsiChestItems = _proto.TarsiChestItems == null ? null : new TarsiChestItems(_proto.TarsiChestItems);
			MailboxItem = _proto.MailboxItem == null ? null : new MailboxItem(_proto.MailboxItem);
			KitchenItem = _proto.KitchenItem == null ? null : new KitchenItem(_proto.KitchenItem);
			CeremonyItem = _proto.CeremonyItem == null ? null : new CeremonyItem(_proto.CeremonyItem);
			StallItem = _proto.StallItem == null ? null : new StallItem(_proto.StallItem);

			// No proto section exists for blocking cells, so an empty set is made on the first
			// Deploy and left as is on any later Deploy.
			if (BlockingBuildingCells == null)
				BlockingBuildingCells = new BlockingBuildingCells();

			// A fresh empty queue is made on every Deploy, discarding any earlier entries.
			BuyingQueue = new Dictionary<int, Item>();
		}

		/// <summary>
		/// Coroutine that runs each deployed section's derived-data step and skips any section
		/// Deploy left null (all of them if Deploy has not run). When Unity drives it as a
		/// coroutine, each yield return null waits for the next frame, which splits the work into
		/// five batches. The batches are: beds, plants and manufactures; then orders, order cells
		/// and the order tree; then totems, location points and the single buildings; then the
		/// wheel of fortune; and zones last.
		/// </summary>
		public IEnumerator Calculate()
		{
			if (BedItems != null)
			{
				BedItems.CalculateItemsData();
			}

			if (PlantItems != null)
			{
				PlantItems.CalculateItemsData();
			}

			if (ManufactureItems != null)
			{
				ManufactureItems.CalculateItemsData();
			}

			yield return null;

			if (OrderItems != null)
			{
				OrderItems.CalculateItemsData();
			}

			if (OrderCellItems != null)
			{
				OrderCellItems.CalculateItemsData();
			}

			if (OrderTreeItem != null)
			{
				OrderTreeItem.CalculateData();
			}

			yield return null;

			if (TotemItems != null)
			{
				TotemItems.CalculateItemsData();
			}

			if (LocationPointItems != null)
				LocationPointItems.CalculateItemsData();

			if (LibraryItem != null)
				LibraryItem.CalculateData();

			if (LaboratoryItem != null)
				LaboratoryItem.CalculateData();

			if (LightTempleItem != null)
				LightTempleItem.CalculateData();

			if (AirTempleItem != null)
				AirTempleItem.CalculateData();

			if (AltarItem != null)
				AltarItem.CalculateData();

			yield return null;

			if (WheelOfFortuneItem != null)
				WheelOfFortuneItem.CalculateData();

			yield return null;

			// Zone data is computed after every other section in this coroutine.
			if (ZoneItems != null)
			{
				ZoneItems.CalculateDynamicData();
			}

			yield return null;
		}

		/// <summary>
		/// Turns drag-collect mode on (the default) or off for tree and bush plants and growing
		/// beds. The early return makes a repeated call with the same value do nothing, so the
		/// preparation runs only on a real change. For example, calling PrepareToCollect() twice
		/// calls PrepareTreeBushesToCollect(true) only once. The flag is set before the calls, so
		/// it already reads the new state while they run.
		/// </summary>
		public void PrepareToCollect(bool collect = true)
		{
			if (DragCollectingModeActive == collect)
				return;

			DragCollectingModeActive = collect;

			if (PlantItems != null)
				PlantItems.PrepareTreeBushesToCollect(collect);

			if (BedItems != null)
				BedItems.PrepareGrowingBedsToCollect(collect);
		}

		/// <summary>
		/// Leaves collect mode through PrepareToCollect(false), which does nothing if the mode was
		/// already off. It then always tells beds to leave planting mode, even when collect mode
		/// was not active.
		/// </summary>
		public void StopDraggingProcesses()
		{
			PrepareToCollect(false);

			if (BedItems != null)
				BedItems.PrepareGrowingBedsToPlanting(false);
		}

		/// <summary>
		/// False after construction; only PrepareToCollect changes it.
		/// </summary>
		public bool DragCollectingModeActive { get; private set; }

		/// <summary>
		/// Sends a USER_GET_DYNAMIC_DATA request for the current user through the RPC dispatcher
		/// and returns. No user id is set, and nothing here waits for or applies the reply.
		/// </summary>
		public static void GetActiveUsersDataServerQuery()
		{
			var message = new UserMessage_Proto();
			message.Function = UserFunction.USER_GET_DYNAMIC_DATA;
			Debug.Log("Start send message GET_DYNAMIC_DATA");
			global::RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.USER, message);
		}

		/// <summary>
		/// Same request pattern for another user's data, with UserId taken from friendItem.Id.
		/// friendItem must not be null, because its Id is read directly.
		/// </summary>
		public static void GetPassiveUserDataServerQuery(FriendableItem friendItem)
		{
			var message = new UserMessage_Proto();
			message.UserId = friendItem.Id;
			message.Function = UserFunction.USER_GET_FRIEND_DYNAMIC_DATA;
			Debug.Log("Start send message GET_FRIEND_DYNAMIC_DATA");
			global::RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.USER, message);
		}

		/// <summary>
		/// Clears only the buying queue. The deployed section objects and DragCollectingModeActive
		/// are left as they are.
		/// </summary>
		public void Destroy()
		{
			if (BuyingQueue != null)
				BuyingQueue.Clear();
		}

	}
}
