/// <summary>
/// NEW is zero, so a default-initialized value reads as NEW.
/// </summary>
public enum ValueObjectEventType
{
  // Called when async object creation is complete. Callback is bound in constructor
  NEW,
  // Called each time object is Updated. Callback is bound in class definition.
  UPDATED,
  // Called before a ValueObjectInterface gets removed. Callback is bound in the constructor.
  REMOVED,
  // This is not supposed to be used as callback but rather for stats.
  ADDED,
}
