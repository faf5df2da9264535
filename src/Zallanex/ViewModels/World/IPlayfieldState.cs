/*
 * Disposable playfield state with a fixed type, a settable int id, and a camera controller.
 */
using System;

namespace Zallanex.ViewModels.World
{
  public interface IPlayfieldState : IDisposable
  {
    PlayfieldStateType Type { get; }

    Int32 PlayfieldId { get; set; }

    ICameraController CameraController { get; }
  }
}
