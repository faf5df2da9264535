/// <summary>
/// Has a single member, Logic, with the explicit value 13. No member is zero.
/// </summary>
public enum UnityLayer
{
  Logic = 13
}
