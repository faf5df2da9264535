/*
 * Event whose arguments class holds no data, so only the occurrence matters.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class GameStartedEventArgs
    {
        public GameStartedEventArgs()
        {
        }
    }

    public class GameStartedEvent : CompositeEvent<GameStartedEventArgs>
    {
    }
}
