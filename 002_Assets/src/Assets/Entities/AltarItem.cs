/*
 * Client model of the player's altar: resource gifts fill its energy, and the energy pays for
 * opening cells in a grid minigame. Most actions raise a block flag and send an AltarMessage_Proto
 * through SendAltarMessage. The matching ServerAnswer method then updates state, lowers the block
 * and raises events for the controller. Energy is kept in OwnProgressCapacityPercents: a gift
 * answer replaces it with the server value, opening a cell subtracts from it locally, and
 * purchases and ads add to it. Cells sit in an AltarMinigameTable with ids of the form "x_y", and
 * their reachability is derived from opened cells and the current one.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Алтарь: дары владельца наполняют энергию, энергия тратится на шаги в мини-игре поиска сундуков Тарси.
    /// </summary>
    public class AltarItem : TempleItem, ICalculate
    {
        #region Events

        /// <summary>
        /// UpdateController follows a restore answer or a MakeUpdateController call.
        /// UpdateAfterGiftData follows each energy change made in this class.
        /// </summary>
        public event Action UpdateController;
        public event Action<List<Requirement>> GiveRewardFromController;
        public event Action<Requirement> OnOwnerMakesGiftConfirmed;
        public event Action UpdateAfterGiftData;
        public event Action<bool> BlockGiftPanel;
        public event Action<bool> BlockMinigame;
        /// <summary>
        /// Raised on every minigame data answer, whether or not the game was new.
        /// </summary>
        public event Action StarNewMinigame;
        public event Action FinishMinigame;
        public event Action<string> ObstacleRemoved;
        public event Action GotAdditionalEnergy;

        #endregion

        public AltarItem(AltarItem_Proto proto)
        {
            // MinigameCurrentCell must be set before FillMinigameCells, which marks the area
            // around the current cell as reachable.
            Position = new Vector3(proto.Position);
            State = proto.State;
            OwnProgressCapacityPercents = proto.OwnProgressCapacityPercents;
            CountOfTimesBoughtEnergy = proto.CountOfTimesBoughtEnergy;
            MinigameCurrentCell = proto.MinigameCurrentCell;
            FillMinigameCells(proto.MinigameCells);

            // Every altar built this way subscribes, which is why HandleOnAdsWatchEnded checks
            // that it is the player's own altar.
            Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent += HandleOnAdsWatchEnded;
        }

        #region Properties

        public Vector3 Position { get; set; }
        public StructureState State { get; private set; }
        public double OwnProgressCapacityPercents { get; private set; }
        public int CountOfTimesBoughtEnergy { get; private set; }
        public string MinigameCurrentCell { get; private set; }
        public AltarMinigameTable<AltarMinigameCell> MinigameCells { get; private set; }
        public bool IsGiftsPanelBlocked { get; private set; }
        public bool IsMinigameBlocked { get; private set; }

        public AltarType Type
        {
            // Read from shared admin data, so every altar uses the same costs and sizes.
            get { return Toolbox.Instance.AdminData.AltarType; }
        }

        public bool HasStartedGame
        {
            // A game counts as started only with a non-empty table and a current cell id; the
            // finish answer clears both.
            get { return MinigameCells != null && MinigameCells.HasContent && !string.IsNullOrEmpty(MinigameCurrentCell); }
        }

        public bool IsEnergyEnoughToOpenMinigameCell
        {
            get { return OwnProgressCapacityPercents >= Type.MinigameCellOpenCost; }
        }

        /// <summary>
        /// Цена и объём следующей покупки энергии: каждая следующая покупка берёт следующую строку таблицы.
        /// </summary>
        public AltarMinigameAdditionalEnergy_Proto CurrentBuyEnergyObject
        {
            get
            {
                List<AltarMinigameAdditionalEnergy_Proto> costs = Type.MinigameAdditionalEnergyCost;
                if (costs == null || costs.Count == 0)
                {
                    return new AltarMinigameAdditionalEnergy_Proto();
                }
                // The count clamps to the last row: with three rows, a sixth purchase still uses
                // row index 2. With no rows, a fresh proto is returned.
                return costs[Math.Min(CountOfTimesBoughtEnergy, costs.Count - 1)];
            }
        }

        #endregion

        #region Minigame coordinates

        public static string MinigameIdFromPosition(int x, int y)
        {
            return x + "_" + y;
        }

        public static string MinigameIdFromPosition(UnityEngine.Vector2 position)
        {
            // The casts truncate toward zero, so (2.7, 5.9) gives "2_5".
            return MinigameIdFromPosition((int)position.x, (int)position.y);
        }

        public static UnityEngine.Vector2 MinigamePositionFromId(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return UnityEngine.Vector2.zero;
            }
            string[] parts = id.Split('_');
            int x = 0;
            int y = 0;
            // On a malformed id it only logs, and parts that failed to parse stay 0, so "4_x"
            // gives (4, 0).
            if (parts.Length != 2 || !int.TryParse(parts[0], out x) || !int.TryParse(parts[1], out y))
            {
                SystemInformationController.Debug("Wrong altar minigame cell id: " + id);
            }
            return new UnityEngine.Vector2(x, y);
        }

        #endregion

        public AltarController GetController()
        {
            return new AltarController(this);
        }

        public void CalculateData()
        {
        }

        #region Restore

        public override void Restore()
        {
            // The restore message is sent only from the success callback given to Spend, after
            // MakeBlock(true).
            Toolbox.Instance.RequirementsManager.Spend(Type.TollForRestore, null, () =>
            {
                MakeBlock(true);
                RestoreServerQuery();
            }, Restore);
            Toolbox.Instance.UserInterfacesManager.StopAllDraggingProcesses();
        }

        public void RestoreServerAnswer()
        {
            // State is COMPLETE before the controller update and base.Restore run, so both see the
            // restored altar.
            State = StructureState.COMPLETE;
            MakeBlock(false);
            MakeUpdateController();
            if (GiveRewardFromController != null)
            {
                GiveRewardFromController(Type.RewardForRestore);
            }
            base.Restore();
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_RestoreAltar, 1);
            AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_Altar, Type.TollForRestore, Type.RewardForRestore, "Altar");
        }

        #endregion

        #region Gifts

        /// <summary>
        /// Доля энергии за одну единицу дара: ценность ресурса к ёмкости алтаря на уровне игрока.
        /// </summary>
        public double GetEnergyFromResource(ResourceType resourceType)
        {
            double capacity = Type.GetCurrentCapacity();
            // A zero or negative capacity yields 0 instead of dividing. With BasicWorth 50 and a
            // capacity of 1000, one unit gives 0.05.
            return capacity > 0 ? resourceType.BasicWorth / capacity : 0;
        }

        /// <summary>
        /// Дар уже оплачен диалогом; сервер возвращает новый запас энергии.
        /// </summary>
        public void OwnerMakesGift(Requirement gift)
        {
            // Kept only so the answer can report which gift was confirmed.
            _lastGift = gift;
            MakeBlockGiftPanel(true);
            OwnerMakesGiftServerQuery(gift);
        }

        private Requirement _lastGift;

        public void OwnerMakesGiftServerAnswer(double progressPercents)
        {
            // The server value replaces the local energy rather than adding to it.
            OwnProgressCapacityPercents = progressPercents;
            MakeBlockGiftPanel(false);
            if (_lastGift != null && OnOwnerMakesGiftConfirmed != null)
            {
                OnOwnerMakesGiftConfirmed(_lastGift);
            }
            _lastGift = null;
            MakeUpdateAfterGiftData();
        }

        #endregion

        #region Minigame

        public void MinigameGetData()
        {
            MakeBlockMinigame(true);
            MinigameGetDataServerQuery();
        }

        public void MinigameGetDataServerAnswer(List<AltarMinigameCell_Proto> minigameData, string currentCellId)
        {
            // Read before the table is replaced, so analytics fire only when no game was running
            // before this answer.
            bool isNewGame = !HasStartedGame;
            MinigameCurrentCell = currentCellId;
            FillMinigameCells(minigameData);
            MakeBlockMinigame(false);

            if (isNewGame)
            {
                AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.AltarStartedNewMinigame.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), 0),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), 0));
            }

            if (StarNewMinigame != null)
            {
                StarNewMinigame();
            }
        }

        /// <summary>
        /// Шаг на клетку: новая клетка открывается за энергию.
        /// </summary>
        public void MinigameChangeCurrentCell(string cellId)
        {
            AltarMinigameCell cell = null;
            if (MinigameCells != null)
            {
                MinigameCells.TryGetValue(cellId, out cell);
            }
            // Only a known cell that is not yet opened costs energy, and energy is clamped at 0.
            // The achievement gets the cost times 100, so a cost of 0.05 counts as 5. The current
            // cell changes even for an id not in the table, and nothing is sent to the server
            // until MinigameConfirmPosition.
            if (cell != null && !cell.HasBeenAlreadyOpened)
            {
                cell.HasBeenAlreadyOpened = true;
                OwnProgressCapacityPercents = Math.Max(0, OwnProgressCapacityPercents - Type.MinigameCellOpenCost);

                AchievementManager achievements = Toolbox.Instance.AchievementManager;
                achievements.ChangeAchievementProgress(achievements.AchievementId_OpenAltarMinigameFloor, 1);
                achievements.ChangeAchievementProgress(achievements.AchievementId_SpendAltarMinigameEnergy,
                    (int)Math.Round(Type.MinigameCellOpenCost * 100));
                MakeUpdateAfterGiftData();
            }
            MinigameCurrentCell = cellId;
        }

        public void SetReachableStateForCell(AltarMinigameCell cell, int radius)
        {
            if (cell == null || MinigameCells == null)
            {
                return;
            }
            cell.IsReachable = true;
            // Marks the square of side 2*radius+1 around the cell, so radius 1 touches up to 9
            // cells. Coordinates outside the table are skipped, and marks are only added, never
            // cleared.
            for (int dx = -radius; dx <= radius; dx++)
            {
                for (int dy = -radius; dy <= radius; dy++)
                {
                    AltarMinigameCell neighbour;
                    if (MinigameCells.TryGetValue((int)cell.Position.x + dx, (int)cell.Position.y + dy, out neighbour))
                    {
                        neighbour.IsReachable = true;
                    }
                }
            }
        }

        public void MinigameConfirmPosition()
        {
            // Without a started game nothing is sent; the answer only lowers the minigame block.
            if (HasStartedGame)
            {
                MinigameConfirmPositionServerQuery();
            }
        }

        public void MinigameConfirmPositionServerAnswer()
        {
            MakeBlockMinigame(false);
        }

        public void MinigameRemoveObstacle(string cellId)
        {
            MakeBlockMinigame(true);
            MinigameRemoveObstacleServerQuery(cellId);
        }

        public void MinigameRemoveObstacleServerAnswer(string cellId)
        {
            AltarMinigameCell cell = null;
            if (MinigameCells != null && MinigameCells.TryGetValue(cellId, out cell))
            {
                // The block comes down and ObstacleRemoved fires even when the cell id is unknown.
                cell.IsObstacleCleared = true;
            }
            MakeBlockMinigame(false);
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_DestroyAltarMinigameObstacles, 1);
            if (ObstacleRemoved != null)
            {
                ObstacleRemoved(cellId);
            }
        }

        public void MinigameFinishGame()
        {
            MakeBlockMinigame(true);
            MinigameFinishGameServerQuery();
        }

        /// <summary>
        /// Игра окончена: найденные сундуки идут в домик Тарси (в свободную ячейку, иначе в очередь на сгорание).
        /// </summary>
        public void MinigameFinishGameServerAnswer()
        {
            // Passing null leaves an empty table, so HasStartedGame turns false together with the
            // cleared current cell.
            FillMinigameCells(null);
            MinigameCurrentCell = string.Empty;
            MakeBlockMinigame(false);

            TarsiHouseItem tarsiHouse = Toolbox.Instance.DynamicData.TarsiHouseItem;
            List<TarsiChestItem> queue = Toolbox.Instance.PlayerObserverData.TarsiChestItems.SelectChestsInBurningQueue();
            // Only the first queued chest may move into a free slot. Every other chest, and the
            // first one when no slot is free, starts burning unless its StartBurnTime is above 0.
            // With three chests and a free slot, chest 0 moves and chests 1 and 2 start burning.
            // Without a Tarsi house, nothing is moved.
            for (int i = 0; tarsiHouse != null && i < queue.Count; i++)
            {
                TarsiChestItem chest = queue[i];
                int freeSlot = tarsiHouse.FindFirstEmptySlot();
                if (freeSlot >= 0 && i == 0)
                {
                    tarsiHouse.TakeFromQueueChest(chest.Id, freeSlot);
                }
                else if (chest.StartBurnTime <= 0)
                {
                    tarsiHouse.StartBurnChest(chest.Id);
                }
            }

            if (FinishMinigame != null)
            {
                FinishMinigame();
            }
        }

        public void MinigameBuyEnergy()
        {
            AltarMinigameAdditionalEnergy_Proto energy = CurrentBuyEnergyObject;
            List<Requirement> cost = new List<Requirement>();
            // Proto costs become Requirement objects for Spend. The block and the query follow
            // only from Spend's success callback.
            for (int i = 0; i < energy.Cost.Count; i++)
            {
                cost.Add(new Requirement(energy.Cost[i]));
            }
            Toolbox.Instance.RequirementsManager.Spend(cost, null, () =>
            {
                MakeBlockMinigame(true);
                MinigameBuyEnergyServerQuery();
            }, null);
        }

        public void MinigameBuyEnergyServerAnswer()
        {
            // Energy is added from the row just paid for, before the counter moves on to the next
            // row.
            OwnProgressCapacityPercents += CurrentBuyEnergyObject.EnergyCount;
            CountOfTimesBoughtEnergy++;
            MakeBlockMinigame(false);
            MakeGotAdditionalEnergy();
        }

        public void MinigameGetEnergyByAdsServerAnswer()
        {
            // Ad rewards add Type.AdvertisimentEnergyReward and leave the purchase counter, and so
            // the next price row, unchanged.
            OwnProgressCapacityPercents += Type.AdvertisimentEnergyReward;
            MakeBlockMinigame(false);
            MakeGotAdditionalEnergy();
        }

        private void HandleOnAdsWatchEnded(ADsManager.PlaceType placeType)
        {
            // Ignored for other ad placements, in friend mode, and for any altar that is not the
            // player's own DynamicData altar.
            if (placeType == ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy
                && !Toolbox.Instance.isFriendModeActive && Toolbox.Instance.DynamicData.AltarItem == this)
            {
                MakeBlockMinigame(true);
                MinigameWatchAdsServerQuery();
            }
        }

        private void FillMinigameCells(List<AltarMinigameCell_Proto> cells)
        {
            // A fresh table sized from Type is built on every call, so passing null clears all
            // cells.
            MinigameCells = new AltarMinigameTable<AltarMinigameCell>(Type.MinigameWidth, Type.MinigameHeight);
            if (cells == null)
            {
                return;
            }
            for (int i = 0; i < cells.Count; i++)
            {
                AltarMinigameCell cell = new AltarMinigameCell(cells[i]);
                MinigameCells.Insert((int)cell.Position.x, (int)cell.Position.y, cell);
            }
            // A second pass is needed because reachability looks up neighbours that must already
            // be inserted. The current cell spreads reachability even when it is not yet opened.
            for (int i = 0; i < cells.Count; i++)
            {
                AltarMinigameCell cell = MinigameCells.Get(cells[i].Id);
                if (cell != null && (cell.HasBeenAlreadyOpened || cell.Id == MinigameCurrentCell))
                {
                    SetReachableStateForCell(cell, AltarType.MinigameReachableRadious);
                }
            }
        }

        #endregion

        #region Dispatchers

        public void MakeUpdateController()
        {
            if (UpdateController != null)
            {
                UpdateController();
            }
        }

        private void MakeUpdateAfterGiftData()
        {
            if (UpdateAfterGiftData != null)
            {
                UpdateAfterGiftData();
            }
        }

        private void MakeGotAdditionalEnergy()
        {
            // Listeners of UpdateAfterGiftData run before those of GotAdditionalEnergy.
            MakeUpdateAfterGiftData();
            if (GotAdditionalEnergy != null)
            {
                GotAdditionalEnergy();
            }
        }

        private void MakeBlockGiftPanel(bool shouldBeBlocked)
        {
            // The flag is set before the event, so handlers and later readers see the new state.
            IsGiftsPanelBlocked = shouldBeBlocked;
            if (BlockGiftPanel != null)
            {
                BlockGiftPanel(shouldBeBlocked);
            }
        }

        private void MakeBlockMinigame(bool shouldBeBlocked)
        {
            IsMinigameBlocked = shouldBeBlocked;
            if (BlockMinigame != null)
            {
                BlockMinigame(shouldBeBlocked);
            }
        }

        #endregion

        #region ServerQueries

        private void SendAltarMessage(AltarMessage_Proto message)
        {
            UnityEngine.Debug.Log("Start send message ALTAR " + message.Function);
            // Every altar query in this class goes out under the ALTAR module.
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ALTAR, message);
        }

        private void RestoreServerQuery()
        {
            SendAltarMessage(new AltarMessage_Proto { Function = AltarFunction.ALTAR_RESTORE });
        }

        private void OwnerMakesGiftServerQuery(Requirement gift)
        {
            AltarMessage_Proto message = new AltarMessage_Proto { Function = AltarFunction.ALTAR_OWNER_MAKE_GIFT };
            // The gift travels as the single entry of the message's Requirements list.
            message.Requirements.Add(gift.ToProto());
            SendAltarMessage(message);
        }

        private void MinigameGetDataServerQuery()
        {
            SendAltarMessage(new AltarMessage_Proto { Function = AltarFunction.ALTAR_MINIGAME_GET_DATA });
        }

        private void MinigameConfirmPositionServerQuery()
        {
            // Sends the locally chosen current cell, for which MinigameChangeCurrentCell may
            // already have charged energy.
            SendAltarMessage(new AltarMessage_Proto
            {
                Function = AltarFunction.ALTAR_MINIGAME_CONFIRM_POSITION,
                MinigameCellId = MinigameCurrentCell
            });
        }

        private void MinigameRemoveObstacleServerQuery(string cellId)
        {
            SendAltarMessage(new AltarMessage_Proto
            {
                Function = AltarFunction.ALTAR_MINIGAME_REMOVE_OBSTACLE,
                MinigameCellId = cellId
            });
        }

        private void MinigameFinishGameServerQuery()
        {
            SendAltarMessage(new AltarMessage_Proto
            {
                Function = AltarFunction.ALTAR_MINIGAME_FINISH_GAME,
                MinigameCellId = MinigameCurrentCell
            });
        }

        private void MinigameBuyEnergyServerQuery()
        {
            SendAltarMessage(new AltarMessage_Proto { Function = AltarFunction.ALTAR_MINIGAME_BUY_ENERGY });
        }

        private void MinigameWatchAdsServerQuery()
        {
            SendAltarMessage(new AltarMessage_Proto { Function = AltarFunction.ALTAR_MINIGAME_WATCH_ADVERTISIMENT });
        }

        #endregion
    }
}
