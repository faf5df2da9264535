/*
 * Pairs a Works entry with a WorkPopupViewModel, both fixed by the constructor, as the payload of
 * WorkStageSartedEvent.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;
    using Zallanex.ViewModels;

    public class WorkStageStartedEventArgs
    {
        public WorkStageStartedEventArgs(Works work, WorkPopupViewModel workPopupViewModel)
        {
            Work = work;
            WorkPopupViewModel = workPopupViewModel;
        }

        public Works Work { get; private set; }
        public WorkPopupViewModel WorkPopupViewModel { get; private set; }
    }

    public class WorkStageSartedEvent : CompositeEvent<WorkStageStartedEventArgs> { }
}
