/*
 * Event carrying a dialog and the minigame it starts; both are given to the constructor and are
 * read-only afterwards because their setters are private.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{

	public class DialogMinigameStartEventArgs
	{
		public DialogMinigameStartEventArgs(GeneratedAmf.Dialogs dialog, GeneratedAmf.Minigames minigame)
		{
			Dialog = dialog;
			Minigame = minigame;
		}

		public GeneratedAmf.Dialogs Dialog
		{
			get; private set;
		}

		public GeneratedAmf.Minigames Minigame
		{
			get; private set;
		}
	}

	public class DialogMinigameStartEvent : CompositeEvent<DialogMinigameStartEventArgs>
	{ }
}
