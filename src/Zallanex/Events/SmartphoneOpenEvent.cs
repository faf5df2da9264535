/*
 * SmartphoneOpenedEvent carries an IsOpen flag, set through property initialization.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class SmartphoneOpenedEventArgs
    {
        public SmartphoneOpenedEventArgs()
        {
        }

        public bool IsOpen { get; set; }
    }

    public class SmartphoneOpenedEvent : CompositeEvent<SmartphoneOpenedEventArgs>
    {
    }
}
