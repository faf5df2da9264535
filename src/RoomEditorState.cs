/// <summary>
/// Five room editor modes; Visual is zero, so it is the default.
/// </summary>
public enum RoomEditorMode
{
  Visual,
  Mask,
  NPC,
  CameraBorder,
  Job
}
