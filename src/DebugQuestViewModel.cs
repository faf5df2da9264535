/*
 * A debug-menu entry for one quest. Setting Quest labels it with the quest's id and title. A click
 * drops all quests and then publishes a start event for this quest with a start count of zero.
 * Unlike the minigame entry, it does not publish the menu toggle.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TalriTec.Mvvm;
using Ninject;

using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;

public class DebugQuestViewModel : ViewModelBase
{
	public Text title;
	public Button button;
	Quests quest_;

	public DebugQuestViewModel()
	{}

	[Inject]
	IGameLogic GameLogic { get; set; }

	public Quests Quest {
		get { return quest_; }
		set
		{
			quest_ = value;
			// Null is stored but leaves the label unchanged.
			if( quest_ == null ){
				return;
			}
			title.text = string.Format("[{0}] {1}", quest_.id, quest_.title);
		}
	}

	protected override void OnAwake()
	{
		button.onClick.AddListener( OnClick_  );
	}

	void OnClick_()
	{
		GlobalCommands.DropAllQuestsDebugCommand.Execute(null);
		EventAggregator.GetEvent<QuestStartedEvent>().Publish(
			new QuestStartedEventArgs() {
				Quest = quest_, StartCount =0
			}
		);
	}
}
