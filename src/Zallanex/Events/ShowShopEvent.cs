/*
 * ShowShopEvent carries a shop code string in a public field set by the constructor.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ShowShopEventArgs
    {
        public string m_shopCode;
        public ShowShopEventArgs(string shopCode)
        {
            this.m_shopCode = shopCode;
        }
    }

    public class ShowShopEvent : CompositeEvent<ShowShopEventArgs> { }
}
