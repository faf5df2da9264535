/*
 * ShopTabActivatedEvent takes an empty argument class carrying no data.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;

    public class ShopTabActivatedEventArgs {
    }

    public class ShopTabActivatedEvent : CompositeEvent<ShopTabActivatedEventArgs> { }
}
