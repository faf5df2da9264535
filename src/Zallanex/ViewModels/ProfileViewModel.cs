/*
 * Drives the profile window: the player's portrait, stat widgets, star level and two success bars.
 * OnPostAwake subscribes to events and builds a character portrait from a prefab. It also hides
 * the portrait while other windows are open and cycles emotes when the portrait is clicked. Game
 * start sets up the success bars. The first OnVisible binds the stat widgets to the physical and
 * then the social stats and starts watching star-level changes. Every showing picks an emote and
 * plays a scale tween. initialized_ stays false until the widgets are bound, and until then star
 * refreshes and actor changes are ignored.
 */
using System;
using System.Linq;
using TalriTec.EventModel;
using TalriTec.Infrastructure;
using TalriTec.Mvvm;
using Holoville.HOTween;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.UI;


namespace Zallanex.ViewModels
{
    public class ProfileViewModel : GuiWidgetViewModel
    {
        [Inject]
        public MhlAmfTestDataContext DataContext
        {
            get; set;
        }

        [Inject]
        public IGameLogic GameLogic
        {
            get; set;
        }

        [Inject]
        public IAssetManager AssetManger
        {
            get; set;
        }

        public SuccessLevelViewModel relationshipSuccess;
        public SuccessLevelViewModel careerSuccess;

        // Character
        public GameObject characterBase;
        // Stats
        public CharacterStatViewModel[] stats;
        // Close button
        public Button closeButton;

        public SpriteCollectionBuilder profileIcons_;
        public UnityEngine.UI.Image[] levelStars;

        CharacterViewModel character;
        private IAssetHandle<Texture2D> potraitHandle_;
        /// <summary>
        /// -1 means no emote has been chosen yet. SetPortrait then picks a random first emote and
        /// cycles through the rest in order afterwards.
        /// </summary>
        private int emotionIndex = -1;

        bool initialized_;

        protected override void OnPostAwake()
        {
            EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted_);

            profileIcons_ = new SpriteCollectionBuilder("profile sprites",
                tk2dSpriteCollectionSize.PixelsPerMeter(1.0f), 512, gameObject, true, true);

            AddSubscription(EventAggregator.GetEvent<ToggleProfileWindowEvent>().Subscribe(OnToggleProfile_));

            closeButton.onClick.AddListener(() => Visible = false);

            AddSubscription(EventAggregator.GetEvent<PlayerActorChanged>().Subscribe(OnActorPlayerChanged));

            // The portrait prefab is loaded from Resources and parented with worldPositionStays
            // false, so it takes characterBase's local layout. Its post-awake step is called here
            // explicitly.
            character = (Instantiate(Resources.Load("_prefabs/CharacterPortrait")) as GameObject).GetComponent<CharacterViewModel>();
            character.transform.SetParent(characterBase.transform, false);
            character.CallPostAwake();
            character.SetFlipX(true);

            // Hides the portrait when a window other than this one opens and no window besides the
            // new one and this profile is in the GUI's window list.
            EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe((a) =>
            {
                // hide character on opening another window
                if (character != null 
                    && !transform.GetComponentInParent<GuiViewModel>().windows.Any(w => w != a.Window 
                                                                                     && w != this) 
                    && a.Window != this)
                {
                    character.gameObject.SetActive(false);
                }
            });

            // Shows the portrait again when the list holds no window other than the closing one
            // and this profile.
            EventAggregator.GetEvent<WindowClosedEvent>().Subscribe((a) =>
            {
                // show character when no other window stays open
                if (character != null 
                    && !transform.GetComponentInParent<GuiViewModel>().windows.Any(w => w != a.Window && w != this)
                    )
                {
                    character.gameObject.SetActive(true);
                }
            });

            
            characterBase.GetComponent<Button>().onClick.AddListener(() => { OnClickPortrait(); });

        }

        protected override void OnVisible()
        {
            // Stat widgets are bound only on the first showing; later showings just refresh the
            // portrait and the animation.
            if (!initialized_)
            {
                // Physical stats come first, then social ones. Widget i is bound to stat i, and
                // extras on either side are skipped by InitializeStats_.
                var stat1 = DataContext.statGroups[StatGroups.PhysicalAttributes];
                var stats1 = stat1.StatsStatGroup.ToList();

                var stat2 = DataContext.statGroups[StatGroups.SocialAttributes];
                stats1.AddRange(stat2.StatsStatGroup.ToList());

                InitializeStats_(stats1.ToArray());

                // The filter passes only changes of the star-level stat, so other stat updates do
                // not redraw the stars.
                AddSubscription(EventAggregator.GetEvent<PlayerStatChangedEvent>()
                    .Subscribe(OnStatChanged, ThreadOption.UIThread,
                    attr => attr.Attribute.Code == Stats.StarLevel));

                RefreshStars();

            }

            SetPortrait();

            // Normalizing first stops repeated openings from compounding the scale. A scale of
            // (1,1,1) becomes about 0.866 per axis, and the tween then grows it to about 1.04 over
            // one second.
            character.transform.localScale = character.transform.localScale.normalized * 1.5f;
            HOTween.To(character.transform, 1, "localScale", character.transform.localScale * 1.2f).Play();

            EventAggregator.GetEvent<ProfileOpenedEvent>().Publish(new ProfileOpenedEventArgs() {IsOpen = true});

        }

        private void SetPortrait()
        {
            var actor = GameLogic.CurrentPlayerCharacter.Actor;

            var emotionTypes = DataContext.actorEmoteTypes.Values.ToList();

            if (emotionIndex == -1)
            {
                // The integer Range excludes its upper bound, so the first index is 0 to Count-1.
                // Later calls step forward and wrap, so with 4 emote types index 3 goes to 0.
                emotionIndex = UnityEngine.Random.Range(0, emotionTypes.Count);
            }
            else
            {
                emotionIndex++;
                emotionIndex %= emotionTypes.Count;
            }
            character.SetActorAndEmote(actor, emotionTypes[emotionIndex]);
        }

        private void OnActorPlayerChanged(PlayerActorChangedEventArgs obj)
        {
            // Nothing is rebound before the first OnVisible has bound the widgets.
            if (!initialized_)
            {
                return;
            }
            var dressedActor = GameLogic.CurrentPlayerCharacter.Actor;
            var basicEmote = dressedActor.ActorEmotesActor
                .FirstOrDefault(e => e.EmoteType.label == ActorEmoteTypes.Neutral);
            if (basicEmote == null)
            {
                basicEmote = dressedActor.ActorEmotesActor.FirstOrDefault();
            }
            
            RefreshStars();

            var stat1 = DataContext.statGroups[StatGroups.PhysicalAttributes];
            var stats1 = stat1.StatsStatGroup.ToList();

            var stat2 = DataContext.statGroups[StatGroups.SocialAttributes];
            stats1.AddRange(stat2.StatsStatGroup.ToList());

            // Rebinds every widget to the fresh statistic, in the same physical-then-social order
            // used at first binding.
            for (int i = 0; i < stats.Length; i++)
            {
                var charStatWidget = stats[i];
                var attr = GameLogic.GetStatistic(stats1[i].code);
                charStatWidget.PlayerAttribute = attr;
            }
        }

        protected override void OnHidden()
        {
            // Hiding announces the closed state and also closes any open popup, such as a
            // StatPopup opened from this window.
            EventAggregator.GetEvent<ProfileOpenedEvent>().Publish(new ProfileOpenedEventArgs() { IsOpen = false });

            EventAggregator.GetEvent<ClosePopupEvent>().Publish();
        }

        private void OnToggleProfile_(object obj)
        {
            Visible = !Visible;
        }

        [Inject]
        private IGuiIconsService IconsService { get; set; }

        private void OnGameStarted_(GameStartedEventArgs obj)
        {
            var stat1 = DataContext.statGroups[StatGroups.PhysicalAttributes];
            var stats1 = stat1.StatsStatGroup.ToList();

            var stat2 = DataContext.statGroups[StatGroups.SocialAttributes];
            stats1.AddRange( stat2.StatsStatGroup.ToList());

            BuildIcons_(stats1.ToArray());
        }
        
        private void BuildIcons_(Stats[] charStats)
        {
            relationshipSuccess.Awake();
            relationshipSuccess.Init(StatGroups.SocialAttributes);

            careerSuccess.Awake();
            careerSuccess.Init(StatGroups.PhysicalAttributes);

            // When the window is hidden, binding waits for the first OnVisible.
            if (Visible)
            {
                InitializeStats_(charStats);
            }
        }

        private void InitializeStats_(Stats[] charStats)
        {
            for (int i = 0; i < stats.Length && i < charStats.Length; i++)
            {
                var charStatWidget = stats[i];

                var attr = GameLogic.GetStatistic(charStats[i].code);

                charStatWidget.PlayerAttribute = attr;
            }

            // Setting the flag after binding is what lets RefreshStars and OnActorPlayerChanged
            // act.
            initialized_ = true;
        }

        private void OnStatChanged(PlayerStatChangedEventArgs obj)
        {
            RefreshStars();
        }

        void RefreshStars()
        {
            if (!initialized_)
            {
                return;
            }

            // All stars are hidden first. Then the first starsCount stars are shown with the
            // level's star picture; a null level leaves all of them hidden.
            foreach (var levelStar in levelStars)
            {
                levelStar.gameObject.SetActive(false);
            }

            var _level = GameLogic.GetStarLevel();
            if (_level != null)
            {
                for (int i = 0; i < _level.starsCount; ++i)
                {
                    levelStars[i].gameObject.SetActive(true);
                    var star = levelStars[i];
                    IconsService.InitializeImage(ref star, _level.StarType.Picture.image);
                }
            }
        }

        private void OnClickPortrait()
        {
            SetPortrait();
        }
    }
}
