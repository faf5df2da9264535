/*
 * Event whose payload is a BuffModel itself, without an argument wrapper.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using Zallanex.Models;

    public class RemoveBuffEvent : CompositeEvent<BuffModel> { }
}
