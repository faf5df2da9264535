/*
 * Event carrying the bought Items value in a public field set by the constructor.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class OnBuyItemEventArgs
    {
        public Items m_item;
        public OnBuyItemEventArgs(Items item)
        {
            m_item = item;
        }
    }

    public class OnBuyItemEvent : CompositeEvent<OnBuyItemEventArgs>
    {
    }
}
