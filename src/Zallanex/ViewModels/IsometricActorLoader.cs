/*
 * Builds an actor's Spine skeletons and dresses them. Setting Actor fetches the front skeleton
 * JSON, and also a back one unless only a front exists or an emote skeleton is used. Once the
 * needed JSON has arrived, the actor's clothes are dressed through a ClothAttachmentLoader. Each
 * dressed cloth stays in loadingClothes_ until the loader reports it loaded. When that set
 * empties, both skeletons are reparsed with the loader as their attachment source, and
 * SkeletonUpdated and Loaded are raised. Unloading a cloth also reparses the skeletons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine;
using Ninject;
using System.IO;
using TalriTec.EventModel;
using TalriTec.Infrastructure;
using TalriTec.Threading;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Services;
using UnityEngine;
using Exceptions = System.Exceptions ;
using Object = UnityEngine.Object;

namespace Zallanex.ViewModels
{
	public class IsometricActorLoader : TalriTec.Mvvm.ViewModelBase , ITrackableLoading
	{
		public event EventHandler<BeginLoadingEventArgs> BeginLoading ;
		public event EventHandler Loaded ;
		public event EventHandler<ProgressUpdatedEventArgs> LoadingProgress ;
		public event EventHandler SkeletonUpdated ;

		public ActorRenderer actorRenderer;

		public Spine.SkeletonData FrontSkeleton { get { return frontSkeleton_ ; } }
		public Spine.SkeletonData BackSkeleton { get { return backSkeleton_ ; } }

		public Actors Actor {
			get{ return actor_ ; }
			set {
				actor_ = value ;
				UpdateActor_() ;
			}
		}

		public ActorEmotes Emotion { get; set; }

		public bool ignoreBoots { get; set; }

		private Spine.SkeletonData frontSkeleton_ ;
		private Spine.SkeletonData backSkeleton_ ;

		private string frontJson_ ;
		private string backJson_ ;
		private ClothAttachmentLoader attachmentLoader_ ;
		/// <summary>
		/// True when only the front skeleton JSON is expected, so CheckAndLoad_ does not wait for a
		/// back skeleton.
		/// </summary>
		private bool onlyFront_ ;

		/// <summary>
		/// Clothes passed to the loader whose ClothLoaded event has not yet arrived; Loaded fires
		/// when this set becomes empty.
		/// </summary>
		private HashSet<Clothes> loadingClothes_ ;

		/// <summary>
		/// One slot per cloth type, null when empty; skirts share the Pants slot. Undress indexes
		/// this directly, so a type outside these keys throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, Clothes> equippedClothes_ = new Dictionary<string, Clothes>()
		{
			{ ClothTypes.Accessory, null},
			{ ClothTypes.Boots, null},
			{ ClothTypes.Haircut, null},
			{ ClothTypes.Head, null},
			{ ClothTypes.Jacket, null},
			{ ClothTypes.Pants, null},
			{ ClothTypes.Skin, null},
		} ;

		public Shader clothShader;

		public IsometricActorLoader() { }

		[Inject]
		private MhlAmfTestDataContext DataContext { get; set; }

		[Inject]
		private TalriTec.Infrastructure.IAssetManager AssetManager { get; set; }

		[Inject]
		private IGameLogic GameLogic { get; set; }

		protected override void OnAwake()
		{
			clothShader = Shader.Find ("Fancy/ColorizeBlendVertexColor");

			loadingClothes_ = new HashSet<Clothes> () ;
			// The loader works on this GameObject with the colorizing shader found above, and its
			// load and unload events drive the skeleton rebuilds.
			attachmentLoader_ = new ClothAttachmentLoader (this.gameObject, clothShader) ;
			attachmentLoader_.ClothLoaded += HandleClothLoaded_ ;
			attachmentLoader_.ClothUnloaded += HandleClothUnloaded_ ;
		}

		private void HandleClothUnloaded_(object sender, ClothLoadedEventArgs e)
		{
			UpdateSkeletons_ () ;
		}

		private void HandleClothLoaded_(object sender, ClothLoadedEventArgs e)
		{
			// Any load that leaves other clothes pending raises LoadingProgress with 1F instead of
			// Loaded.
			loadingClothes_.Remove (e.Cloth);

			if ( loadingClothes_.Count == 0 ) {
				UpdateSkeletons_ () ;
				if ( Loaded != null ) {
					Loaded ( this, EventArgs.Empty ) ;
				}
			} else {
				if ( LoadingProgress != null ) {
					LoadingProgress ( this, new ProgressUpdatedEventArgs(1F) ) ;
				}
			}
		}

		/// <summary>
		/// Reparses whichever skeleton JSON is present. The parse goes through the cloth loader, so
		/// attachments reflect the current outfit, and the IsometricActor on this object, if any,
		/// is then notified directly.
		/// </summary>
		private void UpdateSkeletons_()
		{
			if ( !String.IsNullOrEmpty(frontJson_) ) {
				LoadSkeleton_ (ref frontSkeleton_, frontJson_) ;
				if ( frontSkeleton_ != null ) { frontSkeleton_.Name = "Front" ; }
			}

			if ( !String.IsNullOrEmpty(backJson_) ) {
				LoadSkeleton_ (ref backSkeleton_, backJson_) ;
				if ( backSkeleton_ != null ) { backSkeleton_.Name = "Back" ; }
			}

			if ( SkeletonUpdated != null ) {
				SkeletonUpdated ( this, new EventArgs() ) ;
			}

			if(gameObject.GetComponent<IsometricActor>())
				gameObject.GetComponent<IsometricActor>().HandleSkeletonUpdated_(this, new EventArgs());

		}

		/// <summary>
		/// Includes null entries for empty slots; Undress(Clothes) returns false for those.
		/// </summary>
		public Clothes[] Clothes { get { return equippedClothes_.Values.ToArray() ; } }

		public bool Undress(Clothes cloth)
		{
			if ( cloth == null ) { return false ; }
			// Example: a Skirt is looked up under Pants, so it is undressed only if the Pants slot
			// holds a cloth with the same id.
			var type = cloth.ClothType.code == ClothTypes.Skirt ? ClothTypes.Pants : cloth.ClothType.code ;
			Clothes equipped = equippedClothes_[type] ;
			if ( equipped == null ) { return false ; }
			if ( equipped.id == cloth.id ) {
				Undress ( type ) ;
				return true ;
			}
			return false ;
		}

		public void Undress(String type)
		{
			Clothes equipped = equippedClothes_[type] ;
			if ( equipped != null ) {
				attachmentLoader_.UnloadCloth (equipped, Emotion) ;
				equippedClothes_[type] = null ;
			}
		}

		public bool Dress(Clothes cloth)
		{
			if ( cloth == null ) { return false ; }

			// With ignoreBoots set, boots are refused, so they never enter loadingClothes_.
			if (ignoreBoots && cloth.ClothType.code == ClothTypes.Boots) { return false ; }

			var type = cloth.ClothType.code == ClothTypes.Skirt ? ClothTypes.Pants : cloth.ClothType.code ;
			Clothes equipped = null ;
			// Re-dressing the cloth already in the slot does nothing; a different cloth overwrites
			// the slot entry.
			if ( equippedClothes_.TryGetValue(type, out equipped) && equipped != null && equipped.id == cloth.id ) { return false ;}
			equippedClothes_[type] = cloth ;
			// Added before LoadCloth, so a load event raised for this cloth finds it in the
			// pending set.
			loadingClothes_.Add(cloth) ;
			attachmentLoader_.LoadCloth (cloth, Emotion) ;
			return true ;
		}

		private Actors actor_ ;
		private void UpdateActor_()
		{
			// A null Actor clears every slot, but an emote skeleton can still be loaded below.
			if ( Actor == null ) {
				foreach (var key in equippedClothes_.Keys.ToList()) { equippedClothes_[key] = null ; }
			}

			Zallanex.DataLayer.GeneratedAmf.Skeletons frontView = null ;
			onlyFront_ = false ;
			// An emote with its own skeleton replaces the actor's front view and skips the back
			// view.
			if ( Emotion != null && Emotion.Skeleton != null ) {
				// This is made for using body for emote.
				frontView = Emotion.Skeleton ;
				onlyFront_=true;
			} else {

				if ( Actor == null ) { return ; }
				frontView = Actor.FrontView ;
				if ( frontView == null )
				{
					Log.Error( "Actor [{0}] - {1} has no front skeleton", Actor.id, Actor.title ) ;
					// Loaded is posted through the dispatcher so listeners waiting on it are
					// released even though nothing loads.
					Dispatcher.Current.PostTask ( () => {
						if ( Loaded != null ) { Loaded ( this, EventArgs.Empty ) ; }
					} ) ;
					return ;
				}
				if(Actor.FrontView != null && Actor.BackView == null){
					onlyFront_ = true ;
				}
			}

			var frontAsset = AssetManager.Get<TalriTec.Assets.BinaryAsset>(frontView.skeletonDataJson) ;
			frontAsset.LazyCallOnAssetLoaded(ta => {
				if (ta.filePath != frontView.skeletonDataJson) {
					Debug.LogError("invalid skeleton file path: "+ ta.filePath + " for " + frontView.skeletonDataJson);
				}
				frontJson_ = ta.Text ;
				CheckAndLoad_();
			});

			if ( !onlyFront_ ) {
				var backAsset = AssetManager.Get<TalriTec.Assets.BinaryAsset>(Actor.BackView.skeletonDataJson) ;
				backAsset.LazyCallOnAssetLoaded(ta => {
					if (ta.filePath != Actor.BackView.skeletonDataJson) {
						Debug.LogError("invalid skeleton file path: "+ ta.filePath + " for " + Actor.BackView.skeletonDataJson);
						return ;
					}
					backJson_ = ta.Text ;
					CheckAndLoad_();
				}) ;
			}
		}

		/// <summary>
		/// Dressing starts once the front and back JSON are both present, or once the front is
		/// present when only a front is expected.
		/// </summary>
		private void CheckAndLoad_()
		{
			if ( !string.IsNullOrEmpty(backJson_) && !string.IsNullOrEmpty(frontJson_) ) {
				ResetClothes_ ();
			} else if(onlyFront_ && ! string.IsNullOrEmpty(frontJson_)){
				ResetClothes_();
			}
		}

		public List<Clothes> GetClothOfActor(Actors actor){
			// Same source choice as ResetClothes_: player equipment first, then the actor's
			// ClothSet; this returns an empty list where ResetClothes_ would have nothing.
			return GameLogic.HasPlayerCharacter(actor.id) ? GameLogic.GetPlayerCharacter(actor.id).m_equipment.ToClothSet().ToClothList() : actor.ClothSet != null ? actor.ClothSet.ToClothList() : new List<Clothes>();
		}

		private void ResetClothes_()
		{
			List<Clothes> toAttach = null ;
			// A player character's current equipment takes precedence over the actor's default
			// ClothSet.
			if (Actor != null && GameLogic.HasPlayerCharacter(Actor.id)) {
				toAttach = GameLogic.GetPlayerCharacter(Actor.id).m_equipment.ToClothSet().ToClothList() ;
			} else if ( Actor != null ) {
				if ( Actor.ClothSet != null ) {
					toAttach = Actor.ClothSet.ToClothList() ;
				} else {
					// With no clothes to dress, no cloth event will ever raise Loaded, so it is
					// posted here instead.
					Dispatcher.Current.PostTask ( () => {
						if ( Loaded != null ) { Loaded ( this, EventArgs.Empty ) ; }
					} ) ;
					Log.Error( "Unable to load Actor [{0}] - {1}, clothset is not set", Actor.id, Actor.title ) ;
				}
			}

			if ( toAttach != null ) {
				toAttach.ForEach ( c => {
					Dress(c);
				} ) ;
			}
		}

		public void UndressAll()
		{
			Clothes.ToList ().ForEach (c => {
				Undress(c);
			});
		}

		protected override void OnDestruction()
		{
			// Unhooked before UndressAll, so the unloads during teardown do not trigger skeleton
			// reparses.
			attachmentLoader_.ClothLoaded -= HandleClothLoaded_ ;
			attachmentLoader_.ClothUnloaded -= HandleClothUnloaded_;
			UndressAll () ;
		}

		/// <summary>
		/// On a parse error the exception is logged and skeletonData keeps its previous value.
		/// </summary>
		private void LoadSkeleton_(ref Spine.SkeletonData skeletonData, string text)
		{
			using(var reader = new StringReader(text))
			{
				var skeletonJson = new ActorJson ( attachmentLoader_ ) ;
				try {
					skeletonData = skeletonJson.ReadSkeletonData ( reader ) ;
				}
				catch ( Exception ex ) {
					Log.Error( "{0} - error loading skeleton: {1}", DisplayName, Exceptions.FullMessage(ex) ) ;
				}
			}
		}
	}
}
