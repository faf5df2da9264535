/*
 * WorkStageCompleteEvent carries the Works entry whose stage completed, set once through the
 * constructor.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;

    public class WorkStageCompleteEventArgs
    {
        public WorkStageCompleteEventArgs(Works work)
        {
            Work = work;
        }

        public Works Work { get; private set; }
    }

    public class WorkStageCompleteEvent : CompositeEvent<WorkStageCompleteEventArgs> { }
}
