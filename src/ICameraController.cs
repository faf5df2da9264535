/*
 * Sets the camera position directly or tweens it, with an optional completion callback.
 */
using System;
using UnityEngine;

public interface ICameraController : IDisposable
{
#region Public Methods

  void SetCameraPosition(Vector3 pos);
  
  void TweenCameraTo(GameObject pos, Action onComplete = null);
#endregion
}
