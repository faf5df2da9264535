using UnityEngine;
using TalriTec.EventModel;


namespace Zallanex.Events
{
    /// <summary>
    /// Signal-only event. Subscribers get no payload with it.
    /// </summary>
    public class PlayerReadyEvent : CompositeEvent { }
}
