/*
 * Wraps a ResourceSpentViewModel, fixed by the constructor, as the payload of the ResourceDropped
 * event.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ResourceDroppedArgs
    {
        public ResourceDroppedArgs(ResourceSpentViewModel resourceSpentViewModel)
        {
            this.resourceSpentViewModel = resourceSpentViewModel;
        }

        public ResourceSpentViewModel resourceSpentViewModel { get; private set; }
    }

    public class ResourceDropped : CompositeEvent<ResourceDroppedArgs>
    {
    }
}
