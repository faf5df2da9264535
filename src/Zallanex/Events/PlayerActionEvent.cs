/*
 * Event carrying a PlayerActionType and an integer parameter, both assigned after construction
 * through public setters.
 */
using TalriTec.EventModel;
using Zallanex.Models;


namespace Zallanex.Events
{
	public class PlayerActionEventArgs
	{
		public PlayerActionEventArgs() {}
		public PlayerActionType Action { get; set; }

		public int Param { get; set; }
	}

	public class PlayerActionEvent : CompositeEvent<PlayerActionEventArgs> { }
}
