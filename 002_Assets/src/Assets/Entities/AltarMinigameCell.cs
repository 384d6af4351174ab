/*
 * Holds the runtime state of one altar minigame cell built from its proto. It copies the opened
 * and cleared flags and wraps any reward and obstacle requirements. It derives Position from the
 * Id and resolves the pointer and obstacle type by id from the admin altar data. IsBlocked and
 * ObstacleStatus are computed from this state rather than stored.
 */
using System.Collections.Generic;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class AltarMinigameCell
    {
        public enum ObstacleStatusEnum
        {
            No,
            Live,
            Cleared
        };

        public Requirement Reward;
        public Requirement ObstacleRequirement;

        public AltarMinigameObstacle_Proto ObstacleType;

        public bool HasBeenAlreadyOpened;

        public bool IsObstacleCleared;

        public bool IsReachable;

        private List<string> _blockedBy;

        public AltarMinigameCell(AltarMinigameCell_Proto proto)
        {
            Id = proto.Id;
            Position = AltarItem.MinigamePositionFromId(Id);
            // Reward and obstacle requirements stay null when the proto has none.
            Reward = proto.Reward != null
                ? new Requirement(proto.Reward)
                : null;
            ObstacleRequirement = proto.ObstacleRequirement != null
                ? new Requirement(proto.ObstacleRequirement)
                : null;
            IsOpenable = proto.IsOpenable;

            HasBeenAlreadyOpened = proto.HasBeenAlreadyOpened;
            IsObstacleCleared = proto.IsObstacleCleared;

            // If no admin entry matches the id, Pointer or ObstacleType stays unset, and
            // ObstacleStatus treats a missing obstacle as None.
            Pointer =
                Toolbox.Instance.AdminData.AltarType.Pointers.Find(x => x.Id == proto.PointerId);

            ObstacleType = Toolbox.Instance.AdminData.AltarType.Obstacles.Find(x => x.Id == proto.ObstacleId);

            // Starting empty means IsBlocked is false for a new cell.
            _blockedBy = new List<string>();
        }

        public string Id { get; private set; }

        public UnityEngine.Vector2 Position { get; private set; }

        public AltarMinigamePointer Pointer { get; private set; }

        public bool IsOpenable { get; private set; }

        public bool IsBlocked
        {
            get { return _blockedBy != null && _blockedBy.Count > 0; }
        }

        public ObstacleStatusEnum ObstacleStatus
        {
            // With no obstacle type the status is No whatever IsObstacleCleared says; with a type
            // it is Cleared when the flag is set and Live otherwise.
            get { return ObstacleType == null ? ObstacleStatusEnum.No :
                IsObstacleCleared ? ObstacleStatusEnum.Cleared : ObstacleStatusEnum.Live; }
        }
    }
}
