/*
 * Event carrying the Dialogs value that completed, fixed at construction because the property
 * setter is private.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
	public class DialogCompleteEventArgs
	{
		public DialogCompleteEventArgs(GeneratedAmf.Dialogs dialog)
		{
			Dialog = dialog;
		}

		public GeneratedAmf.Dialogs Dialog
		{
			get; private set;
		}
	}

	public class DialogCompleteEvent : CompositeEvent<DialogCompleteEventArgs> {}
}
