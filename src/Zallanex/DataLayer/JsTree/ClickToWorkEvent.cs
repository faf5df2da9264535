/*
 * Event whose payload is the Works value itself, with no wrapper class.
 */
using TalriTec.EventModel;

namespace Zallanex.DataLayer.JsTree
{
    public class ClickToWorkEvent : CompositeEvent<GeneratedAmf.Works>
    {
    }
}
