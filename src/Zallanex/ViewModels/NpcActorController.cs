/*
 * Drives an NPC placed in the scene. Once Npc is assigned, it sets the actor's visibility and
 * shows or hides a quest marker, and it rechecks both on visibility and availability events
 * filtered by NPC id. A click toggles an NPC menu; while the menu is open, a scene click that no
 * other handler used closes it again. After the actor's loader first raises Loaded, a coroutine
 * replays a one-shot idle animation at random intervals until the object is destroyed. The Npc
 * setter depends on the actor and event aggregator that OnPostAwake assigns, so it must run after
 * that.
 */
using System;
using System.Collections;
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Ninject;
using UnityEngine;

namespace Zallanex.ViewModels
{
    public class NpcActorController : TalriTec.Mvvm.ViewModelBase
    {
        private const string animationName_ = "idle_1";

        // model
        private IsometricActor actor_;
        private Npcs npc_;

		/// <summary>
		/// Evaluates to -1 when no Npc is set; the visibility filter compares event ids against it.
		/// </summary>
		private int npcId_ {
			get {
				if(Npc == null) return -1;
				return Npc.id;
			}
		}

		/// <summary>
		/// Per-actor idle delay bounds; a value of 0 makes StartAnimation_ fall back to the game
		/// settings.
		/// </summary>
		private int maxTimeDelay {
            get { return IsometricActor.Actor.maxTimeDelayAnimation; }
        }

        private int minTimeDelay {
            get { return IsometricActor.Actor.minTimeDelayAnimation; }
        }

        // view models
        private NpcMenuViewModel noPlayerMenuViewModel_ ;
        private NpcQuestViewModel m_npcQuestViewModel;
        private bool alive_ = true;

		private IFollowupGuide followupGuide_;

		private TalriTec.EventModel.IEventAggregator eventAggregator;

		// Services
		[Inject]
		private MhlAmfTestDataContext DataContext { get; set; }

		[Inject]
		private ISceneInput SceneInput { get; set; }

		[Inject]
		private IPersistenceService PersisetenceService { get; set; }

		private NpcData NpcData { get; set; }

		// Model(s)
		public IsometricActor IsometricActor
		{
			get { return actor_; }
			set { actor_ = value; }
		}

        public Npcs Npc
        {
			get { return npc_; }
            set
            {
                npc_= value;
				if(npc_ != null){
					// Persisted NPC state is loaded first, because the visibility fallback and
					// CheckNpcQuestIcon both read it.
					NpcData = PersisetenceService.Data.GetNpcData(Npc.id);
					// A set availability condition decides visibility, and a failed evaluation
					// gives the default, false; without one, the stored Visible flag is used.
					if(npc_.availabilityCondition.IsSet)
						actor_.Visible = npc_.availabilityCondition.Value.Invoke<bool>().Ok.ValueOrDefault();
					else
						actor_.Visible = NpcData.Visible;
				}
				// Availability rechecks only apply to events for this NPC, matched by id.
				AddSubscription( eventAggregator.GetEvent<NpcRecheckAvailabilityEvent>().Subscribe( args => {
					CheckNpcQuestIcon();
				},
				args => (Npc != null && Npc.id == args.Npc.id))) ;

				CheckNpcQuestIcon();
            }
        }

		protected override void OnPostAwake ()
		{
			eventAggregator = NiftyInsert.Get<IEventAggregator>();
			followupGuide_ = NiftyInsert.Get<IFollowupGuide>();
			Click += HandleClick_;
			AddSubscription(eventAggregator.GetEvent<NpcVisibilityChangedEvent>().Subscribe(OnVisibilityChanged_, args => args.Npc.id == npcId_)) ;
			IsometricActor = GetComponent<IsometricActor>();
			// Idle animation must wait for the actor's skeleton, so it starts from the loader's
			// Loaded event.
			IsometricActor.isometricActorLoader.Loaded += HandleLoaded;
			CheckNpcQuestIcon();
		}

		private void HandleLoaded (object sender, EventArgs e)
		{
			Initialize_ ();
			// Unsubscribing after the first Loaded keeps later reloads from starting another idle
			// coroutine.
			IsometricActor.isometricActorLoader.Loaded -= HandleLoaded;
		}

		private void HandleClick_ (object sender, TalriTec.Mvvm.ViewModelPointerEventArgs e)
		{
			ShowNpcMenu();
			// Marks the click as consumed.
			e.Use();

			eventAggregator.GetEvent<NpcInteractedEvent>().Publish(new NpcInteractedEventArgs(Npc));
		}

		protected override void OnDestruction ()
		{
			if(noPlayerMenuViewModel_ != null)
			{
				Destroy(noPlayerMenuViewModel_.gameObject) ;
				noPlayerMenuViewModel_ = null ;
			}

			HideNpcQuestIcon();

			SceneInput.PointerClick -= HandlePointerClick ;
			PointerUp -= HandleClick_;

			// Ends the idle loop in StartAnimation_, which has no other exit here.
			StopAllCoroutines();
		}

        private void Initialize_()
        {
            StartCoroutine(StartAnimation_());
        }

        private IEnumerator StartAnimation_()
        {
			// Example: actor bounds 0 and 8 with a settings minimum of 3 give waits drawn between
			// 3 and 8 seconds.
			float min = minTimeDelay == 0 ? DataContext.gameSettings.minimumIdleTime : minTimeDelay;
			float max = maxTimeDelay == 0 ? DataContext.gameSettings.maximumIdleTime : maxTimeDelay;

            while (alive_)
            {
                var delay = UnityEngine.Random.Range(min, max);
                yield return new WaitForSeconds(delay);

                // Errors from the renderer are logged as warnings so the loop keeps running.
                try
                {
                    IsometricActor.actorRenderer.AnimationName = animationName_;
                    IsometricActor.actorRenderer.loop = false;
                    IsometricActor.actorRenderer.Reset();
                }
                catch (Exception ex)
                {
                    Log.Warning(Exceptions.FullMessage(ex));
                }
            }
        }

        public void CheckNpcQuestIcon()
        {
            // The marker needs no open menu, a set Npc, a visible NPC, an available quest and the
            // guide accepting this id; otherwise it is hidden.
            if ( noPlayerMenuViewModel_ == null && Npc != null && NpcData.Visible ) {

                var hasQuest = NiftyInsert.Get<IGameLogic>().IsAnyQuestAvalibleForNpc(Npc.id);

                if(hasQuest) {

					if(followupGuide_.CheckID(Npc.id)){
						ShowNpcQuestIcon();
					}
					// Returning here skips HideNpcQuestIcon even when the guide rejects the id, so
					// an existing marker stays.
					return;
				}
            }
            HideNpcQuestIcon();
        }

        public void ShowNpcQuestIcon()
        {
            // Creates the marker only once; repeated calls reuse it.
            if(m_npcQuestViewModel == null)
            {
                m_npcQuestViewModel = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassNpcQuest,NpcQuestViewModel>();
                if(Npc != null && Npc.TalkType != null)
                    m_npcQuestViewModel.SetPicture(Npc.TalkType.Picture);

                m_npcQuestViewModel.SetTarget(actor_);
            }
        }

        public void HideNpcQuestIcon()
        {
            if(m_npcQuestViewModel != null)
            {
                Destroy(m_npcQuestViewModel.gameObject);
                m_npcQuestViewModel = null;
            }
        }

        public void ShowNpcMenu()
        {
			// NPCs the followup guide rejects do not open a menu.
			if ( !followupGuide_.CheckID(Npc.id) ) { return ; }
			// A second click while the menu is open closes it and restores the quest marker.
			if (noPlayerMenuViewModel_ != null)
			{
				Destroy(noPlayerMenuViewModel_.gameObject) ;
				noPlayerMenuViewModel_ = null ;
				SceneInput.PointerClick -= HandlePointerClick;
				CheckNpcQuestIcon ();
				return ;
			}

            // Any other NPC's menu is destroyed, so one menu is open at a time.
            var prevNpcMenuViewModel = FindObjectOfType<NpcMenuViewModel>();
            if ( prevNpcMenuViewModel != null ) { Destroy(prevNpcMenuViewModel.gameObject); }

            noPlayerMenuViewModel_ = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassNpcMenu,NpcMenuViewModel>();

            noPlayerMenuViewModel_.Npc = Npc;
            noPlayerMenuViewModel_.SetTarget(actor_);

            HideNpcQuestIcon();

            // Removing before adding keeps the handler from being registered twice.
            SceneInput.PointerClick -= HandlePointerClick;
            SceneInput.PointerClick += HandlePointerClick;
        }

        private void HandlePointerClick(object sender, Infrastructure.PointerEventArgs e)
        {
            // Clicks already used elsewhere leave the menu open.
            if ( e.Used ) { return ; }

            if (noPlayerMenuViewModel_ != null)
            {
                Destroy(noPlayerMenuViewModel_.gameObject) ;
                noPlayerMenuViewModel_ = null ;
                SceneInput.PointerClick -= HandlePointerClick;

				eventAggregator.GetEvent<NpcInteractedEvent>().Publish(new NpcInteractedEventArgs(Npc));
				CheckNpcQuestIcon();
            }
        }
        /// <summary>
        /// Only the persisted Visible flag is applied here; the availability condition is not
        /// re-evaluated.
        /// </summary>
        private void OnVisibilityChanged_ (NpcVisibilityChangedEventArgs args)
        {
            IsometricActor.Visible = NpcData.Visible;
            CheckNpcQuestIcon();
        }
    }
}
