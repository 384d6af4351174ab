/*
 * Wraps a scene prototype and builds runtime objects from it once, at construction: three logic
 * grids, one LogicGrid per zone and one SceneObject per independent object, each kept in prototype
 * order. The prototype is kept as received, so ToProto returns that same instance instead of
 * rebuilding one from the wrapped objects.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
    /// <summary>
    /// The static scene of a farm: the logic grids where buildings, characters and the order tree's
    /// guests may stand, the grids of the zones, and the independent objects of the scene.
    /// </summary>
    public class SceneType
    {
        private SceneType_Proto _sceneTypeProto;

        public SceneType() : this(new SceneType_Proto())
        {
        }

        public SceneType(SceneType_Proto sceneTypeProto)
        {
            // A null prototype is replaced by an empty one, so a null argument and the
            // parameterless constructor produce the same empty scene.
            _sceneTypeProto = sceneTypeProto ?? new SceneType_Proto();

            BuildingsGrid = new LogicGrid(_sceneTypeProto.BuildingsGrid);
            CharactersGrid = new LogicGrid(_sceneTypeProto.CharactersGrid);
            OrderTreeGuestsGrid = new LogicGrid(_sceneTypeProto.OrderTreeGuestsGrid);

            IndependentSceneObjects = new List<SceneObject>();
            for (int i = 0; i < _sceneTypeProto.IndependentSceneObjects.Count; i++)
            {
                IndependentSceneObjects.Add(new SceneObject(_sceneTypeProto.IndependentSceneObjects[i]));
            }

            Zones = new List<LogicGrid>();
            for (int i = 0; i < _sceneTypeProto.Zones.Count; i++)
            {
                Zones.Add(new LogicGrid(_sceneTypeProto.Zones[i]));
            }
        }

        public LogicGrid BuildingsGrid { get; private set; }
        public LogicGrid CharactersGrid { get; private set; }
        public LogicGrid OrderTreeGuestsGrid { get; private set; }
        public List<SceneObject> IndependentSceneObjects { get; private set; }
        public List<LogicGrid> Zones { get; private set; }

        /// <summary>
        /// Each call builds a new SceneItem around this scene.
        /// </summary>
        public SceneItem GetItem()
        {
            return new SceneItem(this);
        }

        public SceneType_Proto ToProto()
        {
            return _sceneTypeProto;
        }
    }
}
