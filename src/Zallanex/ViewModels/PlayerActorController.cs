/*
 * Ties the player's isometric actor to game events. When awake, it subscribes to work stage, work
 * completion, object interaction and player actor change events. Work stages switch the actor
 * between a looping work animation and the setup pose and play any configured sounds. An
 * interaction converts the screen position to a cell, walks there, and runs the event's action on
 * arrival. Assigning IsometricActor creates a progress bar projected onto this object, and the
 * handlers need it to be set.
 */
using System;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using TalriTec.EventModel;

namespace Zallanex.ViewModels
{
    public class PlayerActorController : TalriTec.Mvvm.ViewModelBase
    {
        private WorkProgressBarViewModel workProgressBar_;
        private IsometricActor isometricActor_;

		[Inject]
		public ICoordinateConverter Converter { get; set; }

        [Inject]
        private IProjectionService ProjectionService { get; set; }

        public IsometricActor IsometricActor
        {
            get { return isometricActor_ ; }
            // Each assignment runs Initialize_; the progress bar is created only the first time
            // and is then rebound to the new actor's renderer.
            set
            {
                isometricActor_ = value;
                Initialize_();
            }
        }

        private void Initialize_()
		{
			gameObject.AddComponent<ActorClothesDressListener>();

            if ( workProgressBar_ == null ) { workProgressBar_ = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassWorkProgressBar,WorkProgressBarViewModel>() ; }

            workProgressBar_.actorRenderer = isometricActor_.actorRenderer ;
            
			// Keeps the GUI progress bar positioned over this isometric object.
			ProjectionService.AddGuiProjectionToIsometricObject(workProgressBar_.transform, transform);
        }

        protected override void OnAwake()
        {
            var eventAggregator = NiftyInsert.Get<IEventAggregator>();
            eventAggregator.GetEvent<WorkStageSartedEvent>().Subscribe(OnWorkStageStarted_);
            eventAggregator.GetEvent<WorkStageCompleteEvent>().Subscribe(OnWorkStageComplete_) ;
            eventAggregator.GetEvent<WorkCompleteEvent>().Subscribe(OnWorkComplete_);
            eventAggregator.GetEvent<ObjectInteractedEvent>().Subscribe(OnObjectInteracted_);
            eventAggregator.GetEvent<PlayerActorChanged>().Subscribe(OnPlayerActorChanged_);
        }

        private void OnPlayerActorChanged_(PlayerActorChangedEventArgs args)
        {
            IsometricActor.Actor = args.Actor;
        }

        [Inject]
        private IAudioManager AudioManager { get; set; }

        private void OnWorkComplete_(WorkCompleteEventArgs obj)
		{
			if (obj.Work.SoundDone != null && !string.IsNullOrEmpty(obj.Work.SoundDone.url)) {
				AudioManager.PlayUrl (obj.Work.SoundDone.url);
			}
        }

        private void OnWorkStageComplete_(WorkStageCompleteEventArgs obj)
        {
            // Plays walk_1 once, resets, snaps the skeleton to its setup pose, then clears the
            // animation name, leaving the actor standing in setup pose.
            IsometricActor.State = CharacterState.Idle;
			IsometricActor.actorRenderer.AnimationName = "walk_1" ;
			IsometricActor.actorRenderer.loop = false ;
			IsometricActor.actorRenderer.Reset () ;
			IsometricActor.actorRenderer.skeleton.SetToSetupPose();
			IsometricActor.actorRenderer.AnimationName = string.Empty;
        }

        private void OnWorkStageStarted_(WorkStageStartedEventArgs obj)
        {
            IsometricActor.State = CharacterState.Working;
            // Looping keeps the work animation running until the stage completes.
            IsometricActor.actorRenderer.AnimationName = "work_1" ;
			IsometricActor.actorRenderer.loop = true ;
			IsometricActor.actorRenderer.Reset();

			// The sound plays only when a URL is configured.
			if (obj.Work.Sound != null && !string.IsNullOrEmpty (obj.Work.Sound.url)) {
				AudioManager.PlayUrl(obj.Work.Sound.url);
			}
        }

		private void OnObjectInteracted_(ObjectInteractedEventArgs args)
		{
			var cell = Converter.ScreenToWorldCells(args.ScreenPosition);
		    var path = IsometricActor.FindPathAndGoTo(cell);

			if(path != null && args.Action != null) {
				// The action runs only if the walk was not cancelled, but the facing update below
				// runs either way.
				path.PathComplete += (sender, e) => { 
					if(!e.Cancelled) {
						args.Action ( );
					}
					if(args.FacingDirection != Vector3.zero)
						IsometricActor.UpdateSkeletonByDirection_(args.FacingDirection);
				};
			}
			else {
				Log.Error ( "Unable to find path to {0}", cell ) ;
			}
		}
    }
}
