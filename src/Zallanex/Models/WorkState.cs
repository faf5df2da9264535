/*
 * Six work states, from Undefined at zero through Disabled at five.
 */
namespace Zallanex.Models
{
  public enum WorkState
  {
    Undefined = 0,
    Ready = 1,
    Working = 2,
    Complete = 3,
    Cooldown = 4,
    Disabled = 5
  }
}
