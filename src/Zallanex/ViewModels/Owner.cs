/*
 * Bot is an alias of Enemy, so both have the value 1. None is zero.
 */
namespace Zallanex.ViewModels
{
  public enum Owner
  {
    None = 0,
    Enemy = 1,
    Player = 2,
    Bot = Enemy
  }
}
