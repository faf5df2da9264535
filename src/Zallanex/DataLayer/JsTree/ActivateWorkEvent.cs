/*
 * Event carrying a Works value assigned after construction through a public setter.
 */
using TalriTec.EventModel;


namespace Zallanex.DataLayer.JsTree
{

	public class ActivateWorkEventArgs
	{
		public ActivateWorkEventArgs() {}
		public GeneratedAmf.Works Work { get; set; }
	}

	public class ActivateWorkEvent : CompositeEvent<ActivateWorkEventArgs> { }
}
