/*
 * Declares an internal event whose arguments carry a Rooms record, built on the generic
 * CompositeEvent.
 */
using System;
using TalriTec.EventModel;

using Zallanex.DataLayer;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    class RoomLoadedEventArgs : EventArgs
    {      
    	public RoomLoadedEventArgs() {}
    
        public Rooms Room { get; set;}    
    }
    
    class RoomLoadedEvent : CompositeEvent<RoomLoadedEventArgs> {}     
}
