/*
 * Two bubble directions; Left is zero and therefore the default.
 */
namespace Zallanex.ViewModels
{
  public enum BubbleDirection
  {
    Left = 0,
    Right = 1
  }
}
