/*
 * Six quest states numbered 0 to 5; eQS_UNDEFINED is zero and the default.
 */
namespace Zallanex.Models
{
  public enum EQuestState
  {
    eQS_UNDEFINED = 0,
    eQS_START = 1,
    eQS_DOING = 2,
    eQS_ABORT = 3,
    eQS_COMPLETE = 4,
    eQS_END = 5
  }
}
