using UnityEngine;

/// <summary>
/// Projection service event args.
/// Used to grab user input events.
/// Contains user interaction objects, including:
/// 
/// MainGui.Layout.Background – gui object, user can interact with.[Transform]
/// World.Room.Background – isometric object, user can interact with [Transform]
/// World.Room.Background.Offset – distance between Background and Background.Offset, needed to calculate serverside x,y [Vector3]
/// </summary>
public class ProjectionServiceEventArgs : System.EventArgs
{
    public ProjectionServiceEventArgs()
    {
    }

    #region Properties
    /// <summary>
    /// All three setters are public, and the values stay null or a zero vector until the raiser or
    /// a handler assigns them.
    /// </summary>
    public Transform GuiObject { get; set; }
    public Transform IsometricObject { get; set; }
    public Vector3 Offset { get; set; }
    #endregion
}
