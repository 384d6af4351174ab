/*
 * Holds a set of grid cells and a colour that are kept in step with a LogicGrid_Proto, plus a
 * runtime map from cells to the GameObjects occupying them. The setters write each new value into
 * the proto and into the cached Unity-side copy, and ToProto returns that same proto. CanBePlaced
 * reads the cell list and the occupancy map together to decide whether a shape fits.
 * GridToPoligonPoints turns each cell into an outline through GridUtils, in cell-list order.
 */
using UnityEngine;
using Assets.Common;
using System.Collections.Generic;
using Vector3 = Assets.Common.Vector3;
using Vector4 = Assets.Common.Vector4;

namespace Assets.Entities
{
    public class LogicGrid
    {
        private LogicGrid_Proto _logicGridProto;
        private Color _colorComponent;
        private List<Vector3> _cellCoordinates;

        /// <summary>
        /// Callers fill and clear this map, and it is never written to the proto, so occupancy
        /// lasts only as long as this object does.
        /// </summary>
        public Dictionary<Vector3, GameObject> GameObjectsOnOccupedCells = new Dictionary<Vector3, GameObject>();

        public LogicGrid()
        {
            _logicGridProto = new LogicGrid_Proto();
            _logicGridProto.ColorComponent = new Vector4_Proto();
            _logicGridProto.CellsCoordinates = new List<Vector3_Proto>();
            _colorComponent = default(Color);
            _cellCoordinates = new List<Vector3>();
        }

        /// <summary>
        /// A null proto gives the default colour and no cells, and ToProto then returns null.
        /// </summary>
        public LogicGrid(LogicGrid_Proto logicGridProto)
        {
            _logicGridProto = logicGridProto;
            _colorComponent = _logicGridProto == null ? default(Color) : new Vector4(_logicGridProto.ColorComponent).ToColor();
            _cellCoordinates = new List<Vector3>();
            if (_logicGridProto != null)
                for (int i = 0; i < _logicGridProto.CellsCoordinates.Count; i++)
                    _cellCoordinates.Add(new Vector3(_logicGridProto.CellsCoordinates[i]));
        }

        public Color ColorComponent
        {
            get
            {
                return _colorComponent;
            }
            set
            {
                var tempData = new Vector4(value);
                _logicGridProto.ColorComponent = tempData.ToProto();
                _colorComponent = tempData.ToColor();
            }
        }

        /// <summary>
        /// The getter returns the live list, so editing it in place leaves the proto's list
        /// unchanged; assign a whole list to keep both in step.
        /// </summary>
        public List<Vector3> CellCoordinates
        {
            get
            {
                return _cellCoordinates;
            }
            set
            {
                _logicGridProto.CellsCoordinates = new List<Vector3_Proto>();
                for (int i = 0; i < value.Count; i++)
                    _logicGridProto.CellsCoordinates.Add(value[i].ToProto());
                _cellCoordinates = value;
            }
        }

        public LogicGrid_Proto ToProto()
        {
            return _logicGridProto;
        }

        public UnityEngine.Vector3[][] GridToPoligonPoints()
        {
            var outputPoints = new List<UnityEngine.Vector3[]>();

            if (CellCoordinates != null)
            {
                for (int i = 0; i < CellCoordinates.Count; i++)
                {
                    var targetTransformPosition = GridUtils.CalculatePosition(CellCoordinates[i]);
                    outputPoints.Add(GridUtils.GetCellAtPositionAsPointsArray(targetTransformPosition).ToArray());
                }
            }

            return outputPoints.ToArray();
        }

        /// <summary>
        /// True only if every cell lies in CellCoordinates and is free, mapped to null, or held by
        /// objectToPlacing itself; a null objectToPlacing makes occupancy irrelevant. The loop
        /// stops at the first failing cell, and an empty list gives true.
        /// </summary>
        public bool CanBePlaced(List<Vector3> cells, GameObject objectToPlacing)
        {
            bool boolResult = true;
            for (int i = 0; boolResult && i < cells.Count; i++)
            {
                var cell = cells[i];
                GameObject foundedGameObject;

                GameObjectsOnOccupedCells.TryGetValue(cell, out foundedGameObject);

                bool cellEmpty = foundedGameObject == null || objectToPlacing == null || foundedGameObject == objectToPlacing;

                boolResult = CellCoordinates.Contains(cell) && cellEmpty;
            }

            return boolResult;
        }
    }
}
