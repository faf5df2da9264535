/// <summary>
/// Has a single event kind, LEVEL_CHANGED, which is also the zero value.
/// </summary>
public enum UserVOEventType
{
  LEVEL_CHANGED
}
