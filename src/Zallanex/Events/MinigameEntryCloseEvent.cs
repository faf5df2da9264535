//file: MinigameEntryCloseEvent.cs
using TalriTec.EventModel;

namespace Zallanex.Events
{

    /// <summary>
    /// Event with no payload, built on the non-generic CompositeEvent.
    /// </summary>
    public class MinigameEntryCloseEvent : CompositeEvent
    { }
}
