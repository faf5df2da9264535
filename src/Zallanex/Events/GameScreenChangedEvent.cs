/*
 * Event carrying the current screen and the total screen count in a struct, whose public fields
 * are copied whenever the value is passed.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
	public struct GameScreenChangedEventArgs
	{
		public int CurrentScreen;
		public int TotalScreens;

		public GameScreenChangedEventArgs(int cur, int total)
		{
			CurrentScreen = cur;
			TotalScreens = total;
		}
	}

	public class GameScreenChangedEvent : CompositeEvent<GameScreenChangedEventArgs>
	{
		
	}
}
