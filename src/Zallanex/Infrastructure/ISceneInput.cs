/*
 * Pointer input contract. Five Process methods take Unity EventSystems data: axis data for moves,
 * and pointer data for drag, click, down and up. Five matching events carry AxisEventArgs or
 * PointerEventArgs. A settable PhysicsRaycaster is exposed as SceneRaycaster.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Infrastructure
{
  public interface ISceneInput
  {
    event EventHandler<AxisEventArgs> PointerMove;

    event EventHandler<PointerEventArgs> PointerClick;

    event EventHandler<PointerEventArgs> PointerDown;

    event EventHandler<PointerEventArgs> PointerUp;

    event EventHandler<PointerEventArgs> PointerDrag;

    void ProcessPointerMove(AxisEventData args);

    void ProcessPointerDrag(PointerEventData args);

    void ProcessPointerClick(PointerEventData args);

    void ProcessPointerDown(PointerEventData args);

    void ProcessPointerUp(PointerEventData args);

    PhysicsRaycaster SceneRaycaster { get; set; }
  }
}
