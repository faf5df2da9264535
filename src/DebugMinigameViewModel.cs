/*
 * A debug-menu entry for one minigame. Setting Minigame labels it with the minigame's id and
 * title. A click drops all quests through the global debug command, publishes that this minigame
 * started, and closes the debug menu.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TalriTec.Mvvm;
using Ninject;

using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;

public class DebugMinigameViewModel : ViewModelBase
{
	public Text title;
	public Button button;
	Minigames minigame_;

	public DebugMinigameViewModel()
	{}

	[Inject]
	IGameLogic GameLogic { get; set; }

	public Minigames Minigame {
		get { return minigame_; }
		set
		{
			minigame_ = value;
			if( minigame_ == null ){
				return;
			}
			title.text = string.Format("[{0}] {1}", minigame_.id, minigame_.title);
		}
	}

	protected override void OnAwake()
	{
		button.onClick.AddListener( OnClick_  );
	}

	void OnClick_()
	{
		// Quests are dropped before the start event is published.
		GlobalCommands.DropAllQuestsDebugCommand.Execute(null);
		EventAggregator.GetEvent<MinigameStartedEvent>().Publish(Minigame);
		EventAggregator.GetEvent<ToggleDebugMenuEvent>().Publish();
	}
}
