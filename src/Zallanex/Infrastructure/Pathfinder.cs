using System.Linq;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.Amf;
using Zallanex.Models;
using UnityEngine;

namespace Zallanex.Infrastructure
{
  public interface IPathfinder
  {
    /// <summary>
    /// The AStarPathfinder shown treats a null or empty mask as unobstructed.
    /// </summary>
    MovementMask Location
    {
      get;
      set;
    }

    /// <summary>
    /// Gets a path from (x1,y1) to (x2,y2).
    ///</summary>
    PathData GetPath(Vector2 from, Vector2 to);
  }
}
