/*
 * Event carrying a Quests value, assigned after construction through the public setter of the
 * arguments.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{

	public class ForceQuestCompleteArgs
	{
		public ForceQuestCompleteArgs() {}
		public GeneratedAmf.Quests Quest { get; set; }
	}

	public class ForceQuestCompleteEvent : CompositeEvent<ForceQuestCompleteArgs> { }
}
