/*
 * ToggleGiCenterEvent carries one string in the public where field, set by the constructor.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class ToggleGiCenterEventArgs
    {
        public string where;
        public ToggleGiCenterEventArgs(string where_)
        {
            this.where = where_;
        }
    }

    public class ToggleGiCenterEvent : CompositeEvent<ToggleGiCenterEventArgs> { }
}
