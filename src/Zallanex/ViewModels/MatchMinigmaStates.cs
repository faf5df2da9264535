/*
 * Five states numbered 0 to 4. Four aliases share those values; for example, FirstWelcomeDialog
 * equals None.
 */
namespace Zallanex.ViewModels
{
  public enum MatchMinigmaStates
  {
    Cheerleder = 0,
    BreakTime = 1,
    Finish = 2,
    Match = 3,
    None = 4,
    CheerleaderStart = Cheerleder,
    MatchBreak = BreakTime,
    MatchEnd = Finish,
    FirstWelcomeDialog = None
  }
}
