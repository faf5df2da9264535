/*
 * SmartphoneApplicationEvent carries one integer Id, set through property initialization after the
 * empty constructor.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class SmartphoneApplicationEventArgs
    {
        public SmartphoneApplicationEventArgs()
        {
        }

        public int Id { get; set; }
    }

    public class SmartphoneApplicationEvent : CompositeEvent<SmartphoneApplicationEventArgs> { }
}
