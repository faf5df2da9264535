/*
 * Carries a quest id in a public field, set by the constructor, as the payload of QuestAbortEvent.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class QuestAbortEventArgs
    {
        public int m_iQuestId;
        public QuestAbortEventArgs(int iQuestId)
        {
            this.m_iQuestId = iQuestId;
        }
    }

    public class QuestAbortEvent : CompositeEvent<QuestAbortEventArgs>
    {
    }
}
