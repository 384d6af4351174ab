/*
 * Describes one light temple puzzle from admin data: which piece types make it up, where each
 * piece sits on the panel, its rewards and the level that opens it. The constructor copies each
 * proto list into a new list, and an absent list becomes an empty one. PiecesPivotPoints is read
 * by index alongside PiecesConsistsOfIDs, so the two lists must stay in the same order.
 */
using Assets.Arch.Mvc;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.Entities
{
    public class LightTemplePuzzleType : Assets.Arch.Mvc.Type
    {
        public List<Vector2> PiecesPivotPoints;

        public int LevelForAvailable;

        public LightTemplePuzzleType(LightTemplePuzzleType_Proto lightTemplePuzzleTypeProto)
        {
            // A null proto becomes a default one, so all lists are still created.
            if (lightTemplePuzzleTypeProto == null)
            {
                lightTemplePuzzleTypeProto = new LightTemplePuzzleType_Proto();
            }
            Id = lightTemplePuzzleTypeProto.Id;
            PiecesConsistsOfIDs = new List<int>();
            List<int> tempIds = lightTemplePuzzleTypeProto.PiecesIDs;
            if (tempIds != null && tempIds.Count > 0)
            {
                PiecesConsistsOfIDs.AddRange(tempIds);
            }

            PrefabForUIName = lightTemplePuzzleTypeProto.PrefabForUI;


            Title = lightTemplePuzzleTypeProto.Title;
            StoryFull = lightTemplePuzzleTypeProto.StoryFull;
            LevelForAvailable = lightTemplePuzzleTypeProto.LevelForAvailable;

            PiecesPivotPoints = new List<Vector2>();
            List<Common.Vector2_Proto> pivots = lightTemplePuzzleTypeProto.PivotPointsOnPanel;
            if (pivots != null)
            {
                foreach (Common.Vector2_Proto pivot in pivots)
                {
                    PiecesPivotPoints.Add(new Vector2((float)pivot.X, (float)pivot.Y));
                }
            }

            RewardForComplete = new List<Requirement>();
            List<Requirement_Proto> tmpRewards = lightTemplePuzzleTypeProto.RewardForComplete;
            if (tmpRewards != null)
            {
                foreach (Requirement_Proto rewardProto in tmpRewards)
                {
                    RewardForComplete.Add(new Requirement(rewardProto));
                }
            }
        }


        public int Id { get; set; }

        public List<int> PiecesConsistsOfIDs { get; set; }

        public string Title { get; set; }

        public string StoryFull { get; set; }

        public List<Requirement> RewardForComplete { get; set; }

        /// <summary>
        /// Opened once the player's level reaches LevelForAvailable; for example, level 5 against a
        /// requirement of 5 is open.
        /// </summary>
        public override bool IsOpened()
        {
            return (Toolbox.Instance.PlayerObserverData.PlayerData.Level >= LevelForAvailable);
        }
    }
}
