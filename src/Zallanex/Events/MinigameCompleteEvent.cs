/*
 * Event carrying the Minigames value that completed, fixed at construction because the property
 * setter is private.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
	public class MinigameCompleteEventArgs
	{
		public MinigameCompleteEventArgs(Minigames minigame)
		{
			Minigame = minigame;
		}

		public Minigames Minigame {
			get; private set;
		}
	}

	public class MinigameCompleteEvent : CompositeEvent<MinigameCompleteEventArgs> {
	}
}
