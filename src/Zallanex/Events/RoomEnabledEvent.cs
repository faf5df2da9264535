/*
 * Room id plus a public Enabled field, the payload of RoomEnabledEvent.
 */
namespace Zallanex.Events {
		using System;
		using TalriTec.EventModel;

		public class RoomEnabledEventArgs : EventArgs {

				public int RoomId { get; set; }
				public bool Enabled;
		}

		public class RoomEnabledEvent : CompositeEvent<RoomEnabledEventArgs> { }
}
