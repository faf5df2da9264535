/*
 * Declares a playfield loaded event carrying an integer id, and arguments holding a new
 * IPlayfieldState, both assigned after construction.
 */
using TalriTec.EventModel;
using Zallanex.Models;
using UnityEngine;


namespace Zallanex.Events
{
	public class PlayfieldLoadedEventArgs
	{
		public PlayfieldLoadedEventArgs() {}
		public int PlayfieldId { get; set; }
	}

	public class PlayfieldLoadedEvent : CompositeEvent<PlayfieldLoadedEventArgs> { }
	
	public class PlayfieldStateChangedEventArgs
	{
		public PlayfieldStateChangedEventArgs() {}
		public ViewModels.World.IPlayfieldState NewState { get; set; }
	}
}
