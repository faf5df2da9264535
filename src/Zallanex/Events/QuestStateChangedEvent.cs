/*
 * Payload of QuestStateChangedEvent: a Quests reference that only the constructor can set, since
 * its setter is private.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class QuestStateChangedEventArgs
    {
        public QuestStateChangedEventArgs(Quests quest)
        {
            this.Quest = quest;
        }

        public Quests Quest { get; private set; }
    }

    public class QuestStateChangedEvent : CompositeEvent<QuestStateChangedEventArgs> { }
}
