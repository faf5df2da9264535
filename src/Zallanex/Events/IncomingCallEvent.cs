/*
 * Event carrying a call's Dialogs value, which is read-only after construction, and an Sms flag in
 * a writable public field.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{

	public class IncomingCallEventArgs
	{

		public bool Sms;
		public IncomingCallEventArgs(GeneratedAmf.Dialogs dialog, bool sms)
		{
			Dialog = dialog;
			Sms = sms;
		}

		public GeneratedAmf.Dialogs Dialog { get; private set; }
	}

	public class IncomingCallEvent : CompositeEvent<IncomingCallEventArgs> { }
}
