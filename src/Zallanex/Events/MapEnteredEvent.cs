/*
 * Event carrying the Maps value entered, fixed at construction because the property setter is
 * private.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{
	public class MapEnteredEventArgs
	{
		public MapEnteredEventArgs(GeneratedAmf.Maps map)
		{
			Map = map;
		}

		public GeneratedAmf.Maps Map
		{
			get; private set;
		}
	}

	public class MapEnteredEvent : CompositeEvent<MapEnteredEventArgs> {}
}
