using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using Zallanex.ViewModels;

namespace Zallanex.DataLayer.Amf
{
  /// <summary>A path of cells, from the start cell to the end, that an actor walks one cell at a time.</summary>
  public class PathData
  {
    /// <summary>
    /// Needs at least one cell; FollowPath moves to cell 0 first.
    /// </summary>
    List<Vector2> cells_;
    int next_;
    bool stopRequested_;
    IsometricActor actor_;

    public PathData(List<Vector2> cells)
    {
      cells_ = cells;
    }

    // raised once the actor stands on the last cell, or on the cell it was walking to when stopped (Cancelled).
    public event EventHandler<AsyncCompletedEventArgs> PathComplete;

    public bool Complete
    {
      get;
      private set;
    }

    public int GetLength()
    {
      return cells_.Count;
    }

    public void FollowPath(IsometricActor actor)
    {
      actor_ = actor;
      // Cell 0 is being walked to, so the next step is cell 1.
      next_ = 1;
      actor_.MovementComplete += HandleMovementComplete_;
      actor_.MoveTo(cells_[0]);
    }

    public void StopWalking()
    {
      // Only sets a flag: the current step finishes, then PathComplete is raised with Cancelled
      // true.
      stopRequested_ = true;
    }

    void HandleMovementComplete_(object sender, MovementCompleteEventArgs e)
    {
      // Each finished move starts the next. A 3-cell path moves to cells 0, 1 and 2, then
      // completes on the third movement.
      if (!stopRequested_ && next_ < cells_.Count)
      {
        actor_.MoveTo(cells_[next_++]);
        return;
      }
      // Unsubscribed before raising, so a later FollowPath on this actor does not double the
      // handler.
      actor_.MovementComplete -= HandleMovementComplete_;
      Complete = true;
      if (PathComplete != null)
      {
        // Cancelled is whether a stop was requested; there is never an error.
        PathComplete(this, new AsyncCompletedEventArgs(null, stopRequested_, null));
      }
    }
  }
}
