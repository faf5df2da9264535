/*
 * Event carrying a location value that is fixed at construction, because its setter is private.
 */
using TalriTec.EventModel;

public class MapStateLocationChangedArgs
{
	public MapStateLocationChangedArgs(Zallanex.DataLayer.GeneratedAmf.Locations location)
	{
		Location = location;
	}

	public Zallanex.DataLayer.GeneratedAmf.Locations Location
	{
		get; private set;
	}
}

public class MapStateLocationChanged : CompositeEvent<MapStateLocationChangedArgs>
{}
