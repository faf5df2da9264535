namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class QuestGoalUpdatedEventArgs
    {
        /// <summary>
        /// current becomes GoalValue and goal becomes GoalTarget, so three of five steps gives
        /// GoalValue 3 and GoalTarget 5.
        /// </summary>
        public QuestGoalUpdatedEventArgs(int current, int goal, Quests quest)
        {
            this.GoalValue = current;
            this.GoalTarget = goal;
            this.Quest = quest;
        }

        /// <summary>
        /// Updated value
        /// </summary>
        public int GoalValue { get; private set; }

        /// <summary>
        /// Quest goal target
        /// </summary>
        public int GoalTarget { get; private set; }

        /// <summary>
        /// The quest in which the goal has been updated.
        /// </summary>
        public Quests Quest { get; private set; }
    }

    public class QuestGoalUpdatedEvent : CompositeEvent<QuestGoalUpdatedEventArgs> { }

}
