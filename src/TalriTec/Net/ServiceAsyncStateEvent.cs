/*
 * Event carrying a server message that has no seq entry.
 */
namespace TalriTec.Net
{
	using Interlace.Amf;
	using EventModel;

	public class ServiceAsyncStateEventArgs
	{
		public AmfArray amf;
	}

	public class ServiceAsyncStateEvent : CompositeEvent<ServiceAsyncStateEventArgs>
	{
	}
}
