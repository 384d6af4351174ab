/*
 * Keeps a building's blocked grid cells twice: as Vector3 values for game code and as
 * Vector3_Proto X/Y pairs that the Cells setter rebuilds on each assignment. AddCells and
 * RemoveCells change the list in place and then reassign it, so both copies stay in step. Two
 * static helpers build rectangles of cells, either from a world position and a size or from two
 * corners.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
	using Assets.Common;

	public class BlockingBuildingCells
	{
        /// <summary>
        /// Holds only X and Y of each real cell, so Z is lost; it is rebuilt only by the Cells
        /// setter or supplied by the proto constructor.
        /// </summary>
        List<Vector3_Proto> _protoCells;
        private List<Vector3> _realCells;
        /// <summary>
        /// The getter returns the live list; the setter keeps the given list itself, not a copy,
        /// and then regenerates _protoCells from it.
        /// </summary>
        public List<Vector3> Cells { get{ return _realCells;} 
            set{ 
                _realCells = value;
                _protoCells.Clear();
                for(int i = 0; i < value.Count; i++)
                {
                    _protoCells.Add(new Vector3_Proto(){X = value[i].X, Y = value[i].Y});
                }
            } 
        }

        public BlockingBuildingCells()
        {
            _realCells = new List<Vector3>();
            _protoCells = new List<Vector3_Proto>();
        }

        /// <summary>
        /// Adopts the given proto list as it is and builds the real cells from it, each with Z set
        /// to 0.
        /// </summary>
        public BlockingBuildingCells(List<Vector3_Proto> protoCells)
            :this()
        {
            _protoCells = protoCells;
            for (int i = 0; i<protoCells.Count; i++)
                _realCells.Add(new Vector3(protoCells[i].X,protoCells[i].Y,0));
        }

		public void AddCells(List<Vector3> cellsToAdd)
		{
			// localCells is the same list object as Cells, so additions happen in place, and the
			// Contains check also skips repeats inside cellsToAdd.
			List<Vector3> localCells = Cells;
			for(int i = 0; i< cellsToAdd.Count; i++)
			{
				if (!Cells.Contains(cellsToAdd[i]))
                {
					localCells.Add(cellsToAdd[i]);
                }
			}
            // Reassigning the same list is what rebuilds _protoCells.
            Cells = localCells;
		}

		public void RemoveCells(List<Vector3> cellsToRemove)
		{
			List<Vector3> localCells = Cells;
			for(int i = 0; i< cellsToRemove.Count; i++)
            {
                // List.Remove drops only the first equal entry and ignores cells that are not
                // present.
                localCells.Remove(cellsToRemove[i]);
            }
            Cells = localCells;
		}


		/// <summary>
		/// Returns shapeWidth*shapeHeight cells, x outer and y inner, starting at the grid indexes
		/// of worldPosition shifted by the offsets; e.g. start (5,7), width 2, height 1 gives
		/// (5,7),(6,7). A width or height of 0 or less gives an empty list.
		/// </summary>
		public static List<Vector3> MakeBlockingBuildingCells(UnityEngine.Vector3 worldPosition,
            int shapeWidth = 1, int shapeHeight = 1, int offsetX = 0, int offsetY = 0
		)
		{
			Vector3 startCell = GridUtils.Calculate2DIndexes(worldPosition);
			
            var newBlockingRectangle = new List<Vector3>();
            for (int x = 0; x < shapeWidth; x++)
            {
                for (int y = 0; y < shapeHeight; y++)
                {
                    double lhsX = startCell.X + x + offsetX;
                    double lhsY = startCell.Y + y + offsetY;
                    newBlockingRectangle.Add(new Vector3(lhsX, lhsY, 0));
                }
            }
            return newBlockingRectangle;
		
        }

        public static List<Vector3> MakeBlockingBuildingCells(Vector3 firstCorner,Vector3 secondCorner)
        {
            var newBlockingRectangle = new List<Vector3>();

            // Corners are ordered per axis and truncated to int, and the range is half-open:
            // corners (2,3) and (4,1) give (2,1),(2,2),(3,1),(3,2), while corners that share an X
            // or a Y give no cells.
            int x0 = (int) (firstCorner.X < secondCorner.X ? firstCorner.X : secondCorner.X);
            int x1 = (int) (firstCorner.X > secondCorner.X ? firstCorner.X : secondCorner.X);
            int y0 = (int) (firstCorner.Y < secondCorner.Y ? firstCorner.Y : secondCorner.Y);
            int y1 = (int) (firstCorner.Y > secondCorner.Y ? firstCorner.Y : secondCorner.Y);

            for (int x = x0; x < x1; x++)
            {
                for (int y = y0; y < y1; y++)
                {
                    newBlockingRectangle.Add(new Vector3(x, y, 0));
                }
            }
            return newBlockingRectangle;
        }
		
	}
}
