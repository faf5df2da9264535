/// <summary>
/// Nine screen positions listed row by row, from upper to lower.
/// </summary>
public enum ScreenPosition
{
  UpperLeft,
  UpperMiddle,
  UpperRight,
  Left,
  Middle,
  Right,
  LowerLeft,
  LowerMiddle,
  LowerRight
}
