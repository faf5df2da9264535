/// <summary>
/// Order of the room editor's mode toggles (ActiveGUIControl.identifier of an EditorState toggle)
/// </summary>
public enum EditorModeIndex
{
    /// <summary>
    /// Members follow the toggle order, so reordering them changes which toggle each value maps to.
    /// </summary>
    Visual,
    Mask,
    CameraBorder,
    Job
}
