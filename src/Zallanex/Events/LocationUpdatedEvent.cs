/*
 * Event carrying a Locations value, assigned after construction through the public setter of its
 * arguments.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{

	public class LocationUpdatedEventArgs
	{
		public LocationUpdatedEventArgs() {}
		public GeneratedAmf.Locations Location { get; set; }
	}

	public class LocationUpdatedEvent : CompositeEvent<LocationUpdatedEventArgs> { }
}
