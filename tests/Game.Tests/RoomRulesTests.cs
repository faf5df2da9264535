/*
 * Checks AStarPathfinder directly on an 8×8 MovementMask with a Manhattan heuristic, by counting
 * the cells of the path it returns.
 */
using UnityEngine;
using Xunit;
using Zallanex.DataLayer.Amf;
using Zallanex.Infrastructure;

namespace Game.Tests
{
    // The rules a room's walking rests on: the A* pathfinder over the cells of the room's movement mask.
    public class RoomRulesTests
    {
        /// <summary>
        /// Builds a fully walkable 8×8 mask, then clears fills for each given cell; the coordinates
        /// are truncated to ints and must lie within 0 to 7.
        /// </summary>
        static AStarPathfinder Pathfinder(params Vector2[] blocked)
        {
            var mask = new MovementMask { subdivs = 8, fills = new bool[8, 8] };
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    mask.fills[x, y] = true;
                }
            }
            foreach (var cell in blocked)
            {
                mask.fills[(int)cell.x, (int)cell.y] = false;
            }
            return new AStarPathfinder { Heuristic = new ManhattanHeuristic(10f), Location = mask };
        }

        [Fact]
        public void PathGoesAroundABlockedCell()
        {
            // GetLength counts both ends: (2,2) to (4,2) is 3 cells in a line, and with (3,2)
            // blocked the detour through the next row makes 5.
            Assert.Equal(3, Pathfinder().GetPath(new Vector2(2, 2), new Vector2(4, 2)).GetLength());
            Assert.Equal(5, Pathfinder(new Vector2(3, 2)).GetPath(new Vector2(2, 2), new Vector2(4, 2)).GetLength());
        }

        [Fact]
        public void EnclosedCellIsNeverReachedThePathStopsAtTheNearestReachableOne()
        {
            var walls = new[] { new Vector2(5, 6), new Vector2(7, 6), new Vector2(6, 5), new Vector2(6, 7) };
            // (6, 2) (6, 3) (6, 4): two cells short of (6, 6), behind its walls
            Assert.Equal(3, Pathfinder(walls).GetPath(new Vector2(6, 2), new Vector2(6, 6)).GetLength());
        }
    }
}
