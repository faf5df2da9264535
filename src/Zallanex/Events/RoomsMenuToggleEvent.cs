/*
 * RoomsMenuToggleEvent carries an IsOpen flag in its argument class.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class RoomsMenuToggleEvent : CompositeEvent<RoomsMenuToggleEventArgs> { }

    public class RoomsMenuToggleEventArgs
    {
        public bool IsOpen { get; set; }
    }
}
