/*
 * Declares GUIForegroundTogglerEvent, whose payload is a single bool.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
	public class GUIForegroundTogglerEvent : CompositeEvent<bool> { }
}
