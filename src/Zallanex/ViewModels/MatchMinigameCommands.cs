/*
 * PlayerLose is an alias of Next, so both have the value 2.
 */
namespace Zallanex.ViewModels
{
  public enum MatchMinigameCommands
  {
    Cheerleader = 0,
    Restart = 1,
    Next = 2,
    PlayerLose = Next
  }
}
