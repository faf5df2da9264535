/*
 * Declares CloseSmartphoneEvent, an event type that carries no arguments.
 */
namespace Zallanex.Events {
	using TalriTec.EventModel;

	public class CloseSmartphoneEvent : CompositeEvent
	{ }
}
