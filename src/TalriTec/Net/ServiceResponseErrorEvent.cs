/*
 * Event carrying the error text of a failed command response.
 */
namespace TalriTec.Net
{
	using EventModel;

	public class ServiceResponseErrorEventArgs
	{
		public string error;
	}

	public class ServiceResponseErrorEvent : CompositeEvent<ServiceResponseErrorEventArgs>
	{
	}
}
