/*
 * Shared base for minigame panels that fills a two-sided layout, player against opponent,
 * according to the minigame type. Initialize_ stores the minigame, shows its title, hooks the next
 * button to the subclass's NextClickHandle_, and picks a layout by type code: cheerleader, match
 * or date, while any other code is only logged. OnPostAwake resolves the data context, game logic
 * and floaters services, which the layout methods read, so it has to run before Initialize_.
 * SetResource_ builds one icon-and-value row per stat code and can put a background behind
 * physical and social attributes. Portraits hide when any window opens and reappear when the last
 * one closes.
 */
using System;
using TalriTec.Mvvm;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using Zallanex.DataLayer.GeneratedAmf;
using TalriTec.Managers;
using System.Linq;
using Zallanex.Infrastructure;
using Zallanex.Events;
using Zallanex;
using TalriTec.Infrastructure;

using TalriTec.EventModel;
using Services.GUIGenClass.Prefabs;


namespace Zallanex.ViewModels
{
    public abstract class MinigameBase : ViewModelBase
    {
        public GameObject centerLayout;
        public Text minigameNameText, opponentName, playerName;
        public Button next;
        public Image leftLogo, rightLogo;
        public GameObject innerBar, playerCharacteristic, opponentCharacteristic;

        public VerticalLayoutGroup leftBlock, rightBlock;
        public Minigames Minigame { get; set; }
        protected MhlAmfTestDataContext DataContext_ { get; set; }
        protected IGameLogic GameLogic_ { get; set; }
        protected IFloatersService FloatersService_ { get; set; }

    

        /// <summary>
        /// Read on every access, so it follows whichever character is current.
        /// </summary>
        protected Actors Player_ { get { return GameLogic_.CurrentPlayerCharacter.Actor; } }
       
       
        /// <summary>
        /// Subclass reaction to the next button, hooked up in Initialize_.
        /// </summary>
        protected abstract void NextClickHandle_();

        private static Dictionary<string, int> type2Index = new Dictionary<string, int>() { { "cheerleader", 0}, { "match", 2}, { "date", 1} };
        protected override void OnPostAwake()
        {
            DataContext_   = NiftyInsert.Get<MhlAmfTestDataContext>();
            GameLogic_     = NiftyInsert.Get<IGameLogic>();
            FloatersService_ = NiftyInsert.Get<IFloatersService>();
  
        }
        /// <summary>
        /// Keys are stat codes looked up in the data context's stats table, and values are shown as
        /// given; isLarge picks the large or the small minigame icon. Each row also gets a
        /// StatisticInformationViewModel, post-awoken by hand and initialized with the stat code.
        /// </summary>
        protected void SetResource_<T1>(Dictionary<string, string> resources,bool isLarge,  Transform parent,bool background = false) where T1 : GenClassTextPrefab, new()
        {
            foreach(var resource in resources)
            {
                var stat =  DataContext_.stats[resource.Key];
                var statValueVm = GenClassTextPrefab.CreateIn<T1, AmountResourceViewModel>(parent);

                var info = statValueVm.gameObject.AddComponent<StatisticInformationViewModel>();
                info.CallPostAwake();
                info.Initialize(resource.Key);

                statValueVm.SetIconAndValue(isLarge ? stat.StatIcon.MinigameLargeIcon.image : stat.StatIcon.MinigameSmallIcon.image  , resource.Value);
                if (background)
                {
                    // A background is added only when requested and only for physical or social
                    // attribute stats.
                    if (stat.statGroupCode == StatGroups.PhysicalAttributes || stat.statGroupCode == StatGroups.SocialAttributes)
                        statValueVm.SetBackground(MainGuiHdAtlas.MgRewardBlobHd);
                }
            }
        }

        /// <summary>
        /// This overload turns numbers into text, e.g. {"str", 12} becomes "12", and never adds
        /// backgrounds.
        /// </summary>
        protected void SetResource_<T1>(Dictionary<string, int> resources, bool isLarge, Transform parent) where T1 : GenClassTextPrefab, new()
        {
            var converted = resources.ToDictionary(k => k.Key, k => k.Value.ToString());
            SetResource_<T1>(converted, isLarge, parent, false);
        }
        /// <summary>
        /// One left-side row per stat, bound to the player's own value from game logic.
        /// </summary>
        private void InitializeStats_(HashSet<Stats> stats, Transform parent)
        {
            foreach (var stat in stats)
            {
                var statViewModel = GenClassTextPrefab.CreateIn<GenClassLeftSmallStat, MiniCharacterStatViewModel>(parent);
                statViewModel.PlayerAttribute = GameLogic_.GetStatistic(stat.code);
            }
        }
        /// <summary>
        /// Right-side row showing a fixed value with its stat code, used for the opponent team's
        /// numbers.
        /// </summary>
        private void InitializeStat_(string code, int value, Transform parent)
        {
            var statViewModel = GenClassTextPrefab.CreateIn<GenClassRightSmallStat, MiniCharacterStatViewModel>(parent);
            statViewModel.SetValueAndStat( value , code );
        }

        /// <summary>
        /// Loads the portrait prefab, shows the actor with the emote and flips it if asked. It
        /// anchors the portrait bottom-centre, 100 units up, with ignoreLayout set so the parent's
        /// layout group does not place it.
        /// </summary>
        protected void InitializePortrait_(string name, Actors actor, string emote, bool flip, Transform parent)
        {
            var gameobject = Instantiate(Resources.Load("_prefabs/CharacterPortrait")) as GameObject;
            var character = gameobject.GetComponent<CharacterViewModel>();
            character.CallPostAwake();


            character.SetActorAndEmote(actor, emote, true);
            character.SetFlipX(flip);
            character.gameObject.AddComponent<LayoutElement>().ignoreLayout = true;

            RectTransform rect = character.GetComponent<RectTransform>();
            rect.pivot = new Vector2(0.5f, 0);
            rect.anchorMax = new Vector2(0.5f, 0);
            rect.anchorMin = new Vector2(0.5f, 0);
            rect.anchoredPosition = new Vector2(0, 100);
            character.transform.SetParent( parent ,false );
            

            // These handlers stay subscribed; the null check skips a portrait that has been
            // destroyed.
            EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe((WindowOpenedEventArgs a) =>
            {
                if (character != null)
                    character.gameObject.SetActive( false );
            });
            EventAggregator.GetEvent<WindowClosedEvent>().Subscribe((WindowClosedEventArgs a) =>
            {
                // The portrait shows again only when the closing window is the only entry in the
                // parent GuiViewModel's list, so with two windows open, closing one keeps it
                // hidden.
                if (character != null && !GetComponentInParent<GuiViewModel>().windows.Any(w=>w != a.Window))
                    character.gameObject.SetActive( true );
            });
        }

        /// <summary>
        /// Handles for logo textures loaded lazily by the match layout.
        /// </summary>
        private List<IAssetHandle<Texture2D>> assets = new List<IAssetHandle<Texture2D>>(); 

        /// <summary>
        /// Date layout: both characteristic panels and both logos are hidden, and both names and
        /// portraits are shown, the opponent's flipped on the right.
        /// </summary>
        protected virtual void InitializeDate_()
        {
            opponentCharacteristic.gameObject.SetActive( false );
            playerCharacteristic.gameObject.SetActive( false );

            leftLogo.rectTransform.parent.gameObject.SetActive( false );
            rightLogo.rectTransform.parent.gameObject.SetActive( false );

            playerName.text = Player_.title;
            opponentName.text = Minigame.Friend.title;

            InitializePortrait_("playerCharacter", Player_ , Minigame.PlayerEmote.label, false, leftBlock.transform);
            InitializePortrait_("opponentCharacter", Minigame.Friend, Minigame.EmoteFriend.label, true, rightBlock.transform);
        }

        /// <summary>
        /// Match layout: opponent logo and name, the player's physical stats on the left and the
        /// team's four numbers on the right.
        /// </summary>
        protected virtual void InitializeMatch_()
        {
            assets.Add( rightLogo.LazyUpdateFromAsset( Minigame.OpponentTeam.logo ) );
            opponentName.text = Minigame.OpponentTeam.title;

            InitializeStats_(DataContext_.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup, leftBlock.transform);

            var resorces = new Dictionary<string, int>(){
                {"str", Minigame.OpponentTeam.strength},
                {"end", Minigame.OpponentTeam.endurance},
                {"spd", Minigame.OpponentTeam.speed},
                {"dex", Minigame.OpponentTeam.dexterity}};

            foreach (var pair in resorces)
            {
                InitializeStat_(pair.Key, pair.Value, rightBlock.transform);
            }
        }

        /// <summary>
        /// Cheerleader layout: no opponent panel or inner bar, the player's flipped portrait on the
        /// right and physical stats on the left.
        /// </summary>
        protected virtual void InitializeCheerleader_()
        {
            opponentCharacteristic.gameObject.SetActive( false );
            innerBar.gameObject.SetActive( false );
            InitializePortrait_("playerCharacter", Player_, ActorEmoteTypes.Neutral, true, rightBlock.transform);
            InitializeStats_(DataContext_.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup, leftBlock.transform);
        }

        protected void Initialize_(Minigames minigame)
        {
            Minigame = minigame;

            minigameNameText.text = minigame.title;
            // Each call adds another listener to the button.
            next.onClick.AddListener( NextClickHandle_ );
            switch (Minigame.MinigameType.code)
            {
                case "cheerleader":
                    InitializeCheerleader_();
                    break;
                case "match":
                    InitializeMatch_();
                    break;
                case "date":
                    InitializeDate_();
                    break;
                default:
                    Logger.AddRecord( "Not valid minigame[" + Minigame.id + "] type", Logger.LoggerLevel.ERROR );
                    break;
            }
        }
    }
}
