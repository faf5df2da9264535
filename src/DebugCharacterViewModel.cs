/*
 * A debug-menu entry for one actor. Setting Actor writes the actor's id and title into the label.
 * A click publishes a request to switch the current player character to this actor, with a message
 * describing each side, and then publishes the toggle event that closes the debug menu.
 */
using System.Linq;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using TalriTec.Mvvm;
using Ninject;

using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;

public class DebugCharacterViewModel : ViewModelBase
{
	public Text title;
	public Button button;
	Actors actor_;

	public DebugCharacterViewModel()
	{}

	[Inject]
	IGameLogic GameLogic { get; set; }

	public Actors Actor {
		get { return actor_; }
		set
		{
			actor_ = value;
			// A null actor is still stored, but the label keeps whatever text it showed before.
			if( actor_ == null ){
				return;
			}
			title.text = string.Format("[{0}] {1}", actor_.id, actor_.title);
		}
	}

	protected override void OnAwake()
	{
		button.onClick.AddListener( OnClick_  );
	}

	void OnClick_()
	{
		Actors a = GameLogic.CurrentPlayerCharacter.Actor;
		EventAggregator.GetEvent<SwitchPlayerActorEvent>().Publish( new SwitchPlayerActorEventArgs(a.id, Actor.id,  string.Format("Doing debug switch from [{0}] - {1}", a.id, a.title),  string.Format("Doing debug switch to [{0}] - {1}", Actor.id, Actor.title), null ) );
		EventAggregator.GetEvent<ToggleDebugMenuEvent>().Publish();
	}
}
