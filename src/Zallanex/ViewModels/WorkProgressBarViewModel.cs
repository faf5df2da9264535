/*
 * Shows a work progress bar with spinning gears and particle effects while a work stage runs.
 * OnPostAwake replaces the particle prefab fields with instantiated copies under content, builds a
 * paused, endless gear loop and subscribes to the work stage events. A started event shows
 * content, resumes the gears, makes the progress particles follow the work popup every frame and
 * attaches the working particles to the actor's workFX bone. The complete event pauses, hides and
 * stops these again.
 */
using UnityEngine;
using UnityEngine.UI;
using TalriTec.Interactive;
using TalriTec.Mvvm;
using TalriTec.EventModel;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Zallanex.Events;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels {
	public class WorkProgressBarViewModel : ViewModelBase {
		public	GameObject	content;

		public Slider progressBar;

		public	Image	smallGear;
		public	Image	bigGear;

		public	GameObject progressPatricles;
		public GameObject workingParticles;

		public	ActorRenderer actorRenderer;

		public	float particleBeginPosition;
		public float particleEndPosition;

		protected override void OnPostAwake() {
			progressPatricles = (GameObject)Instantiate( progressPatricles);
			progressPatricles.transform.SetParent( content.transform);

			workingParticles = (GameObject)Instantiate(workingParticles);
			workingParticles.transform.SetParent( content.transform);

			// With AutoKill off and infinite loops, the same sequence can be paused and played
			// again for each stage. Each 0.8 s loop turns the small gear +360 and the big gear
			// -360 degrees, both relative and at the same time.
			gearsRotation_ = new Sequence( new SequenceParms().AutoKill(false).Loops(-1));
			gearsRotation_.Append( HOTween.To( smallGear.transform, 0.8f, new TweenParms().Ease( EaseType.Linear).
				Prop( "localRotation", new PlugQuaternion( new Vector3(0, 0, 360), true))));
			gearsRotation_.Insert( 0, HOTween.To( bigGear.transform, 0.8f, new TweenParms().Ease( EaseType.Linear).
				Prop( "localRotation", new PlugQuaternion( new Vector3(0, 0, -360), true))));
			gearsRotation_.Pause();	

			var eventAggregator = NiftyInsert.Get<IEventAggregator>();
			eventAggregator.GetEvent<WorkStageSartedEvent>().Subscribe(OnWorkStageStarted_);
			eventAggregator.GetEvent<WorkStageCompleteEvent>().Subscribe(OnWorkStageComplete_);


			progressPatricles.gameObject.layer = 5;
			foreach (var particle in progressPatricles.GetComponentsInChildren<ParticleSystem>(true)) {
				particle.renderer.sortingOrder = 10;
				particle.renderer.sortingLayerID = 1;
				particle.gameObject.layer = 5;
			}
		}

		void OnWorkStageComplete_(WorkStageCompleteEventArgs args) {
			gearsRotation_.Pause();
			content.SetActive( false);
			// Ends DoCountdown_, whose loop never stops on its own.
			StopAllCoroutines();			
			actorRenderer.UpdateBones = null;
		}

		private	void PrepareParticles_( ParticleSystem particles) {
			foreach (var particle in particles.GetComponentsInChildren<ParticleSystem>(true)) {
				particle.renderer.sortingLayerName = "Top Layer";
				particle.renderer.sortingOrder = 9999;
			}

		}

		void OnWorkStageStarted_(WorkStageStartedEventArgs args) {
			content.SetActive(true);
			gearsRotation_.Play();
			StartCoroutine( DoCountdown_(args.WorkPopupViewModel));

			PrepareParticles_(workingParticles.particleSystem);
			var modScript = workingParticles.GetComponent< ActorBoneComponent>();
			modScript.boneName = "workFX";
			modScript.SkeletonRenderer = actorRenderer;
		}

		/// <summary>
		/// Copies the popup's progress position once per frame until the coroutines are stopped.
		/// </summary>
		IEnumerator DoCountdown_(WorkPopupViewModel work) {
			while(true) {
				progressPatricles.transform.position = work.ProgressPosition;
				yield return null;
			}
		}

		Sequence gearsRotation_;

		protected override void OnDestruction() {
			if (gearsRotation_ != null) {
				gearsRotation_.Kill();
				gearsRotation_ = null;
			}
		}
	}
}
