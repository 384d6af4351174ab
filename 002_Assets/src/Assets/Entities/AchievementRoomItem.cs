/*
 * Holds the achievement room's position and type id and carries the events that connect the room
 * controller, its marker and the dialog. UpdateDoorState checks every player achievement and
 * raises the open-door event if any has a reward waiting, otherwise the close-door event. The room
 * type always comes from admin data, whatever TypeId holds.
 */
using System;
using System.Linq;
using Assets.Entities;
using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class AchievementRoomItem : DialogItem
    {
        public event Action OpenDialog;

        public event Action OpenDoorEv;
        public event Action CloseDoorEv;

        public Vector3 Position  { get; set; }

        public int TypeId;

        public AchievementRoomItem(AchievementRoomItem_Proto achievementRoomItem) : base(true, DialogItem.Background.GeneralBlack)
        {
            if (achievementRoomItem == null)
            {
                achievementRoomItem = new AchievementRoomItem_Proto();
            }
            Position = new Vector3(achievementRoomItem.Position);
            TypeId = achievementRoomItem.Type;
        }

        public AchievementRoomType AchievementRoomType
        {
            get { return Toolbox.Instance.AdminData.AchievementRoomType; }
        }

        public List<Vector3> PositionsAroundTemple = new List<Vector3>();

        public AchievementRoomController GetController()
        {
            return new AchievementRoomController(this);
        }

        /// <summary>
        /// Keeps only zone cells that are also on the characters grid; the list is rebuilt from
        /// scratch on each call.
        /// </summary>
        public void CalculatePositionAround()
        {
            PositionsAroundTemple = new List<Vector3>();
            var positionAroundZone = Toolbox.Instance.AdminData.ZoneTypes.Rows[AchievementRoomType.Zone].Cells;
            for (int i = 0; i < positionAroundZone.Count; i++)
            {
                Vector3 cell = positionAroundZone[i];
                if (Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(cell))
                {
                    PositionsAroundTemple.Add(cell);
                }
            }
        }


        public void UpdateDoorState()
        {
            bool canBeOpen = false;
            for (int i = 0; i < Toolbox.Instance.PlayerObserverData.AchievementItems.Rows.Count; i++)
            {
                AchievementItem achievemento = Toolbox.Instance.PlayerObserverData.AchievementItems.Rows.ElementAt(i).Value;
                // One rewardable achievement is enough to open the door; with none, or with no
                // achievements at all, the door closes.
                canBeOpen |= achievemento.CurrentLevelCanBeRewarded; ;
            }

            

            if (canBeOpen)
            {
                OpenDoorEv();
            }
            else
            {
                CloseDoorEv();
            }

        }

        /// <summary>
        /// Does nothing when no controller has subscribed.
        /// </summary>
        public void MakeOpenDialog()
        {
            if (OpenDialog != null)
            {
                OpenDialog();
            }
        }
    }
}
