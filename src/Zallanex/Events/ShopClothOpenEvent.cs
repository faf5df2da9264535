/*
 * ShopClothOpenEvent uses an argument class with no data, so it acts as a signal.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ShopClothOpenEventArgs
    {
        public ShopClothOpenEventArgs()
        {
        }
    }

    public class ShopClothOpenEvent : CompositeEvent<ShopClothOpenEventArgs>
    {
    }
}
