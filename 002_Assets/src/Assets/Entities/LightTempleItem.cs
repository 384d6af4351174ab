/*
 * Models a light temple for the client: it is built from a server proto, reads its shared type and
 * its totem from the global Toolbox tables, and handles the temple's restore and puzzle exchanges
 * with the server. Each server action comes as a pair: a Query method sends a
 * LightTempleMessage_Proto on the LIGHT_TEMPLE module, and the matching Answer method applies the
 * result locally and raises events. Controllers subscribe to OnUpdate, TempleRestored and the two
 * puzzle events. UpdateController raises OnUpdate whenever the shown state should refresh.
 * PositionsAroundTemple stays empty until CalculatePositionAround runs after a restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using Message;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class LightTempleItem : TempleItem, ICalculate
    {
        /// <summary>
        /// Raised by CollectPuzzleRewardAnswer with the puzzle item whose reward the server
        /// confirmed.
        /// </summary>
        public event Action<LightTemplePuzzleItem> OnPuzzleCompleted;   //обрабатывается контроллером
        /// <summary>
        /// Raised by PiecePastedServerAnswer when the pasted piece completes its puzzle; see that
        /// method for the check.
        /// </summary>
        public event Action<LightTemplePuzzleItem> OnPuzzleGetAllThePiecesPasted;    //обрабатывается контроллером
        public event Action OnUpdate;

        //events
        public event Action<int> TempleRestored; //restored can talk - this sentense should be invoked when restore successfull


        private int _type;
        private int _totemId;

        /// <summary>
        /// Characters-grid cells of the temple's zone. CalculatePositionAround replaces this list
        /// rather than appending to it.
        /// </summary>
        public List<Vector3> PositionsAroundTemple = new List<Vector3>();


        /// <summary>
        /// A null proto is replaced by a default one, so every field still gets a value.
        /// </summary>
        public LightTempleItem(LightTempleItem_Proto lightTempleItem)
        {
            if (lightTempleItem == null)
            {
                lightTempleItem = new LightTempleItem_Proto();
            }

            Id = lightTempleItem.Id;
            Position = new Vector3(lightTempleItem.Position);
            StartTimeForRestore = lightTempleItem.StartTimeForRestore;
            State = lightTempleItem.State;
            _totemId = lightTempleItem.Totem;
            _type = lightTempleItem.Type;

        }

        public int Id { get; set; }

        public Vector3 Position { get; set; }

        public StructureState State { get; set; }

        public int StartTimeForRestore { get; set; }

        /// <summary>
        /// Read from AdminData as a single value, so every LightTempleItem shares the same type
        /// data.
        /// </summary>
        public LightTempleType LightTempleType
        {
            get { return Toolbox.Instance.AdminData.LightTempleType; }
        }

        public TotemItem TotemItem
        {
            // Indexes the totem table by the totem id from the proto, so that row must exist.
            get { return Toolbox.Instance.DynamicData.TotemItems.Rows[_totemId]; }
        }

        public bool IsRestored
        {
            get { return State == StructureState.COMPLETE; }
        }

        public void UpdateLightTemple()
        {
            UpdateController();
        }
        //use after deserialize
        public void CalculateData()
        {
        }

        public LightTempleController GetController()
        {
            return new LightTempleController(this);
        }

        /// <summary>
        /// Changes no local state. The toll goes to RequirementsManager.Spend together with
        /// RestoreServerQuery and this method as callbacks. The temple only becomes COMPLETE in
        /// RestoreServerAnswer. Dragging is stopped right after the call.
        /// </summary>
        public override void Restore()
        {
            Toolbox.Instance.RequirementsManager.Spend(LightTempleType.TollForRestore,
                null,
                RestoreServerQuery,
                new Action(Restore));
            Toolbox.Instance.UserInterfacesManager.StopAllDraggingProcesses();
        }

        /// <summary>
        /// Applies a confirmed restore. State is set to COMPLETE before UpdateController and
        /// TempleRestored, so listeners already see IsRestored as true. The zone cells are added to
        /// the traveling places before CalculatePositionAround fills PositionsAroundTemple.
        /// </summary>
        public void RestoreServerAnswer(int totemStartTime)
        {
            State = StructureState.COMPLETE;
            UpdateController();
            if (TempleRestored != null)
                TempleRestored(totemStartTime);

            Toolbox.Instance.DynamicData.CharacterItems.AddZoneCellsToAvailablePlacesForTraveling(LightTempleType.Zone);
            CalculatePositionAround();
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_RestoreWardrobe, 1);

            // base.Restore runs after the local updates. The analytics report the temple type's
            // toll and reward.
            base.Restore();
            AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_LightTemple, LightTempleType.TollForRestore, LightTempleType.RewardForRestore, "Light Temple");
        }

        public void UpdateController()
        {
            if (OnUpdate != null)
                OnUpdate();
        }



        /// <summary>
        /// Keeps only the zone cells that also exist in the scene's characters grid, in zone order.
        /// Example: zone cells A, B, C with B off the grid give [A, C].
        /// </summary>
        public void CalculatePositionAround()
        {

            PositionsAroundTemple = new List<Vector3>();
            List<Vector3> zoneCells = Toolbox.Instance.AdminData.ZoneTypes.Rows[LightTempleType.Zone].Cells;
            for (int i = 0; i < zoneCells.Count; i++)
            {
                Vector3 v = zoneCells[i];
                if (Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(v))
                {
                    PositionsAroundTemple.Add(v);
                }
            }
        }

        /// <summary>
        /// Id here is the temple's own Id; the reply is handled by RestoreServerAnswer.
        /// </summary>
        public void RestoreServerQuery()
        {
            LightTempleMessage_Proto lightTempleMessageProto = new LightTempleMessage_Proto()
            {
                Function = LightTempleFunction.LIGHT_TEMPLE_RESTORE,
                Id = Id
            };
            RPCDispatcher.Instance.SendDataMessage(MessageModule.LIGHT_TEMPLE, lightTempleMessageProto);
        }

        /// <summary>
        /// Marks the piece pasted, which fires its OnPasted once on the false-to-true change. The
        /// completeness check runs only if OnPuzzleGetAllThePiecesPasted has subscribers. It finds
        /// the puzzle type containing the piece type, then the player's puzzle item of that type,
        /// and raises the event if IsAllPiecesPasted. A repeated answer for an already pasted piece
        /// passes the same check again.
        /// </summary>
        public void PiecePastedServerAnswer(int pieceItemId)
        {
            LightTemplePuzzlePieceItem puzzlePieceItem;
            if (Toolbox.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.Rows.TryGetValue(pieceItemId, out puzzlePieceItem))
            {
                puzzlePieceItem.Pasted = true;
                if (OnPuzzleGetAllThePiecesPasted != null)
                {
                    //проверяем задействованные пазлы.
                    LightTemplePuzzleType pieceType =
                        Toolbox.Instance.AdminData.LightTemplePuzzleTypes
                        .FindPuzzleByContainingPiece(puzzlePieceItem.LightTemplePuzzlePieceType.Id);
                    if (pieceType != null)
                    {
                        LightTemplePuzzleItem pieceItem = Toolbox.Instance.DynamicData.LightTemplePuzzleItems.FindItemByType(pieceType);
                        if (pieceItem != null && pieceItem.IsAllPiecesPasted)
                        {
                            OnPuzzleGetAllThePiecesPasted(pieceItem);
                        }
                    }
                    
                }
            }
            else
            {
                // An unknown piece id is only logged, and no event is raised.
                SystemInformationController.Debug("Cannot find LightTemplePieceItem with Id: " + pieceItemId);
            }
        }

        /// <summary>
        /// The message's Id field carries the piece item id, not the temple Id.
        /// </summary>
        public void PiecePastedServerQuery(int pastedPieceItemId)
        {
            LightTempleMessage_Proto piecePastedMessage = new LightTempleMessage_Proto()
                {
                    Function = LightTempleFunction.LIGHT_TEMPLE_PASTED_PIECE,
                    Id = pastedPieceItemId
                };
            RPCDispatcher.Instance.SendDataMessage(MessageModule.LIGHT_TEMPLE, piecePastedMessage);
        }

        /// <summary>
        /// Id carries the puzzle item id; CollectPuzzleRewardAnswer handles the reply.
        /// </summary>
        public void CollectPuzzleRewardQuery(int completedPuzzleItemId)
        {
            LightTempleMessage_Proto collectionMessage = new LightTempleMessage_Proto()
            {
                Function = LightTempleFunction.LIGHT_TEMPLE_COMPLETED_PUZZLE,
                Id = completedPuzzleItemId
            };
            RPCDispatcher.Instance.SendDataMessage(MessageModule.LIGHT_TEMPLE, collectionMessage);
        }

        /// <summary>
        /// Only raises OnPuzzleCompleted; handling the reward is left to its subscribers.
        /// </summary>
        public void CollectPuzzleRewardAnswer(int puzzleItemId)
        {
            LightTemplePuzzleItem pieceItem;
            if (Toolbox.Instance.DynamicData.LightTemplePuzzleItems.Rows.TryGetValue(puzzleItemId, out pieceItem))
            {
                if (OnPuzzleCompleted != null)
                {
                    OnPuzzleCompleted(pieceItem);
                }
            }
            else
            {
                SystemInformationController.Debug("Cannot find LightTemplePuzzleItem with Id: " + puzzleItemId);
            }
        }
    }
}
