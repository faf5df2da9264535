/*
 * Event carrying the text of a socket error, published by Service.
 */
namespace TalriTec.Net
{
	using EventModel;

	public class ConnectionErrorEventArgs
	{
		public string error;
	}

	public class ConnectionErrorEvent : CompositeEvent<ConnectionErrorEventArgs>
	{
	}
}
