/*
 * Runs a breadth-first search from the start cell, recording each cell's predecessor, then
 * rebuilds the path by walking those links back from the goal. Both result properties are reset
 * when a search begins and are final only once the callback runs, so two overlapping searches on
 * one instance would share them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Поиск пути персонажа по клеткам сетки (соседи по X и Y) среди доступных клеток.
    /// Ищет по частям, чтобы не останавливать кадр; по окончании вызывает callback.
    /// </summary>
    public class PathFinder
    {
        // клеток, проверяемых за один кадр
        private const int CellsPerFrame = 200;

        // путь от старта (не включая его) до цели, или null если цель недостижима
        public List<Vector3> LastFoundPath { get; private set; }

        // ближайшая к цели из достижимых клеток
        public Vector3 ClosestToGoalPoint { get; private set; }

        public IEnumerator FindPathCoroutine(Vector3 start, Vector3 goal, List<Vector3> availablePlaces, Action callback)
        {
            LastFoundPath = null;
            ClosestToGoalPoint = start;

            // Available places are snapped to whole cells so they match the rounded neighbours;
            // the start cell itself need not be in the list.
            var available = new HashSet<Vector3>();
            if (availablePlaces != null)
            {
                for (int i = 0; i < availablePlaces.Count; i++)
                {
                    available.Add(Cell(availablePlaces[i]));
                }
            }

            Vector3 startCell = Cell(start);
            Vector3 goalCell = Cell(goal);

            var cameFrom = new Dictionary<Vector3, Vector3>();
            var queue = new Queue<Vector3>();
            queue.Enqueue(startCell);
            // The start maps to null, which marks the end of the back-walk.
            cameFrom.Add(startCell, null);

            // Manhattan distance; the start counts as closest until a nearer reachable cell is
            // seen.
            double closestDistance = Distance(startCell, goalCell);
            int checkedInThisFrame = 0;
            // When start equals goal the search is skipped and the path is empty.
            bool found = startCell == goalCell;

            while (!found && queue.Count > 0)
            {
                Vector3 current = queue.Dequeue();

                Vector3[] neighbours =
                {
                    new Vector3(current.X + 1, current.Y, 0),
                    new Vector3(current.X - 1, current.Y, 0),
                    new Vector3(current.X, current.Y + 1, 0),
                    new Vector3(current.X, current.Y - 1, 0)
                };

                for (int i = 0; i < neighbours.Length && !found; i++)
                {
                    Vector3 next = neighbours[i];
                    // Visited and unavailable cells are skipped; cameFrom doubles as the visited
                    // set.
                    if (cameFrom.ContainsKey(next) || !available.Contains(next)) continue;

                    cameFrom.Add(next, current);
                    queue.Enqueue(next);

                    double distance = Distance(next, goalCell);
                    if (distance < closestDistance)
                    {
                        closestDistance = distance;
                        ClosestToGoalPoint = next;
                    }

                    // The search stops as soon as the goal is first enqueued; breadth-first order
                    // makes this a shortest path in steps.
                    found = next == goalCell;
                }

                // Counts dequeued cells, not neighbours; after every 200 the coroutine yields for
                // one frame.
                checkedInThisFrame++;
                if (checkedInThisFrame >= CellsPerFrame)
                {
                    checkedInThisFrame = 0;
                    yield return null;
                }
            }

            if (found)
            {
                ClosestToGoalPoint = goalCell;
                var path = new List<Vector3>();
                Vector3 step = goalCell;
                // Walks back from the goal, leaving out the start, then reverses; e.g. start (0,0)
                // and goal (2,0) give (1,0),(2,0).
                while (step != null && step != startCell)
                {
                    path.Add(step);
                    step = cameFrom[step];
                }
                path.Reverse();
                LastFoundPath = path;
            }

            if (callback != null)
            {
                callback();
            }
        }

        private static Vector3 Cell(Vector3 position)
        {
            // Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            return new Vector3(Math.Round(position.X), Math.Round(position.Y), 0);
        }

        private static double Distance(Vector3 a, Vector3 b)
        {
            return Math.Abs(a.X - b.X) + Math.Abs(a.Y - b.Y);
        }
    }
}
