/*
 * Payload of QuestCompleteEvent: one settable Quests reference, set after construction.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class QuestCompleteEventArgs
    {
        public Quests Quest { get; set;}
    }

    public class QuestCompleteEvent : CompositeEvent<QuestCompleteEventArgs> { }
}
