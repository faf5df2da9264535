/*
 * Event carrying the Npcs value whose availability should be rechecked, fixed at construction
 * through a private setter.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
	public class NpcRecheckAvailabilityEventArgs
	{
		public NpcRecheckAvailabilityEventArgs(GeneratedAmf.Npcs npc)
		{
			Npc = npc;
		}

		public GeneratedAmf.Npcs Npc
		{
			get; private set;
		}
	}

	public class NpcRecheckAvailabilityEvent : CompositeEvent<NpcRecheckAvailabilityEventArgs>
	{}
}
