/*
 * Event carrying a Works value, shaped like the activation arguments and assigned after
 * construction.
 */
using TalriTec.EventModel;


namespace Zallanex.DataLayer.JsTree
{

	public class DeactivateWorkEventArgs
	{
		public DeactivateWorkEventArgs() {}
		public GeneratedAmf.Works Work { get; set; }
	}

	public class DeactivateWorkEvent : CompositeEvent<DeactivateWorkEventArgs> { }
}
