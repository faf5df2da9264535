/*
 * Event carrying the Dialogs value to start, given to the constructor but still publicly settable
 * afterwards.
 */
using UnityEngine;
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{
	public class DialogStartEventArgs
	{
		public DialogStartEventArgs(GeneratedAmf.Dialogs dialog)
		{
		    Dialog = dialog;
		}

	    public GeneratedAmf.Dialogs Dialog { get; set; }

	}

	public class DialogStartEvent : CompositeEvent<DialogStartEventArgs> { }
}
