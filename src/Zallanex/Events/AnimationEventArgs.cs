/*
 * Declares AnimationEvent, carrying a single Name string assigned after construction.
 */
using TalriTec.EventModel;
using UnityEngine;

namespace Zallanex.Events
{
	public class AnimationEventArgs
	{
		public AnimationEventArgs() {}
		public string Name { get; set; }
	}

	public class AnimationEvent : CompositeEvent<AnimationEventArgs> { }
}
