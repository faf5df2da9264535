/*
 * Declares four map location events: a click carrying the clicked MapLocationViewModel, a focus
 * carrying a Locations value, a focus update carrying a progress float with a will-get-focus flag,
 * and a focus change carrying whether focus was gained. Every argument value is set through a
 * constructor and exposed through a private setter, so it stays fixed once built.
 */
using TalriTec.EventModel;
using Zallanex.ViewModels.World.CityMap;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class LocationClickedEventArgs
    {
        public LocationClickedEventArgs(MapLocationViewModel location)
        {
            Location = location;
        }

        public MapLocationViewModel Location { get; private set; }
    }

    public class LocationClickedEvent : CompositeEvent<LocationClickedEventArgs>
    {}

    public class LocationFocusedEventArgs
    {
        public LocationFocusedEventArgs(GeneratedAmf.Locations location)
        {
            Location = location;
        }

        public GeneratedAmf.Locations Location { get; private set; }
    }

    public class LocationFocusedEvent : CompositeEvent<LocationFocusedEventArgs>
    {}

    public class MapLocationFocusUpdateEventArgs
    {
        /// <summary>
        /// Progress is stored unchecked; nothing here clamps it to a range such as 0 to 1.
        /// </summary>
        public MapLocationFocusUpdateEventArgs(float progress, bool willGotFocus)
        {
            Progress = progress;
            WillGotFocus = willGotFocus;
        }

        public float Progress
        {
            get; private set;
        }

        public bool WillGotFocus
        {
            get; private set;
        }
    }

    public class MapLocationFocusUpdateEvent : CompositeEvent<MapLocationFocusUpdateEventArgs>
    {
    }

    public class MapLocationFocusChangeEventArgs
    {
        public MapLocationFocusChangeEventArgs(bool gotFocus)
        {
            GotFocus = gotFocus;
        }

        public bool GotFocus
        {
            get; private set;
        }
    }

    public class MapLocationFocusChangeEvent : CompositeEvent<MapLocationFocusChangeEventArgs>
    {
    }
}
