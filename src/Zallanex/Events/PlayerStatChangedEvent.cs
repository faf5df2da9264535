using System;
using TalriTec.EventModel;
using Zallanex.Models;

namespace Zallanex.Events
{

	/// <summary>
	/// Derives from System.EventArgs. Attribute stays null and Diff zero until the publisher fills
	/// them.
	/// </summary>
	public class PlayerStatChangedEventArgs : EventArgs
	{
		public PlayerStatChangedEventArgs() {}

		/// <summary>
		/// Instance of attribute this changed event originally applied to
		/// </summary>
		public GameStatistic Attribute { get; set; }

		/// <summary>
		/// Amount attribute got (positive) or lost (negative)
		/// </summary>
		public int Diff { get; set; }
	}

	public class PlayerStatChangedEvent : CompositeEvent<PlayerStatChangedEventArgs> { }
}
