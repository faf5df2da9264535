/*
 * Reports a change of one resource type as an old and a new value, both fixed at construction,
 * through ResourceInfoEvent; the constructor is the only place all three are set.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.Models;

    public class ResourceInfoEventArgs
    {
        public ResourceInfoEventArgs(ResType type, int oldValue, int newValue)
        {
            this.Type = type;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public ResType Type { get; private set; }
        public int OldValue { get; private set; }
        public int NewValue { get; private set; }
    }

    public class ResourceInfoEvent : CompositeEvent<ResourceInfoEventArgs>
    {
    }
}
