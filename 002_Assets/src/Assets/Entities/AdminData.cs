/*
 * Turns the server-supplied admin data proto into typed lookup tables, fetches and caches that
 * proto, and indexes level-gated content by player level. GetDataServerQuery loads the encrypted
 * cache into a shared static proto and sends its version to the server. GetDataServerAnswer then
 * either downloads fresh JSON and caches it, or keeps the cached proto, and installs a new
 * AdminData on Toolbox. Deploy must run before any lookup, because every table is built there from
 * the stored proto. PreloadSpecialLists then fills Toolbox.LevelUpThingsToUpdate with (kind, id)
 * pairs per level, which the Find methods resolve back into table rows through
 * GetLevelAvailableType.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.USecurity;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using Random = UnityEngine.Random;

namespace Assets.Entities
{
	/// <summary>
	/// Read-only view over one AdminData_Proto. Every table property stays null until Deploy is
	/// called, so code that reads a table before Deploy gets null.
	/// </summary>
	public class AdminData
	{
		public ResourceTypes ResourceTypes { get; private set; }
		public BotAdminData BotData { get; private set; }
		public BedTypes BedTypes { get; private set; }
		public BuyCurrencyTypes BuyCurrencyTypes { get; private set; }
		public List<BuyCoin_Proto> BuyCoins { get; private set; }
		public GameConstant GameConstant { get; private set; }
		public PlayerDataType PlayerDataType { get; private set; }
		public OrderTreeType OrderTreeType { get; private set; }
		public OrderCellTypes OrderCellTypes { get; private set; }
		public OrderTypes OrderTypes { get; private set; }
		public QuestTypes QuestTypes { get; private set; }
		public CharacterTypes CharacterTypes { get; private set; }
		public ResourceStorageTypes ResourceStorageTypes { get; private set; }
		public KinoRoomType KinoRoomType { get; private set; }
		public KitchenType KitchenType { get; private set; }
		public KitchenRecipeTypes KitchenRecipeTypes { get; private set; }
		public List<KitchenStageType> KitchenStageTypes { get; private set; }
		public KitchenBonusQuestTypes KitchenBonusQuestTypes { get; private set; }
		public PlantationTypes PlantationTypes { get; private set; }
		public ZoneTypes ZoneTypes { get; private set; }
		public TeaHouseTypes TeaHouseTypes { get; private set; }
		public GarbageTypes GarbageTypes { get; private set; }
		public TeaTypes TeaTypes { get; private set; }
		public TeaChipTypes TeaChipTypes { get; private set; }
		public AchievementTypes AchievementTypes { get; private set; }
		public AchievementRoomType AchievementRoomType { get; private set; }
		public CraftTypes CraftTypes { get; private set; }
		public DecorationTypes DecorationTypes { get; private set; }
		public LaboratoryType LaboratoryType { get; private set; }
		public LibraryType LibraryRoomType { get; private set; }
		public ChestTypes ChestTypes { get; private set; }
		public LocationTypes LocationTypes { get; private set; }
		public LocationPointTypes LocationPointTypes { get; private set; }
		public RoadsideShopType RoadsideShopType { get; private set; }
		public MarketType MarketType { get; private set; }
		public PlantTypes PlantTypes { get; private set; }
		public ManufactureTypes ManufactureTypes { get; private set; }
		public AltarType AltarType { get; private set; }
		public TotemTypes TotemTypes { get; private set; }
		public ShopTypes ShopTypes { get; private set; }
		public List<TutorialStage> TutorialStageSequence { get; private set; }

		public LightTempleType LightTempleType { get; private set; }
		public TarsiHouseType TarsiHouseType { get; private set; }
		public TarsiChestTypes TarsiChestTypes { get; private set; }
		public MailboxType MailboxType { get; private set; }
		public LeaderboardType LeaderboardType { get; private set; }
		public CustomizeManagerType CustomizeManagerType { get; private set; }
		public LightTemplePuzzleTypes LightTemplePuzzleTypes { get; private set; }
		public LightTemplePuzzlePieceTypes LightTemplePuzzlePieceTypes { get; private set; }
		/// <summary>
		/// Unlike the other tables, these two setters are public, so code outside this class can
		/// replace them after Deploy.
		/// </summary>
		public WheelOfFortuneType WheelOfFortuneType { get; set; }
		public WheelOfFortuneCellTypes WheelOfFortuneCellTypes { get; set; }
		public AirTempleType AirTempleType { get; private set; }
		public SteleType SteleType { get; private set; }

		public CeremonyType CeremonyType { get; private set; }

		public StallType StallType { get; private set; }

		/// <summary>
		/// Filled by Deploy from CommunityIconTextureIds. Each map goes from a texture id to the
		/// string stored with it, split by id range.
		/// </summary>
		public Dictionary<int, string> CommunityTexturesBackground { get; private set; }
		public Dictionary<int, string> CommunityTexturesBorder { get; private set; }
		public Dictionary<int, string> CommunityTexturesIcon { get; private set; }

		/// <summary>
		/// Proto given at construction. Deploy reads it, but nothing in this class releases it
		/// afterwards.
		/// </summary>
		private AdminData_Proto _proto;

		/// <summary>
		/// Key handed to the AES helper by CacheEn and CacheDe for the on-disk admin cache.
		/// </summary>
		private const string _sk = "CACHE_ENCRYPTION_KEY_PLACEHOLDER";

		/// <summary>
		/// Only stores the proto. The heavy conversion is left to Deploy, so building an instance
		/// is cheap.
		/// </summary>
		public AdminData(AdminData_Proto adminDataProto)
		{
			_proto = adminDataProto;
		}

		/// <summary>
		/// Builds one wrapper per proto section; each wrapper constructor receives the matching
		/// proto field. Must run before PreloadSpecialLists, whose coroutine reads BedTypes,
		/// PlantTypes, ManufactureTypes, DecorationTypes and ResourceTypes.
		/// </summary>
		public void Deploy()
        {
			ResourceTypes = new ResourceTypes(_proto.ResourceTypes);
			BotData = new BotAdminData(_proto.BotData);
			BuyCurrencyTypes = new BuyCurrencyTypes(_proto.BuyCurrencies);
			// Kept as the proto list itself; no wrapper type is built for it.
			BuyCoins = _proto.BuyCoins;
            BedTypes = new BedTypes(_proto.BedTypes);
			GameConstant = new GameConstant(_proto.GameConstants);
            PlayerDataType = new PlayerDataType(_proto.PlayerDataType);
			OrderTreeType = new OrderTreeType(_proto.OrderTreeType);
			OrderCellTypes = new OrderCellTypes(_proto.OrderTreeCellTypes);
            OrderTypes = new OrderTypes(_proto.OrderTypes);
            QuestTypes = new QuestTypes(_proto.QuestTypes);
            CharacterTypes = new CharacterTypes(_proto.CharacterTypes);
            ResourceStorageTypes = new ResourceStorageTypes(_proto.ResourceStorageTypes);
            KinoRoomType = new KinoRoomType(_proto.KinoRoomType);
            KitchenType = new KitchenType(_proto.KitchenType);
            PlantationTypes = new PlantationTypes(_proto.PlantationTypes);
            ZoneTypes = new ZoneTypes(_proto.ZoneTypes);
			GarbageTypes = new GarbageTypes(_proto.GarbageTypes);
			TeaTypes = new TeaTypes(_proto.TeaTypes);
			TeaChipTypes = new TeaChipTypes(_proto.TeaChipTypes);
			TeaHouseTypes = new TeaHouseTypes(_proto.TeaHouseTypes);
			AchievementTypes = new AchievementTypes(_proto.AchievementTypes);
			AchievementRoomType = new AchievementRoomType(_proto.AchievementRoomType);
			CraftTypes = new CraftTypes(_proto.CraftTypes);
			DecorationTypes = new DecorationTypes(_proto.DecorationTypes);
			LaboratoryType = new LaboratoryType(_proto.LaboratoryType);
			LibraryRoomType = new LibraryType(_proto.LibraryType);
			ChestTypes = new ChestTypes(_proto.ChestTypes);
			LocationTypes = new LocationTypes(_proto.LocationTypes);
			LocationPointTypes = new LocationPointTypes(_proto.LocationPointTypes);
			RoadsideShopType = new RoadsideShopType(_proto.RoadsideShopType);
			MarketType = new MarketType(_proto.MarketType);
			PlantTypes = new PlantTypes(_proto.PlantTypes);
			ManufactureTypes = new ManufactureTypes(_proto.ManufactureTypes);
			AltarType = new AltarType(_proto.AltarType);
			TotemTypes = new TotemTypes(_proto.TotemTypes);
			ShopTypes = new ShopTypes(_proto.ShopElementTypes);
			LightTempleType = new LightTempleType(_proto.LightTempleType);
			LightTemplePuzzleTypes = new LightTemplePuzzleTypes(_proto.LightTemplePuzzleTypes);
			LightTemplePuzzlePieceTypes = new LightTemplePuzzlePieceTypes(_proto.LightTemplePuzzlePieceTypes);
			WheelOfFortuneType = new WheelOfFortuneType(_proto.WheelOfFortuneType);
			WheelOfFortuneCellTypes = new WheelOfFortuneCellTypes(_proto.WheelOfFortuneCellTypes);
			AirTempleType = new AirTempleType(_proto.AirTempleType);
            SteleType = new SteleType(_proto.SteleType);
            TarsiHouseType = new TarsiHouseType(_proto.TarsiHouseType);
            TarsiChestTypes = new TarsiChestTypes(_proto.TarsiChestTypes);
            MailboxType = new MailboxType(_proto.MailboxType);
			LeaderboardType = new LeaderboardType(_proto.LeaderboardType);
			CustomizeManagerType = new CustomizeManagerType(_proto.CustomizeManagerType);
			KitchenRecipeTypes = new KitchenRecipeTypes(_proto.KitchenRecipeTypes);
			CeremonyType = new CeremonyType(_proto.CeremonyType);
			StallType = new StallType(_proto.StallType);
			// Created empty even when the proto has no kitchen stages, so callers can iterate it
			// without a null check.
			KitchenStageTypes = new List<KitchenStageType>();
			if(_proto.KitchenStageTypes != null)
				for (int i = 0; i < _proto.KitchenStageTypes.Count; i++)
				{
					KitchenStageTypes.Add(new KitchenStageType(_proto.KitchenStageTypes[i]));
				}
			KitchenBonusQuestTypes = new KitchenBonusQuestTypes(_proto.KitchenBonusQuestTypes);

			// Copies each proto stage in list order; LevelForAvailable becomes
			// MinLevelStageStarting. Unlike KitchenStageTypes, TutorialStages is read without a
			// null check here.
			TutorialStageSequence = new List<TutorialStage>();
            for (int i = 0; i < _proto.TutorialStages.Count; i++)
            {
                TutorialStage_Proto stage = _proto.TutorialStages[i];
                TutorialStageSequence.Add(new TutorialStage(stage.LevelForAvailable, 
														stage.Id, 
														stage.RewardsAtStage, 
														stage.RepeatStageActionsCount));
			}
			// All three maps are created before filling, so they exist and are empty when the
			// proto has no texture ids.
			CommunityTexturesBackground = new Dictionary<int, string>();
			CommunityTexturesBorder = new Dictionary<int, string>();
			CommunityTexturesIcon = new Dictionary<int, string>();
			if (_proto != null)
            {

				List<PairStringInt_Proto> communityIconTextures = _proto.CommunityIconTextureIds;
				if(communityIconTextures != null && communityIconTextures.Count > 0)
                {
					for (int i = 0; i < communityIconTextures.Count; i++)
					{
						PairStringInt_Proto texture = communityIconTextures[i];						
						// Bucketed by the id range held in Second. For example, 1500 goes to
						// Background, 2500 to Border and 3500 to Icon. Ids of 4000 or more match
						// no branch and are dropped. A repeated id within one bucket makes
						// Dictionary.Add throw ArgumentException.
						if (texture.Second < 2000)
						{
							CommunityTexturesBackground.Add(texture.Second, texture.First);
						}
						else if (texture.Second < 3000)
						{
							CommunityTexturesBorder.Add(texture.Second, texture.First);
						}
						else if (texture.Second < 4000)
						{
							CommunityTexturesIcon.Add(texture.Second, texture.First);
						}
						
					}
				}	

                

			}
		}




		#region DataExchangeMethods

		/// <summary>
		/// Coroutine handling the server's admin data reply. If IsCorrect is false, it downloads
		/// JSON from UrlForDownload with the supplied token, writes it to the cache and parses it.
		/// If IsCorrect is true, it keeps whatever GetDataServerQuery read from the cache into
		/// _cachedUnverifiedProto, so that call must come first.
		/// </summary>
		public static IEnumerator GetDataServerAnswer(UserAdminDataInformation_Proto adminDataInformation)
		{
			if (adminDataInformation != null)
			{
				if (!adminDataInformation.IsCorrect)
				{
					string jsonString = null;

					using (var request = UnityWebRequest.Get(adminDataInformation.UrlForDownload))
					{
						// Buffers the whole body in memory so downloadHandler.text is available
						// once the request completes.
						request.downloadHandler = new DownloadHandlerBuffer();
						request.SetRequestHeader("X-Auth-Token", adminDataInformation.Tocken);
						yield return request.SendWebRequest();
						// An empty error string means success. On failure nothing is cached, and
						// the check below reports the missing data.
						if (string.IsNullOrEmpty(request.error))
						{
							jsonString = request.downloadHandler.text;

							// The raw JSON is written before parsing, so the next
							// GetDataServerQuery can read it from disk even if parsing fails now.
							WriteToCache(jsonString);
							_cachedUnverifiedProto = FromJSON(jsonString);
						}
						else
						{
							SystemInformationController.Error(Message.MessageModule.USER, UserError.USER_VALIDATE_ERROR, 
								"Admin data download failed");
						}
					}
				}

				if (_cachedUnverifiedProto != null)
				{
					// Replaces the Toolbox instance but does not call Deploy. The new object holds
					// only the proto until something deploys it.
					Toolbox.Instance.AdminData = new AdminData(_cachedUnverifiedProto);
				}
				else
				{
					SystemInformationController.Error(Message.MessageModule.USER, UserError.USER_VALIDATE_ERROR, 
						"Admin data missing");
				}
				// Cleared on both branches, so a later answer cannot reuse this proto.
				_cachedUnverifiedProto = null;
			}
			else
			{
				SystemInformationController.Error(Message.MessageModule.USER, UserError.USER_VALIDATE_ERROR, 
					"Admin data information missing");
			}
			yield return null;
		}
		#endregion
		#region Pre-load special types list

		/// <summary>
		/// Kinds of level-gated rows indexed by PreloadCoroutine. GetLevelAvailableType has no
		/// branch for _NONE, so it resolves to null.
		/// </summary>
		public enum LevelUpElementType
		{
			_NONE,
			BED_LEVELUP,
			TREE_LEVELUP,
			MANUFACTURE_LEVELUP,
			DECOR_LEVELUP,
			RESOURCE_LEVELUP
		}

		/// <summary>
		/// Builds the level index once per Toolbox. The dictionary is assigned before the coroutine
		/// starts, so a second call made while preloading is still running sees a non-null map and
		/// returns straight away.
		/// </summary>
		public IEnumerator PreloadSpecialLists()
		{
			if (Toolbox.Instance.LevelUpThingsToUpdate == null)
			{
				Toolbox.Instance.LevelUpThingsToUpdate 
					= new Dictionary<int, List<KeyValuePair<LevelUpElementType, int>>>();
				yield return Toolbox.Instance.StartCoroutine(PreloadCoroutine());
			}
		}

		/// <summary>
		/// Walks five tables in a fixed order (beds, plants, manufactures, decorations, resources)
		/// and records each row under every level it becomes available on. To keep frames
		/// responsive it yields one frame whenever LoadingTimeBetweenYields milliseconds have
		/// passed, then restarts the stopwatch for the next slice.
		/// </summary>
		private IEnumerator PreloadCoroutine()
		{
			Stopwatch timeObserver = Stopwatch.StartNew();
			{//BED_LEVELUP
				int j = 0;
				while (j < BedTypes.Rows.Count)
				{
					// ElementAt on the dictionary re-enumerates from the start each time, so
					// visiting row j costs about j steps.
					BedType bedTypeElement = BedTypes.Rows.ElementAt(j).Value;
					SaveElementToPreloaded(bedTypeElement, LevelUpElementType.BED_LEVELUP, bedTypeElement.Id);

					//TimeObservation
					if(timeObserver.ElapsedMilliseconds >= Toolbox.Instance.LoadingTimeBetweenYields)
                    {
						// The stopwatch is stopped while the frame is yielded and reset
						// afterwards, so time spent outside this coroutine never counts toward the
						// next slice.
						timeObserver.Stop();
						yield return null;
						timeObserver.Reset();
						timeObserver.Start();
					}

					j++;
				}
			}

			{//TREE_LEVELUP
				int j = 0;
				while (j < PlantTypes.Rows.Count)
				{
					PlantType treeElement = PlantTypes.Rows.ElementAt(j).Value;
					SaveElementToPreloaded(treeElement, LevelUpElementType.TREE_LEVELUP, treeElement.Id);

                    //TimeObservation
                    if (timeObserver.ElapsedMilliseconds >= Toolbox.Instance.LoadingTimeBetweenYields)
                    {
                        timeObserver.Stop();
                        yield return null;
                        timeObserver.Reset();
                        timeObserver.Start();
                    }

                    j++;
				}
			}

			{//MANUFACTURE_LEVELUP
				int j = 0;
				while (j < ManufactureTypes.Rows.Count)
				{
					ManufactureType manufacturElement = ManufactureTypes.Rows.ElementAt(j).Value;
					SaveElementToPreloaded(manufacturElement, LevelUpElementType.MANUFACTURE_LEVELUP, manufacturElement.Id);

                    //TimeObservation
                    if (timeObserver.ElapsedMilliseconds >= Toolbox.Instance.LoadingTimeBetweenYields)
                    {
                        timeObserver.Stop();
                        yield return null;
                        timeObserver.Reset();
                        timeObserver.Start();
                    }

                    j++;
				}
			}

			{//DECOR_LEVELUP
				int j = 0;
				while (j < DecorationTypes.Rows.Count)
				{
					DecorationType decorElement = DecorationTypes.Rows.ElementAt(j).Value;
					SaveElementToPreloaded(decorElement, LevelUpElementType.DECOR_LEVELUP, decorElement.Id);

                    //TimeObservation
                    if (timeObserver.ElapsedMilliseconds >= Toolbox.Instance.LoadingTimeBetweenYields)
                    {
                        timeObserver.Stop();
                        yield return null;
                        timeObserver.Reset();
                        timeObserver.Start();
                    }

                    j++;
				}
			}

			{//RESOURCE_LEVELUP
				int j = 0;
				while (j < ResourceTypes.Rows.Count)
				{
					ResourceType rools = ResourceTypes.Rows.ElementAt(j).Value;
					// Only wood, metal, fabric, stone simple resources and EMPTY_RESOURCE are
					// indexed. Other resource subtypes never appear in the level map, and the Find
					// methods therefore never return them.
					if (rools.GenesisType == ResourceSubtypes.WOOD_SIMPLE_RESOURCE ||
						rools.GenesisType == ResourceSubtypes.METAL_SIMPLE_RESOURCE ||
						rools.GenesisType == ResourceSubtypes.FABRIC_SIMPLE_RESOURCE ||
						rools.GenesisType == ResourceSubtypes.STONE_SIMPLE_RESOURCE || 
						rools.GenesisType == ResourceSubtypes.EMPTY_RESOURCE)
					{
						SaveElementToPreloaded(rools, LevelUpElementType.RESOURCE_LEVELUP, rools.Id);
					}

                    //TimeObservation
                    if (timeObserver.ElapsedMilliseconds >= Toolbox.Instance.LoadingTimeBetweenYields)
                    {
                        timeObserver.Stop();
                        yield return null;
                        timeObserver.Reset();
                        timeObserver.Start();
                    }

                    j++;
				}
			}
			timeObserver.Stop();
			yield return null;
		}

		/// <summary>
		/// Appends (type, id) to the list for each level key returned by AvaliableOnLevels,
		/// creating the list on first use. The Value of each pair is not read here. An element
		/// whose AvaliableOnLevels returns several keys is added once under each of those levels.
		/// </summary>
		private void SaveElementToPreloaded(Assets.Arch.Mvc.Type currentElement, 
												LevelUpElementType type, int id)
        {
			// AvaliableOnLevels() is called again on every pass, both for the count and for
			// ElementAt.
			for(int i = 0; i < currentElement.AvaliableOnLevels().Count; i++)
            {
				KeyValuePair<int, int> avaliableOnLevel = currentElement.AvaliableOnLevels().ElementAt(i);

				if (!Toolbox.Instance.LevelUpThingsToUpdate.ContainsKey(avaliableOnLevel.Key))
				{
					Toolbox.Instance.LevelUpThingsToUpdate.Add(avaliableOnLevel.Key, 
						new List<KeyValuePair<LevelUpElementType, int>>());
				}
				Toolbox.Instance.LevelUpThingsToUpdate[avaliableOnLevel.Key].Add(
					new KeyValuePair<LevelUpElementType, int>(type, id));
            }
        }

		/// <summary>
		/// Maps an indexed (kind, id) pair back to its live table row. It returns null when the id
		/// is no longer present in that table or when the kind has no branch, and callers skip
		/// those nulls.
		/// </summary>
		private Assets.Arch.Mvc.Type GetLevelAvailableType
			(KeyValuePair<LevelUpElementType, int> levelAvaialbleData)
		{
			Assets.Arch.Mvc.Type returnable = null;
			switch (levelAvaialbleData.Key)
			{
				case LevelUpElementType.BED_LEVELUP:
					if (BedTypes.Rows.ContainsKey(levelAvaialbleData.Value))
					{
						returnable = BedTypes.Rows[levelAvaialbleData.Value];
					}
					break;
				case LevelUpElementType.DECOR_LEVELUP:
					if (DecorationTypes.Rows.ContainsKey(levelAvaialbleData.Value))
					{
						returnable = DecorationTypes.Rows[levelAvaialbleData.Value];
					}
					break;
				case LevelUpElementType.MANUFACTURE_LEVELUP:
					if (ManufactureTypes.Rows.ContainsKey(levelAvaialbleData.Value))
					{
						returnable = ManufactureTypes.Rows[levelAvaialbleData.Value];
					}
					break;
				case LevelUpElementType.RESOURCE_LEVELUP:
					if (ResourceTypes.Rows.ContainsKey(levelAvaialbleData.Value))
					{
						returnable = ResourceTypes.Rows[levelAvaialbleData.Value];
					}
					break;
				case LevelUpElementType.TREE_LEVELUP:
					if (PlantTypes.Rows.ContainsKey(levelAvaialbleData.Value))
					{
						returnable = PlantTypes.Rows[levelAvaialbleData.Value];
					}
					break;
			}
			return returnable;
		}

		/// <summary>
		/// Returns the rows unlocked at the player's current level. With allOpenedTypesAtThisMoment
		/// true, it instead covers every level from 0 up to and including the current one. For
		/// example, at level 4 a false flag reads only key 4, while true reads keys 0 to 4. A row
		/// listed under several levels in that range is returned once per level. The result is
		/// empty when PlayerObserverData is null.
		/// </summary>
		public List<Assets.Arch.Mvc.Type> FindAllTypesAvailableOnCurrentLevel(bool allOpenedTypesAtThisMoment = false)
        {
			List<Assets.Arch.Mvc.Type> result = new List<Assets.Arch.Mvc.Type>();
			if (Toolbox.Instance.PlayerObserverData != null)
			{
				int currentLevel = Toolbox.Instance.PlayerObserverData.PlayerData.Level;
				int startRangeIndex = (allOpenedTypesAtThisMoment ? 0 : currentLevel);
				for (int i = startRangeIndex; i <= currentLevel; i++)
				{
					if (Toolbox.Instance.LevelUpThingsToUpdate.ContainsKey(i))
					{
						for (int j = 0; j < Toolbox.Instance.LevelUpThingsToUpdate[i].Count; j++)
						{
							KeyValuePair<LevelUpElementType, int> currentLevelUpTypeData =
								Toolbox.Instance.LevelUpThingsToUpdate[i][j];
							Assets.Arch.Mvc.Type levelAvailabledType = GetLevelAvailableType(currentLevelUpTypeData);
							if (levelAvailabledType != null)
							{
								result.Add(levelAvailabledType);
							}
						}
					}
				}
			}
			return result;
        }

		/// <summary>
		/// Finds the next still-locked rows of the given kinds. Levels are visited in ascending
		/// order. Ids at or below the player's level are remembered, and ids at a higher level that
		/// were not seen before become results. For example, at player level 5, with bed 7 at
		/// levels 3 and 8 and decor 9 at level 8, the method returns only decor 9. Bed 7 is skipped
		/// because it was already seen at level 3.
		/// </summary>
		public List<Assets.Arch.Mvc.Type> FindNearestBlockedSpecialTypes(params LevelUpElementType[] specialTypes)
		{
			List<Assets.Arch.Mvc.Type> result = new List<Assets.Arch.Mvc.Type>();
			List<KeyValuePair<LevelUpElementType, int>> currentElementsId = new List<KeyValuePair<LevelUpElementType, int>>();

			int playerCurrentLevel = Toolbox.Instance.PlayerObserverData.PlayerData.Level;
			foreach (int i in Toolbox.Instance.LevelUpThingsToUpdate.Keys.OrderBy(level => level))
			{
				// The check runs at the start of each level, so once a level adds anything, every
				// later level is skipped. The result therefore comes from a single level.
				if (result.Count == 0)
				{
					if (Toolbox.Instance.LevelUpThingsToUpdate.ContainsKey(i))
					{
						for (int j = 0; j < Toolbox.Instance.LevelUpThingsToUpdate[i].Count; j++)
						{
							KeyValuePair<LevelUpElementType, int> currentLevelUpTypeData =
								Toolbox.Instance.LevelUpThingsToUpdate[i][j];
							for (int k = 0; k < specialTypes.Length; k++)
							{
								LevelUpElementType currentSpecialType = specialTypes[k];
								if (currentLevelUpTypeData.Key == currentSpecialType)
								{
									bool isAdded = currentElementsId.Exists(x =>
									{
										return x.Key == currentSpecialType && x.Value == currentLevelUpTypeData.Value;
									});

									// At levels the player has already reached, an id is only
									// recorded, so the same id is not reported again at a higher
									// level.
									if (i <= playerCurrentLevel)
									{
										if (!isAdded)
										{
											currentElementsId.Add(currentLevelUpTypeData);
										}
									}
									else
									{
										if (!isAdded)
										{
											Assets.Arch.Mvc.Type levelAvailabledType = GetLevelAvailableType(currentLevelUpTypeData);
											if (levelAvailabledType != null)
											{
												result.Add(levelAvailabledType);
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					break;
				}
			}
			return result;
		}
		#endregion
		#region CachingData

		/// <summary>
		/// Shared between GetDataServerQuery, which fills it from disk, and GetDataServerAnswer,
		/// which either replaces it with downloaded data or uses it as is, then clears it.
		/// </summary>
		private static AdminData_Proto _cachedUnverifiedProto;
		private static readonly string _cacheLocation = Application.persistentDataPath + "/admin";

		/// <summary>
		/// Reads the cache first, then asks the server for admin data using the cached
		/// GameConstants version. When there is no usable cache, it sends ServerVersion "0" and
		/// DataVersion 0 instead. The reply is handled by GetDataServerAnswer, which relies on the
		/// proto loaded here.
		/// </summary>
		public static void GetDataServerQuery()
		{
			_cachedUnverifiedProto = ReadFromCache();
			UserMessage_Proto message = new UserMessage_Proto()
			{
				Function = UserFunction.USER_GET_ADMIN_DATA,
				ServerVersion = (_cachedUnverifiedProto != null && _cachedUnverifiedProto.GameConstants != null) ?
						_cachedUnverifiedProto.GameConstants.Version : new GameConstantVersion_Proto()
						{ ServerVersion = "0", DataVersion = 0 }
			};
			UnityEngine.Debug.Log("Start send message GET ADMIN DATA");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.USER, message);
		}

		public static void WriteToCache(string rawJson)
        {
			// Stores the JSON encrypted. If encryption throws, CacheEn writes the plain text
			// instead.
			File.WriteAllText(_cacheLocation, CacheEn(rawJson));
		}

		public static AdminData_Proto ReadFromCache()
        {
			AdminData_Proto returnable = null;
			// OpenOrCreate ensures the file exists before ReadAllText, so a first run without a
			// cache does not throw FileNotFoundException.
			FileStream fileStream = File.Open(_cacheLocation, FileMode.OpenOrCreate, FileAccess.Read);
			fileStream.Close();
			string s = File.ReadAllText(_cacheLocation);
			returnable = FromJSON(s);
			return returnable;
		}

		/// <summary>
		/// Decrypts, then deserializes with Json.NET. Any exception from either step gives null, so
		/// callers treat corrupt input the same as no data. NullValueHandling.Ignore leaves a
		/// property at its default when the JSON holds null for it.
		/// </summary>
		private static AdminData_Proto FromJSON(string json)
        {
            AdminData_Proto returnable = null;
			try
            {
				returnable = JsonConvert.DeserializeObject<AdminData_Proto>(CacheDe(json), new JsonSerializerSettings()
				{
					NullValueHandling = NullValueHandling.Ignore
				});
			}
			catch(Exception)
			{
				returnable = null;
            }
			return returnable;
		}

		private static string CacheEn(string raw)
        {
			try
			{
				return AES.Encrypt(raw, _sk);
			}
			catch(Exception)
            {
				return raw;
            }
		}

		/// <summary>
		/// Returns its input unchanged when decryption throws, so a cache file written as plain
		/// text by the CacheEn fallback can still be parsed.
		/// </summary>
		private static string CacheDe(string cr)
        {
			try
			{
				return AES.Decrypt(cr, _sk);
			}
			catch(Exception)
            {
				return cr;
            }
        }

        #endregion

        /// <summary>
        /// Tutorial step built from TutorialStage_Proto during Deploy. Its reward protos are
        /// converted into Requirement objects, and a null reward list becomes an empty one.
        /// </summary>
        public class TutorialStage
        {
			public int MinLevelStageStarting;
			public TutorialStageName Id;
			public List<Requirement> RewardsAtStage;
			public int RepeatStageActionsCount;

			public TutorialStage(int minLevelStageStarting, TutorialStageName id, List<Requirement_Proto> rewardsAtStage, int repeatStageActionsCount)
            {
				MinLevelStageStarting = minLevelStageStarting;
				Id = id;
				RepeatStageActionsCount = repeatStageActionsCount;
				RewardsAtStage = new List<Requirement>();
				if (rewardsAtStage != null)
				{
					for (int i = 0; i < rewardsAtStage.Count; i++)
					{
						RewardsAtStage.Add(new Requirement(rewardsAtStage[i]));
					}
				}
			}
		}
	}
}
