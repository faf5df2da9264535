/*
 * Four directions numbered counter-clockwise, starting from Up at zero.
 */
namespace Zallanex.ViewModels
{
  public enum Directions
  {
    Up = 0,
    Left = 1,
    Down = 2,
    Right = 3
  }
}
