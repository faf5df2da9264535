/*
 * Declares ShopClothClosedEvent, a signal without argument data.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;

    public class ShopClothClosedEvent : CompositeEvent {
    }
}
