/*
 * Composite event whose payload is a ping failure message.
 */
namespace TalriTec.Net
{
	using EventModel;

	public class PingFailedEventArgs
	{
		public string error;
	}

	public class PingFailedEvent : CompositeEvent<PingFailedEventArgs>
	{
	}
}
