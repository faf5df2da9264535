namespace Zallanex.Events {
		using TalriTec.EventModel;
		using Zallanex.DataLayer.GeneratedAmf;

		/// <summary>
		/// Pairs a RoomVisuals entry with its new enabled state; both are fixed at construction.
		/// </summary>
		public class IsometricObjectEnabledChangedEventArgs {

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="rpv">Visual property</param>
				/// <param name="enabled">Is the property enabled</param>
				public IsometricObjectEnabledChangedEventArgs(RoomVisuals rpv, bool enabled) {
						RoomPartVisual = rpv;
						Enabled = enabled;
				}

				/// <summary>
				/// Is the visual property enabled
				/// </summary>
				public bool Enabled { get; private set; }

				/// <summary>
				/// RoomPartVisual
				/// </summary>
				public RoomVisuals RoomPartVisual { get; private set; }
		}

		/// <summary>
		/// Kept apart from the visibility event, so enabled and visible changes publish
		/// independently.
		/// </summary>
		public class IsometricObjectEnabledChangedEvent : CompositeEvent<IsometricObjectEnabledChangedEventArgs> { }
}
