/*
 * Describes one kind of puzzle piece from admin data: its title, story, UI prefab name and a 2D
 * collider outline. IsCollected and CanBeCollectedNow combine it with the player's owned pieces
 * and with the level gate of the puzzle that contains it. Equality and hashing use Id alone.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using UnityEngine;

namespace Assets.Entities
{
    public class LightTemplePuzzlePieceType : Type
    {
        public static readonly string IconForRewardName = "TF_scriptorium_puzzle";
        public static readonly string PuzzlePieceDialogPrefab = "LightTemplePuzzlePieceDialogView";

        public LightTemplePuzzlePieceType(LightTemplePuzzlePieceType_Proto typeProto)
        {
            Id = typeProto.Id;
            Title = typeProto.Title;
            Story = typeProto.Story;
            PrefabForUIName = typeProto.PrefabForUI;
            // Always a list, empty when the proto has no points; coordinates are cast to float.
            Collider2DPoints = new List<Vector2>();
            if (typeProto.Collider2DPoints != null && typeProto.Collider2DPoints.Count > 0)
            {
                foreach (Common.Vector2_Proto vectorProto in typeProto.Collider2DPoints)
                {
                    Collider2DPoints.Add(new Vector2((float)vectorProto.X, (float)vectorProto.Y));
                }
            }
        }

        public int Id { get; set; }
        public string Title { get; set; }
        public string Story { get; set; }

        public string PrefabForUIName { get; set; }
        public List<Vector2> Collider2DPoints;
        /// <summary>
        /// Collected means the player owns an item of this type, pasted or not.
        /// </summary>
        public bool IsCollected
        {
            get
            {
                LightTemplePuzzlePieceItem item = Toolbox.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.Find(this);
                return item != null;
            }
        }

        /// <summary>
        /// True only when the piece is not yet owned and the player's level opens the puzzle that
        /// contains it.
        /// </summary>
        public bool CanBeCollectedNow()
        {
            if (!IsCollected)
            {
                LightTemplePuzzleType puzzleContains = Toolbox.Instance.AdminData.LightTemplePuzzleTypes.FindPuzzleByContainingPiece(Id);
                return puzzleContains.IsOpened();
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Equal when the other object is a piece type with the same Id.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            LightTemplePuzzlePieceType equal = obj as LightTemplePuzzlePieceType;
            if (equal == null) return false;
            return Id == equal.Id;
        }

        public override int GetHashCode()
        {
            return Id; //No need for multiply with prime. I guess Id of LightType will never get more then few thousands;
        }
    }
}
