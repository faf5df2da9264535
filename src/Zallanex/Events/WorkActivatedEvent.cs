/*
 * WorkActivatedEvent carries the activated Works entry, set once through the constructor.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class WorkActivatedEventArgs
    {
        public WorkActivatedEventArgs(Works work)
        {
            Work = work;
        }

        public Works Work { get; private set; }
    }

    public class WorkActivatedEvent : CompositeEvent<WorkActivatedEventArgs> { }
}
