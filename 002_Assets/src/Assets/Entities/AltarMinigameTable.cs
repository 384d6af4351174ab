/*
 * Grid table for minigame cells that adds lookups by string id, turned into a position by
 * AltarItem.MinigamePositionFromId, and by float coordinates.
 */
using Assets.Arch.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class AltarMinigameTable<T> : Table<T> where T : class
    {
        public AltarMinigameTable(int width, int height) : base(width, height)
        {
        }

        public T Get(string id)
        {
            return base.Get(AltarItem.MinigamePositionFromId(id));
        }

        public T Get(float x, float y)
        {
            return base.Get(new Vector2(x, y));
        }

        public bool TryGetValue(Vector2 id, out T cell)
        {
            // Coordinates are cast to int, which truncates toward zero, so (2.9, 1.2) looks up
            // cell (2, 1).
            return TryGetValue((int) id.x, (int) id.y, out cell);
        }

        public bool TryGetValue(string id, out T cell)
        {
            return TryGetValue(AltarItem.MinigamePositionFromId(id), out cell);
        }
    }
}
