/*
 * Describes one kind of achievement: its ordered levels, whether it is resetable, its sharing
 * texts and a set of cup colours. The constructor turns each level proto into an AchievementLevel
 * in the same order, and LevelBasedOnProgress and ClaimedLevel index that list by position.
 * GetItem searches the player's achievements for the one whose type id matches this id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    /// <summary>
    /// Type (table in db) for item with achievement info.
    /// </summary>
    public class AchievementType : Type
    {
        /// <summary>
        /// Fixed cup tints, one per tier; each instance holds its own copies.
        /// </summary>
        public readonly Color CupSpriteNone = new Color(0.7f, 0.42f, 0.01f);
        public readonly Color CupSpriteCopper = new Color(1f, 0.48f, 0.17f);
        public readonly Color CupSpriteSilver = new Color(1f, 1f, 1f);
        public readonly Color CupSpriteGold = new Color(1f, 0.84f, 0.24f);

        public AchievementType(AchievementType_Proto achievementType)
        {
            if (achievementType == null)
            {
                achievementType = new AchievementType_Proto();
            }

            Id = achievementType.Id;

            Levels = new List<AchievementLevel>();
            for (int i = 0; i < achievementType.Levels.Count; i++)
            {
                Levels.Add(new AchievementLevel(achievementType.Levels[i]));
            }
           
            Resetable = achievementType.Resetable;
            ShareName = achievementType.ShareName;
            ShareDescription = achievementType.ShareDescription;
            SharePictureLink = achievementType.SharePictureLink;
        }

        public int Id { get; private set; }

        public List<AchievementLevel> Levels { get; private set; }

        public bool Resetable { get; private set; }

        public string ShareName { get; private set; }

        public string ShareDescription { get; private set; }

        public string SharePictureLink { get; private set; }

        /// <summary>
        /// Scans in dictionary order and returns the first match, or null when the player has no
        /// achievement of this type; it compares ids, unlike AchievementItems.FindItemForType,
        /// which compares type objects.
        /// </summary>
        public AchievementItem GetItem()
        {
            for (int i = 0; i < MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems.Rows.Count; i++)
            {
                AchievementItem item = MonoSingleton<Toolbox>.Instance.PlayerObserverData.AchievementItems.Rows.ElementAt(i).Value;
                if (item.AchievementType.Id == Id)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
