/*
 * Payload of QuestStartedEvent: the Quests data plus a StartCount integer, both set by property
 * initialization.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class QuestStartedEventArgs
    {
        public Quests Quest { get; set; }

        public int StartCount { get; set; }
    }

    public class QuestStartedEvent : CompositeEvent<QuestStartedEventArgs> { }
}
