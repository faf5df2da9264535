/*
 * Event carrying a Dialogs value set after construction, since the constructor takes no arguments.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
	public class DialogStartedEventArgs
	{
		public DialogStartedEventArgs() { }
		public GeneratedAmf.Dialogs Dialog { get; set; }
	}

	public class DialogStartedEvent : CompositeEvent<DialogStartedEventArgs> { }
}
