/*
 * Pairs a SceneType with the item base; GetController builds a new parentless SceneController on
 * every call.
 */
using Assets.Arch.Mvc;

namespace Assets.Entities
{
    public class SceneItem : Item
    {
        public SceneItem()
        { }

        public SceneItem(SceneType type)
        {
            Type = type;
        }

        public SceneType Type { get; set; }

        public SceneController GetController()
        {
            return new SceneController(this, null);
        }
    }
}
