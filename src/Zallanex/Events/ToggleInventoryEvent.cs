/*
 * ToggleInventoryEvent carries an IsOpen flag, set through property initialization.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ToggleInventoryEventArgs
    {
        public ToggleInventoryEventArgs()
        {
        }

        public bool IsOpen { get; set; }
    }

    public class ToggleInventoryEvent : CompositeEvent<ToggleInventoryEventArgs>
    {
    }
}
