/*
 * Holds a set of shared CompositeCommand instances in static fields, each created once when the
 * type initializes. Every caller that reads a field reaches the same object.
 */
using TalriTec.Interactive;

/// <summary>
/// Defines commands available globally
/// </summary>
public static class GlobalCommands
{
    /// <summary>
    /// The fields are not readonly, so assigning a new command to one replaces it for every later
    /// reader.
    /// </summary>
    public static CompositeCommand SetDataUrl = new CompositeCommand();

    /// <summary> Toggle videos </summary>
    public static CompositeCommand ToggleVideos = new CompositeCommand();

    /// <summary> Is cinematic mode </summary>
    public static CompositeCommand EnableCinematicMode = new CompositeCommand();

    public static CompositeCommand DropAllQuestsDebugCommand = new CompositeCommand();
    
    public static CompositeCommand ShowMap = new CompositeCommand();
    public static CompositeCommand ShowRoom = new CompositeCommand();
    public static CompositeCommand BackToMap = new CompositeCommand();
    public static CompositeCommand PlayComics = new CompositeCommand();
    public static CompositeCommand ChangePlayfieldState = new CompositeCommand();
    public static CompositeCommand ShowMatch = new CompositeCommand();
    public static CompositeCommand ShowCheerleader = new CompositeCommand();
}
