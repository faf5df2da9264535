/*
 * WorkCompleteEvent carries the completed Works entry, set once through the constructor.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class WorkCompleteEventArgs
    {
        public WorkCompleteEventArgs(Works work)
        {
            Work = work;
        }

        public Works Work { get; private set; }
    }

    public class WorkCompleteEvent : CompositeEvent<WorkCompleteEventArgs> { }
}
