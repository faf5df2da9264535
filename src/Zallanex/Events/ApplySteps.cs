/*
 * Declares two events: one carrying an array of step ids with a creation time and level, all fixed
 * at construction, and one whose arguments hold no data.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class ApplyStepsEventArgs
    {
        public ApplyStepsEventArgs(int[] stepsIds, double createTime, int level)
        {
            // The array reference is stored as given, so later changes the caller makes to its
            // elements stay visible through StepIds.
            StepIds = stepsIds;
            CreateTime = createTime;
            Level = level;
        }

        public int[] StepIds
        {
            get; private set;
        }

        public double CreateTime
        {
            get; private set;
        }

        public int Level
        {
            get; private set;
        }
    }

    public class ApplyStepsEvent : CompositeEvent<ApplyStepsEventArgs>
    {
    }

    public class FollowupServiceUpdatedEvent : CompositeEvent<FollowupServiceUpdatedEventArgs>
    {
    }

    public class FollowupServiceUpdatedEventArgs
    {
        public FollowupServiceUpdatedEventArgs()
        {
        }
    }
}
