/*
 * Five player actions numbered 1 to 5. No member has the value zero, so the default is unnamed.
 */
namespace Zallanex.Models
{
  public enum PlayerActionType
  {
    Wallit = 1,
    Bag = 2,
    Learn = 3,
    Map = 4,
    Present = 5
  }
}
