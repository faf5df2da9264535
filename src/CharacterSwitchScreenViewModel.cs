/*
 * Plays a timed transition between two character portraits when a SwitchPlayerActorEvent arrives.
 * OnPostAwake subscribes to the event and builds both portraits from one prefab. OnActorSwitch_
 * fills the portraits from DataContext, starts the animation and queues two delayed tasks on the
 * dispatcher. The half-way task changes GameLogic's current player character and publishes
 * CompletePlayerActorSwitchEvent, and the final task hides the screen and runs the caller's
 * callback. switchInProgress_ is shared by the handler and the final task, and it rejects
 * overlapping switches.
 */
using System;
using System.Linq;
using Log = System.Log;
using Exceptions = System.Exceptions;
using TalriTec.Threading;
using TalriTec.Managers;
using TalriTec.Utils;
using TalriTec.Infrastructure;
using Ninject;
using UnityEngine;
using TalriTec.Mvvm;
using UnityEngine.UI;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;

public class CharacterSwitchScreenViewModel : ViewModelBase
{
    private const float animationFps = 60;
    private const float animationLengthInFrames = 270;

    public Animator switchAnimation;
    public GameObject content;
    public Text currentText;
    public Text newText;
    public GameObject currentCharacterBase;
    public GameObject newCharacterBase;

    [Inject]
    private MhlAmfTestDataContext DataContext { get; set; }
    [Inject]
    private IGameLogic GameLogic { get; set; }

    private CharacterViewModel currentCharacter = null;
    private CharacterViewModel newCharacter = null;

    private bool switchInProgress_ = false;

    /// <summary>
    /// 270 frames at 60 fps is the same 4.5 seconds.
    /// </summary>
    private readonly float totalSeconds = 4.5f;

    public CharacterSwitchScreenViewModel()
    {
    }

    protected override void OnPostAwake()
    {
        Debug.Log("character switch: awake");

        EventAggregator.GetEvent<SwitchPlayerActorEvent>().Subscribe(OnActorSwitch_);

        // The portrait is parented with worldPositionStays false, so it keeps its prefab-local
        // layout under its base. CallPostAwake makes it find its skeleton and name text before the
        // first SetActorAndEmote.
        currentCharacter = (Instantiate(Resources.Load("_prefabs/CharacterPortrait")) as GameObject).GetComponent<CharacterViewModel>();
        currentCharacter.transform.SetParent(currentCharacterBase.transform, false);
        currentCharacter.CallPostAwake();

        newCharacter = (Instantiate(Resources.Load("_prefabs/CharacterPortrait")) as GameObject).GetComponent<CharacterViewModel>();
        newCharacter.transform.SetParent(newCharacterBase.transform, false);
        newCharacter.CallPostAwake();
        newCharacter.SetFlipX(true);
    }

    private void OnActorSwitch_(SwitchPlayerActorEventArgs args)
    {
        Debug.Log("character switch: switch");

        // A second event that arrives during the 4.5 seconds is logged and dropped, and its
        // OnComplete is never invoked.
        if (switchInProgress_)
        {
            Log.Error("Unable to execute actor switch from actor [{0}] to actor [{1}] - another switch in progress", args.CurrentActorId, args.NewActorId);
            return;
        }

        try
        {
            // An id of zero or below skips that side, so that portrait and text keep whatever they
            // showed before.
            if (args.CurrentActorId > 0)
            {
                var current = DataContext.actors[args.CurrentActorId];
                currentCharacter.SetActorAndEmote(current, ActorEmoteTypes.Neutral);
                currentText.text = args.CurrentActorText;
            }

            if (args.NewActorId > 0)
            {
                var newActor = DataContext.actors[args.NewActorId];
                newCharacter.SetActorAndEmote(newActor, ActorEmoteTypes.Neutral);
                newText.text = args.NewActorText;
            }

            content.SetActive(true);
            switchAnimation.Play("switchAnimation");
            // The flag is raised only after the lookups and text updates succeed, so an exception
            // in them is logged by the catch and does not block later switches.
            switchInProgress_ = true;

            Dispatcher.Current.PostTask(() =>
                {
                    // This runs at totalSeconds / 2, 2.25 s after the start, so the player
                    // character changes midway through the animation.
                    GameLogic.CurrentPlayerCharacter = GameLogic.GetPlayerCharacter(args.NewActorId);
                    EventAggregator.GetEvent<CompletePlayerActorSwitchEvent>().Publish(new CompletePlayerActorSwitchEventArgs(args.CurrentActorId, args.NewActorId));
                },
                TimeSpan.FromSeconds(totalSeconds / 2));

            Dispatcher.Current.PostTask(() =>
                {
                    // At 4.5 s the flag is cleared before OnComplete runs, so a switch requested
                    // from the callback is accepted.
                    content.SetActive(false);
                    switchInProgress_ = false;
                    if (args.OnComplete != null) args.OnComplete.Invoke();
                    currentCharacter.Cleanup();
                    newCharacter.Cleanup();
                },
                TimeSpan.FromSeconds(totalSeconds));
        }
        catch (Exception ex)
        {
            Log.Error("Unable to execute actor switch from actor [{0}] to actor [{1}] - {2}", args.CurrentActorId, args.NewActorId, Exceptions.FullMessage(ex));
        }
    }
}
