/*
 * Creates floating reward-drop, resource-spent and item-drop indicators from a Vector3 origin. The
 * FromWorldCoords variants take the origin in world coordinates. ScreenRect exposes a screen
 * rectangle.
 */
using System;
using Zallanex.DataLayer.GeneratedAmf;
using UnityEngine;

namespace Zallanex.Infrastructure
{
  public interface IFloatersService
  {
    Rect ScreenRect { get; }

    void CreateRewardDrop(Vector3 origin, Stats stat, Int32 amount);

    void CreateResourceSpent(Vector3 origin, Stats stat, Int32 amount);

    void CreateRewardDropFromWorldCoords(Vector3 origin, Stats stat, Int32 amount);

    void CreateResourceSpentFromWorldCoords(Vector3 origin, Stats stat, Int32 amount);

    void CreateItemDrop(Vector3 origin, Items item);
  }
}
