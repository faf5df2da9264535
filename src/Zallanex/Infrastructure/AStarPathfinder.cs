/*
 * Finds a four-way path over the true cells of the mask's fills grid with A*, costing steps and
 * estimates through the injected heuristic. Cells are flat indices x * height + y, and each search
 * keeps per-cell cost, estimate, parent and open/closed arrays, with a plain list as the open set
 * scanned for the lowest cost plus estimate. The reached cell with the lowest estimate is tracked,
 * so an unreachable goal still gives a path to the nearest reached cell, start first.
 */
using System.Collections.Generic;
using Zallanex.DataLayer.Amf;
using Ninject;
using UnityEngine;

namespace Zallanex.Infrastructure
{
  /// <summary>A* over the walkable cells of the room's movement mask, four neighbours a cell.</summary>
  public class AStarPathfinder : IPathfinder
  {
    /// <summary>
    /// Offsets of the four neighbours: right, left, up and down, with no diagonals.
    /// </summary>
    static readonly int[] stepX_ = { 1, -1, 0, 0 };
    static readonly int[] stepY_ = { 0, 0, 1, -1 };

    [Inject]
    public IPathHeuristic Heuristic
    {
      get;
      set;
    }

    public MovementMask Location
    {
      get;
      set;
    }

    /// <summary>
    /// Gets a path from (x1,y1) to (x2,y2): the start cell first. Where the end can't be reached,
    /// the path leads to the reachable cell closest to it.
    ///</summary>
    public PathData GetPath(Vector2 from, Vector2 to)
    {
      var path = new List<Vector2>();
      if (Location == null || Location.fills == null || Location.fills.Length == 0)
      {
        // no mask: nothing stands in the way
        path.Add(from);
        path.Add(to);
        return new PathData(path);
      }

      var fills = Location.fills;
      int width = fills.GetLength(0), height = fills.GetLength(1);
      // Both ends are rounded and clamped into the grid, so an off-mask point maps to the nearest
      // edge cell; the start is not checked for being walkable.
      int start = ToIndex_(from, width, height);
      int goal = ToIndex_(to, width, height);
      var goalCell = ToCell_(goal, height);

      var cost = new float[width * height];
      var estimate = new float[width * height];
      var parent = new int[width * height];
      var state = new byte[width * height]; // 0 - unseen, 1 - open, 2 - closed
      var open = new List<int>();

      cost[start] = 0;
      estimate[start] = Heuristic.EstimateCost(ToCell_(start, height), goalCell);
      parent[start] = -1;
      state[start] = 1;
      open.Add(start);
      int closest = start;

      while (open.Count > 0)
      {
        int at = 0;
        for (int i = 1; i < open.Count; i++)
        {
          float f = cost[open[i]] + estimate[open[i]], best = cost[open[at]] + estimate[open[at]];
          // Ties on cost plus estimate go to the cell with the smaller estimate, which keeps the
          // search heading toward the goal.
          if (f < best || (f == best && estimate[open[i]] < estimate[open[at]]))
          {
            at = i;
          }
        }
        int current = open[at];
        open.RemoveAt(at);
        state[current] = 2;

        // Example: with a walled-off goal, a reached cell of estimate 2 replaces one of 3, and on
        // equal estimates the cheaper one to reach wins.
        if (estimate[current] < estimate[closest] || (estimate[current] == estimate[closest] && cost[current] < cost[closest]))
        {
          closest = current;
        }
        if (current == goal)
        {
          break;
        }

        var cell = ToCell_(current, height);
        for (int k = 0; k < stepX_.Length; k++)
        {
          int x = (int)cell.x + stepX_[k], y = (int)cell.y + stepY_[k];
          if (x < 0 || y < 0 || x >= width || y >= height || !fills[x, y])
          {
            continue;
          }
          // Same layout as ToIndex_: with height 10, cell (3, 4) is index 34.
          int next = x * height + y;
          if (state[next] == 2)
          {
            continue;
          }
          var nextCell = new Vector2(x, y);
          float nextCost = cost[current] + Heuristic.NeighborDistance(cell, nextCell);
          if (state[next] == 0 || nextCost < cost[next])
          {
            cost[next] = nextCost;
            estimate[next] = Heuristic.EstimateCost(nextCell, goalCell);
            parent[next] = current;
            if (state[next] == 0)
            {
              state[next] = 1;
              open.Add(next);
            }
          }
        }
      }

      // Walks the parents back from the chosen cell to the start, whose parent is -1, and then
      // reverses the list so it begins at the start.
      for (int i = closest; i != -1; i = parent[i])
      {
        path.Add(ToCell_(i, height));
      }
      path.Reverse();
      return new PathData(path);
    }

    static int ToIndex_(Vector2 cell, int width, int height)
    {
      int x = Mathf.Clamp(Mathf.RoundToInt(cell.x), 0, width - 1);
      int y = Mathf.Clamp(Mathf.RoundToInt(cell.y), 0, height - 1);
      return x * height + y;
    }

    static Vector2 ToCell_(int index, int height)
    {
      return new Vector2(index / height, index % height);
    }
  }
}
