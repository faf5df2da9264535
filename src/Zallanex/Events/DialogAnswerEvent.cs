/*
 * Event carrying a DialogAnswers value, assigned after construction through the public setter,
 * using the GeneratedAmf alias.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{

	public class DialogAnswerEventArgs
	{
		public DialogAnswerEventArgs() {}
		public GeneratedAmf.DialogAnswers Answer { get; set; }
	}

	public class DialogAnswerEvent : CompositeEvent<DialogAnswerEventArgs> { }
}
