/*
 * Event carrying a pause flag that is fixed at construction, because the property's setter is
 * private.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class ApplicationPauseEventArgs
    {
        public ApplicationPauseEventArgs(bool pauseStatus)
        {
            PauseStatus = pauseStatus;
        }

        public bool PauseStatus
        {
            get; private set;
        }
    }

    public class ApplicationPauseEvent : CompositeEvent<ApplicationPauseEventArgs>
    {}
}
