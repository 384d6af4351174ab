/*
 * Holds a fixed grid of cells as nested dictionaries. The outer key runs from 0 to width-1 and the
 * inner key from 0 to height-1. Every slot starts as null, which reads treat as empty. Shift moves
 * cells one step with wrap-around and hands back the elements that wrapped. Left and Right move
 * whole outer entries, while Top and Bottom move cells inside each entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Arch.Common
{
    public class Table<T> where T : class
    {
        /// <summary>
        /// Right and Left raise and lower the outer key; Top and Bottom raise and lower the inner
        /// key.
        /// </summary>
        public enum MovingDirection
        {
            None,
            Left,
            Top,
            Right,
            Bottom
        }
        /// <summary>
        /// Width of the grid
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Height of the grid
        /// </summary>
        public int Height { get; private set; }

        /// <summary>
        /// Indicates there is any cell on the grid
        /// </summary>
        public bool HasContent { get; private set; }

        /// <summary>
        /// The outer key is the row argument of HasCell and Insert. GetCol returns one outer entry,
        /// and GetRow gathers one inner index across all of them.
        /// </summary>
        private Dictionary<int, Dictionary<int, T>> _cells;

        /// <summary>
        /// A negative width throws from the Dictionary capacity constructor; a zero width leaves
        /// the grid with no entries.
        /// </summary>
        public Table(int width, int height)
        {
            this.Width = width;
            this.Height = height;

            this._cells = new Dictionary<int, Dictionary<int, T>>(width);

            for (int rowIndex = 0; rowIndex < width; rowIndex++)
            {
                this._cells[rowIndex] = new Dictionary<int, T>(height);
                for (int colIndex = 0; colIndex < height; colIndex++)
                    this._cells[rowIndex].Add(colIndex, null);
            }

            this.HasContent = false;
        }

        /// <summary>
        /// Returns indicating there is a non-empty cell at the passed coordinates
        /// </summary>
        public bool HasCell(int row, int col)
        {
            // A stored null counts as absent, so empty slots and out-of-range coordinates both
            // give false.
            bool hasCell = this._cells.ContainsKey(row);

            if (hasCell)
                hasCell = hasCell && this._cells[row].ContainsKey(col) && this._cells[row][col] != null;

            return hasCell;
        }

        /// <summary>
        /// Components are cast to int, which truncates toward zero: (1.9, -0.5) reads slot (1, 0).
        /// </summary>
        public bool HasCell(Vector2 newPosition)
        {
            return this.HasCell((int)newPosition.x, (int)newPosition.y);
        }

        /// <summary>
        /// Returns the cell for this cell coordinates
        /// </summary>
        public T Get(Assets.Common.Vector2_Proto coordinates)
        {
            T cell = null;
            TryGetValue((int)coordinates.X, (int)coordinates.Y, out cell);
            return cell;
        }

        public T Get(Vector2 coordinates)
        {
            T cell = null;
            TryGetValue((int)coordinates.x, (int)coordinates.y, out cell);
            return cell;
        }

        /// <summary>
        /// Returns the cell for this cell coordinates
        /// </summary>
        public bool TryGetValue(int row, int col, out T cell)
        {
            bool hasCell = this.HasCell(row, col);

            cell = (hasCell ? this._cells[row][col] : null);

            return hasCell;
        }

        /// <summary>
        /// Returns the rows of the table which index is the passed one
        /// </summary>
        public List<T> GetRow(int index)
        {
            List<T> row = new List<T>();
            // Assumes the outer keys are exactly 0 to count-1, which the constructor and both
            // shifts keep. A missing inner index adds null, so the list has one entry per outer
            // key.
            int colsCount = this._cells.Values.Count;

            for (int i = 0; i < colsCount; i++)
            {
                T value = null;
                this._cells[i].TryGetValue(index, out value);
                row.Add(value);
            }
            return row;
        }

        /// <summary>
        /// Returns the cols of the grid which index is the passed one
        /// </summary>
        public List<T> GetCol(int index)
        {
            // Returns null when the outer key is absent. Otherwise the values come in dictionary
            // enumeration order, which is not guaranteed to follow the inner index, notably after
            // Top or Bottom.
            List<T> col = null;

            if (this._cells.ContainsKey(index))
                col = this._cells[index].Values.ToList();

            return col;
        }

        /// <summary>
        /// Inserts a new value to the grid
        /// </summary>
        public void Insert(int row, int col, T item)
        {
            // Non-negative coordinates outside the grid write nothing; HasContent goes back to
            // false only through Clear.
            if (row >= 0 && col >= 0)
            {
                if (this._cells.ContainsKey(row) && this._cells[row].ContainsKey(col))
                    this._cells[row][col] = item;

                if (!this.HasContent)
                    this.HasContent = true;
            }
            else
            {
                UnityEngine.Debug.LogError("Trying to insert nagative indexed value (" + row + "," + col + ")");
            }
        }

        /// <summary>
        /// Shifts all cells cyclically by one step in the passed direction
        /// </summary>
        public void Shift(MovingDirection direction, out List<T> sideShiftedElements)
        {
            // Stays null for None; each real direction supplies a new list.
            sideShiftedElements = null;

            switch (direction)
            {
                case MovingDirection.Left:
                    {
                        this.ShiftHorisontal(false, out sideShiftedElements);
                        break;
                    }
                case MovingDirection.Top:
                    {
                        this.ShiftVertical(true, out sideShiftedElements);
                        break;
                    }
                case MovingDirection.Right:
                    {
                        this.ShiftHorisontal(true, out sideShiftedElements);
                        break;
                    }
                case MovingDirection.Bottom:
                    {
                        this.ShiftVertical(false, out sideShiftedElements);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Sorting ascending for right and descending for left puts the wrapping entry last.
        /// Example with keys 0,1,2: right maps 0→1 and 1→2 and wraps 2 to keys[0] = 0; left maps
        /// 2→1 and 1→0 and wraps 0 to 2.
        /// </summary>
        private void ShiftHorisontal(bool isRight, out List<T> sideMovedElements)
        {
            int orientation = isRight ? 1 : -1;
            int step = 1;
            var shiftedCells = new Dictionary<int, Dictionary<int, T>>();
            sideMovedElements = new List<T>();

            var keys = this._cells.Keys.ToList();
            keys.Sort((x, y) => x.CompareTo(y) * orientation);

            for (int col = 0; col < keys.Count; col++)
            {
                var value = keys[col];

                var maxColNumber = keys.Count - 1;
                if (col == maxColNumber)
                {
                    shiftedCells.Add(keys[0], this._cells[value]);
                    // The wrapped entry's inner dictionary is moved as is, while the reported list
                    // is a copy of its values.
                    sideMovedElements = this._cells[value].Values.ToList();
                }
                else
                {
                    shiftedCells.Add(value + orientation * step, this._cells[value]);
                }
            }

            this._cells.Clear();

            this._cells = shiftedCells;
        }

        /// <summary>
        /// Applies the same wrap inside each outer entry and builds new inner dictionaries: Top
        /// maps inner keys 0→1, 1→2, 2→0, and Bottom maps 2→1, 1→0, 0→2. One wrapped cell per outer
        /// entry is reported, nulls included.
        /// </summary>
        private void ShiftVertical(bool isTop, out List<T> sideMovedElements)
        {
            int orientation = isTop ? 1 : -1;

            int step = 1;
            var shiftedCells = new Dictionary<int, Dictionary<int, T>>();
            sideMovedElements = new List<T>();

            for (int i = 0; i < this._cells.Count; i++)
            {
                int key = this._cells.ElementAt(i).Key;
                Dictionary<int, T> value = this._cells.ElementAt(i).Value;

                shiftedCells.Add(key, new Dictionary<int, T>());
                var keys = value.Keys.ToList();
                keys.Sort((x, y) => x.CompareTo(y) * orientation);

                for (int j = 0; j < keys.Count; j++)
                {
                    var val = keys[j];

                    var maxRowNumber = keys.Count - 1;
                    if (j == maxRowNumber)
                    {
                        shiftedCells[key].Add(keys[0], this._cells[key][val]);
                        sideMovedElements.Add(this._cells[key][val]);
                    }
                    else
                    {
                        shiftedCells[key].Add(val + orientation * step, this._cells[key][val]);
                    }
                }
            }
            this._cells.Clear();

            this._cells = shiftedCells;
        }

        /// <summary>
        /// Clears the grid instance
        /// </summary>
        public void Clear()
        {
            // Width and Height keep their values, but _cells becomes null, so every member that
            // reads cells throws a NullReferenceException afterwards.
            if (this._cells != null)
            {
                this._cells.Clear();
                this._cells = null;
                this.HasContent = false;
            }
        }
    }
}
