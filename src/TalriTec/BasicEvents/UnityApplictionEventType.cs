/*
 * Two application event kinds: quitting the application and a change of focus.
 */
namespace TalriTec.BasicEvents
{
  public enum UnityApplictionEventType
  {
    ApplicationQuit,
    ApplicationFocus
  }
}
