using System;
using UnityEngine;

/// <summary>
/// Both overloads pair a GUI transform with a world transform; the three-argument form also takes a
/// world-space offset.
/// </summary>
public interface IProjectionService
{
  event EventHandler<ProjectionServiceEventArgs> OnAddGuiProjectionToIsometricObject;

  /// <summary>
  /// Defines a relation between a GuiCenter object and a regular one for GameObject Pools.
  /// Used for perfect binding and overlaying gui elements over game objects.
  /// </summary>
  void AddGuiProjectionToIsometricObject(
    Transform guiObject,
    Transform worldObject);

  /// <summary>
  /// Defines a relation between two game objects for GameObject Pools.
  /// Used for perfect binding and overlaying gui elements over game objects.
  /// </summary>
  /// <param name="guiObject">Display object</param>
  /// <param name="worldObject">Displayed object</param>
  /// <param name="offset">World offset</param>
  void AddGuiProjectionToIsometricObject(
    Transform guiObject,
    Transform worldObject,
    Vector3 offset);
}
