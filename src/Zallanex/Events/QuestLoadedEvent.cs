/*
 * Payload of QuestLoadedEvent: a quest model, its Quests data and a Type value in State, all
 * settable after construction.
 */
namespace Zallanex.Events
{
    using System;
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;
    using Zallanex.Models;

    public class QuestLoadedEventArgs
    {
        public QuestModel QuestModel { get; set; }

        public Quests Quest { get; set; }

        public Type State { get; set; }
    }

    public class QuestLoadedEvent : CompositeEvent<QuestLoadedEventArgs> { }
}
