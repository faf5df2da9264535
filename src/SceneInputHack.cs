/*
 * Routes scene pointer input through a PhysicsRaycaster. Click, down, up and drag follow the same
 * sequence: return early if no raycaster is set, raycast into a new list, pass the unchanged event
 * data to every hit object through Unity's ExecuteEvents, then raise the matching C# event with
 * that same hit list. Move does no raycasting and reports no hits. FindClosestRaycast lets a
 * subscriber pick the nearest entry from the list it receives.
 */
using System;
using Zallanex.Infrastructure;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class SceneInputHack : ISceneInput {
    /// <summary>
    /// Must be assigned before scene input has any effect; while it is null, click, down, up and
    /// drag return at once and no event is raised.
    /// </summary>
    public PhysicsRaycaster SceneRaycaster { get; set; }
    public EventSystem eventSystem;

    #region ISceneInput impl

    public event EventHandler<AxisEventArgs> PointerMove;

    public event EventHandler<PointerEventArgs> PointerClick;
    public event EventHandler<PointerEventArgs> PointerDown;
    public event EventHandler<PointerEventArgs> PointerUp;
    public event EventHandler<PointerEventArgs> PointerDrag;

    public void ProcessPointerDrag(PointerEventData eventData) {
        if (SceneRaycaster == null)
            return;

        var castedList = new List<RaycastResult>();

        // A fresh list for each call keeps hits from an earlier pointer event out of this one.
        SceneRaycaster.Raycast(eventData, castedList);
        
        foreach (RaycastResult result in castedList) {
            // Every hit gets the drag callback, not only the nearest, in the order the raycaster
            // returned them.
            ExecuteEvents.Execute(result.gameObject, eventData, ExecuteEvents.dragHandler);
        }

        // Subscribers receive the same hit list that was dispatched to, possibly empty, so they
        // can choose a target with FindClosestRaycast.
        if (PointerDrag != null)
            PointerDrag(this, new PointerEventArgs(eventData, castedList));
    }


    public void ProcessPointerMove(AxisEventData eventData) {

        // PointerMove handlers get null instead of a hit list and must not iterate it.
        if (PointerMove != null)
            PointerMove(this, new AxisEventArgs(eventData, null));
    }

    public void ProcessPointerClick(PointerEventData eventData)
    {
        if (SceneRaycaster == null)
            return;
        
        var castedList = new List<RaycastResult>();

        SceneRaycaster.Raycast(eventData, castedList);

        foreach (RaycastResult result in castedList) {
            ExecuteEvents.Execute(result.gameObject, eventData, ExecuteEvents.pointerClickHandler);
        }

        if (PointerClick != null)
            PointerClick(this, new PointerEventArgs(eventData, castedList));
    }
    #endregion


    /// <summary>
    /// Linear scan for the smallest distance; throws on null or empty input, so callers must check
    /// the count first. Only a strictly greater current distance is replaced, so ties keep the
    /// earlier entry: distances 4, 2, 2 return index 1.
    /// </summary>
    public static RaycastResult FindClosestRaycast(List<RaycastResult> results) {
        if (results == null || results.Count == 0)
            throw new InvalidOperationException("results empty");

        RaycastResult leastDistant = results[0];
        for (int i = 1; i < results.Count; ++i) {
            RaycastResult next = results[i];
            if (leastDistant.distance > next.distance)
                leastDistant = next;
        }

        return leastDistant;
    }

    public void ProcessPointerDown(PointerEventData eventData) {
        if (SceneRaycaster == null)
            return;
        
        var castedList = new List<RaycastResult>();

        SceneRaycaster.Raycast(eventData, castedList);
        foreach (RaycastResult result in castedList) {
            ExecuteEvents.Execute(result.gameObject, eventData, ExecuteEvents.pointerDownHandler);
        }

        if (PointerDown != null)
            PointerDown(this, new PointerEventArgs(eventData, castedList));
    }

    public void ProcessPointerUp(PointerEventData eventData) {
        if (SceneRaycaster == null)
            return;
        
        var castedList = new List<RaycastResult>();

        SceneRaycaster.Raycast(eventData, castedList);
        foreach (RaycastResult result in castedList) {
            ExecuteEvents.Execute(result.gameObject, eventData, ExecuteEvents.pointerUpHandler);
        }

        if (PointerUp != null)
            PointerUp(this, new PointerEventArgs(eventData, castedList));
    }
}
