namespace Zallanex.Events {
		using TalriTec.EventModel;
		using Zallanex.DataLayer.GeneratedAmf;

		/// <summary>
		/// Pairs a RoomVisuals entry with its new visible state; both are fixed at construction.
		/// </summary>
		public class IsometricObjectVisibilityChangedEventArgs {

				/// <summary>
				/// Constructor
				/// </summary>
				/// <param name="rpv">Visual property</param>
				/// <param name="visible">Is the property visible</param>
				public IsometricObjectVisibilityChangedEventArgs(RoomVisuals rpv, bool visible) {
						RoomPartVisual = rpv;
						Visible = visible;
				}

				/// <summary>
				/// Is the visual property Visible
				/// </summary>
				public bool Visible { get; private set; }

				/// <summary>
				/// RoomPartVisual
				/// </summary>
				public RoomVisuals RoomPartVisual { get; private set; }
		}

		/// <summary>
		/// Counterpart of IsometricObjectEnabledChangedEvent, carrying visibility instead of the
		/// enabled flag.
		/// </summary>
		public class IsometricObjectVisibilityChangedEvent : CompositeEvent<IsometricObjectVisibilityChangedEventArgs> { }
}
