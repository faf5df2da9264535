/*
 * Event whose payload is a BuffModel directly, with no arguments wrapper.
 */
using TalriTec.EventModel;
using Zallanex.Models;

namespace Zallanex.Events
{
    public class AddBuffEvent : CompositeEvent<BuffModel>
    {
    }
}
