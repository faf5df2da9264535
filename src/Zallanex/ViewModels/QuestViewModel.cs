/*
 * Unity UI view model for one quest entry. It binds a QuestModel to text, images, a goal counter
 * and a countdown, and switches the entry between an expanded and a collapsed layout. Init assigns
 * Quest, whose setter fills the texts, icon and sprites and then applies the visuals for the
 * quest's state. OnPostAwake subscribes to quest events filtered by the quest id: completion plays
 * a glow blink that destroys the GameObject when it ends, and abort destroys it at once. Update
 * ticks the countdown of timed quests, and the resource-origin methods change game statistics and
 * show floaters at the title.
 */
using System;

using TalriTec.JsTree;
using TalriTec.Mvvm;
using TalriTec.Infrastructure;
using TalriTec.EventModel;

using Zallanex.DataLayer.JsTree;
using Zallanex.DataLayer.Persistence;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;

using Ninject;
using UnityEngine;
using UnityEngine.UI;

using HOTween = Holoville.HOTween.HOTween;
using Tweener = Holoville.HOTween.Tweener;

namespace Zallanex.ViewModels
{
    public class QuestViewModel : ViewModelBase, IResourceOrigin
    {
        #region Injections

        [Inject]
        private MhlAmfTestDataContext Context { get; set; }

        [Inject]
        private IFollowupService FollowupService { get; set; }

        [Inject]
        private IGameLogic GameLogic { get; set; }

        [Inject]
        private IFloatersService FloatersService { get; set; }

        [Inject]
        private ISpriteManager SpriteManager { get; set; }

        [Inject]
        private IPersistenceService PersistenceService { get; set; }

        [Inject]
        private IAudioManager AudioManager { get; set; }

        [Inject]
        private IAssetManager AssetManager { get; set; }

        [Inject]
        private IGuiIconsService IconsService { get; set; }

        #endregion

        /// <summary>
        /// Scene references for the parts of the entry; the expanded layout uses the title, goal,
        /// panel, timer background and glow, and the collapsed layout uses minQuestGlow and
        /// questTimerSmall.
        /// </summary>
        public GameObject content;
        public Text title;
        public Text goal;
        public Text counterValue;
        public Image counterBackground;
        public Image questComplete;
        public Image questIcon;
        public Image iconBackground;
        public Image questFrame;
        public Image newQuestMarker;
        public Image questPanel;
        public Image questTimerBg;
        public Image questGlow;
        public Image minQuestGlow;
        public Image questTimerSmall;
        public Text[] timers;


        /// <summary>
        /// Format string for the panel sprite name; UpdateControls_ puts the normalized quest code
        /// in {0}.
        /// </summary>
        private const string panelName = "quest_panel_{0}_3slice_hd";
        /// <summary>
        /// Glow tints, set in OnAwake with zero alpha so the glow stays invisible until a blink
        /// raises GlowAlpha.
        /// </summary>
        private Color colorA;
        private Color colorB;
        private readonly string panelGlowName = "quest_glow_{0}_3slice_hd";

        private QuestModel quest_;
        /// <summary>
        /// True while the collapsed layout is shown; PlayOpen_ and PlayClose_ compare against it so
        /// a sound plays only on a real change of layout.
        /// </summary>
        private bool closeState_;
        private Tweener openCloseTween_;
        private string questCode_;
        /// <summary>
        /// Non-null while a blink tween runs. It is cleared by the tween's own callback, by
        /// StopBlinking, or before a new blink starts, and IsBlinking relies on that.
        /// </summary>
        private Tweener blinkTweener_;

        public QuestViewModel()
        {
        }

        /// <summary>
        /// Lowers the statistic by amount and shows a floater with the negative amount at the
        /// title's position, e.g. amount 5 leaves Value 5 lower and shows -5.
        /// </summary>
        public void SpendResource(string statCode, int amount)
        {
            GameStatistic s = GameLogic.GetStatistic(statCode);
            s.Value -= amount;
            FloatersService.CreateResourceSpent(title.transform.position, s.Statistic, -amount);
        }

        /// <summary>
        /// Mirror of SpendResource: raises the statistic and shows a reward floater with the
        /// positive amount.
        /// </summary>
        public void DropLoot(string statCode, int amount)
        {
            GameStatistic s = GameLogic.GetStatistic(statCode);
            s.Value += amount;
            FloatersService.CreateRewardDrop(title.transform.position, s.Statistic, amount);
        }

        private void OnForceQuestComplete_(ForceQuestCompleteArgs args)
        {
            Quest.SetState(EQuestState.eQS_COMPLETE);
        }

        /// <summary>
        /// Holding LeftControl completes any quest on click. Otherwise the click shows the
        /// followup, and it toggles the layout only if the new-quest marker was hidden. So the
        /// first click on a new quest just clears the marker without collapsing it.
        /// </summary>
        private void PressOnQuest()
        {
            if (Quest.IsComplete() || Input.GetKey(KeyCode.LeftControl))
            {
                Quest.SetState(EQuestState.eQS_COMPLETE);
            }
            else
            {
                ShowFollowup();
                if (!NewQuest)
                {
                    PressOnTab();
                }

                NewQuest = false;
            }
        }

        private void CompleteQuest()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Goes through Closed, so the hide flag is stored on the model and the layout and sound
        /// follow.
        /// </summary>
        public void PressOnTab()
        {
            Closed = !Closed;
        }

        /// <summary>
        /// HOTween animates this property by its string name "GlowAlpha", so renaming it breaks the
        /// blinks. The setter copies questGlow's full color, with the new alpha, onto both glow
        /// images, so minQuestGlow also takes questGlow's RGB.
        /// </summary>
        public float GlowAlpha
        {
            get { return questGlow.color.a; }
            set
            {
                Color c = questGlow.color;
                c.a = value;
                questGlow.color = c;
                minQuestGlow.color = c;
            }
        }

        public int StartValue { private get; set; }

        public bool CounterVisible
        {
            // Reports visible only when both the counter text and its background are active in the
            // hierarchy.
            get { return counterValue.gameObject.activeInHierarchy && counterBackground.gameObject.activeInHierarchy; }
            set
            {
                counterValue.gameObject.SetActive(value);
                counterBackground.gameObject.SetActive(value);
            }
        }

        public bool QuestComplete
        {
            get { return questComplete.gameObject.activeInHierarchy; }
            set { questComplete.gameObject.SetActive(value); }
        }

        private void UpdateTakeReward_()
        {
        }

        public bool NewQuest
        {
            get { return newQuestMarker.gameObject.activeInHierarchy; }
            set { newQuestMarker.gameObject.SetActive(value); }
        }

        public string Title { get; private set; }

        public string Goal { get; private set; }

        public bool Closed
        {
            // Backed by Quest.Hide, so this throws until Quest has been assigned.
            get { return Quest.Hide; }
            set
            {
                // The model is written first because the check below reads the value back through
                // the getter.
                Quest.Hide = value;

                if (Closed)
                {
                    PlayClose_(true);
                }
                else
                {
                    PlayOpen_(true);
                }
            }
        }

        private void PlayOpen_(bool playSound_)
        {
            title.gameObject.SetActive(true);
            goal.gameObject.SetActive(true);
            questPanel.gameObject.SetActive(true);
            // The timer background is only restored for quests that have a time limit (liveTime >
            // 0).
            if (Quest.QuestContext.liveTime > 0)
            {
                questTimerBg.gameObject.SetActive(true);
            }
            questGlow.gameObject.SetActive(true);

            minQuestGlow.gameObject.SetActive(false);
            questTimerSmall.gameObject.SetActive(false);

            // No sound plays if the entry was already open, or when called with playSound_ false.
            if (playSound_ && closeState_ && AudioManager != null)
            {
                AudioManager.PlaySoundByCode("general_quest_in");
            }

            closeState_ = false;
        }

        private void PlayClose_(bool playSound_)
        {
            title.gameObject.SetActive(false);
            goal.gameObject.SetActive(false);
            questPanel.gameObject.SetActive(false);
            questTimerBg.gameObject.SetActive(false);
            questGlow.gameObject.SetActive(false);

            minQuestGlow.gameObject.SetActive(true);
            // Collapsed timed quests show the small timer instead of the full timer background.
            if (Quest.QuestContext.liveTime > 0)
            {
                questTimerSmall.gameObject.SetActive(true);
            }

            if (playSound_ && !closeState_ && AudioManager != null)
            {
                AudioManager.PlaySoundByCode("general_quest_out");
            }

            closeState_ = true;    
        }

        private SaveData PersistentData { get; set; }

        protected override void OnAwake()
        {
            // Both tints have zero alpha, so glows stay hidden until a blink tween raises
            // GlowAlpha.
            colorA = new Color32(231, 169, 0, 0);
            colorB = new Color32(172, 251, 0, 0);
        }

        protected override void OnPostAwake()
        {
            // Each filter below reads Quest.QuestContext.id, so Init must assign Quest before any
            // of these events is published.
            IEventAggregator events = NiftyInsert.Get<IEventAggregator>();
            IPersistenceService persistence = NiftyInsert.Get<IPersistenceService>();
            PersistentData = persistence.Data;

            AddSubscription(
                events.GetEvent<QuestCompleteEvent>().Subscribe(
                    OnQuestComplete,
                    args => args.Quest.id == Quest.QuestContext.id));

            AddSubscription(
                events.GetEvent<QuestAbortEvent>().Subscribe(
                    OnQuestAbort,
                    args => args.m_iQuestId == Quest.QuestContext.id));

            AddSubscription(
                events.GetEvent<QuestGoalUpdatedEvent>().Subscribe(
                    OnQuestGoalUpdate,
                    args => args.Quest.id == Quest.QuestContext.id));

            // Clicking anywhere on the entry's Button runs PressOnQuest; this needs a Button
            // component on the same GameObject.
            this.GetComponent<Button>().onClick.AddListener(this.PressOnQuest);

            AddSubscription(
                events.GetEvent<ForceQuestCompleteEvent>().Subscribe(
                    OnForceQuestComplete_,
                    args => args.Quest.id == Quest.QuestContext.id));
        }

        /// <summary>
        /// Same visual change as the complete branch of Init: it hides the timer and counter and
        /// sets a "_complete" code such as "secondary_complete". It then starts the blink that
        /// destroys the entry when it finishes.
        /// </summary>
        private void OnQuestComplete(QuestCompleteEventArgs args)
        {
            questTimerBg.gameObject.SetActive(false);
            QuestComplete = true;
            CounterVisible = false;
            NewQuest = false;
            QuestCode = string.Format("{0}_complete", Quest.QuestContext.Group.code);
            StartBlinking();
        }

        private void OnQuestAbort(QuestAbortEventArgs args)
        {
            // The check keeps an abort from failing after the entry has already been destroyed.
            if (gameObject != null)
            {
                DestroyImmediate(gameObject);
            }
        }

        private void OnQuestGoalUpdate(QuestGoalUpdatedEventArgs args)
        {
            // Shows progress as "value / target", e.g. 3 of 5 gives "3 / 5", and flashes the glow
            // once.
            counterValue.text = string.Format("{0} / {1}", args.GoalValue, args.GoalTarget);
            BlinkOnce();

            // For quests marked showSmhInstantly, the followup is shown again on each update that
            // does not yet reach the target.
            if (quest_.QuestContext.showSmhInstantly && args.GoalValue != args.GoalTarget)
            {
                ShowFollowup();
            }
        }

        protected override void OnDestruction()
        {
            // Clears the link set in Init so the model no longer points at this destroyed view.
            if (Quest != null)
            {
                Quest.SetResourceOrigin(null);
            }
        }

        public void ShowFollowup()
        {
            // Runs the quest's activation action, if one is set, with the followup service.
            Quest.QuestContext.smhActivate.InvokeIfSet(FollowupService);
        }

        public void Hide()
        {
        }

        /// <summary>
        /// Expected first call after creating the entry. It binds the model, shows the timer
        /// background only for timed quests, and applies the start/doing or complete visuals. It
        /// always fills the counter, and a hidden quest is then collapsed without sound.
        /// </summary>
        public void Init(QuestModel quest, int iStartCount, bool bIsNewQuest)
        {
            // The Quest setter fills the texts, sprites and icon, and can show the followup before
            // the state checks below run.
            Quest = quest;
            Quest.SetResourceOrigin(this);
            StartValue = iStartCount;

            questTimerBg.gameObject.SetActive(false);
            if (Quest.QuestContext.liveTime > 0)
            {
                questTimerBg.gameObject.SetActive(true);
            }

            if (quest.State == EQuestState.eQS_START || quest.State == EQuestState.eQS_DOING)
            {
                NewQuest = bIsNewQuest;
                CounterVisible = true;
                // A new or running quest flashes once and plays its init sound; a complete quest
                // instead starts the blink that ends by destroying the entry.
                BlinkOnce();
                if (AudioManager != null)
                {
                    AudioManager.PlaySoundByCode(Quest.QuestContext.initSound);
                }
            }

            if (quest.State == EQuestState.eQS_COMPLETE)
            {
                QuestComplete = true;
                CounterVisible = false;
                NewQuest = false;
                QuestCode = string.Format("{0}_complete", Quest.QuestContext.Group.code);
                StartBlinking();
            }

            counterValue.text = string.Format("{0} / {1}", Quest.GetGoalValue(), Quest.GetGoalTarget());

            if (Quest.Hide)
            {
                // Silent collapse that also sets closeState_, so a later open plays the "in"
                // sound.
                PlayClose_(false);
            }
        }

        private void Update()
        {
            // Only a running quest with a time limit counts down; endtime of zero or less means no
            // end time is known, and nothing happens.
            if (Quest.State == EQuestState.eQS_DOING && Quest.QuestContext.liveTime > 0)
            {
                int endtime = Quest.GetEndQuestUnixTime();
                if (endtime > 0)
                {
                    // Seconds left, e.g. end 1000 and now 940 gives 60, shown as "00:01:00" on
                    // every timer text.
                    int left = endtime - (int) (TimeHelper.unixTime());
                    if (left >= 0)
                    {
                        System.TimeSpan t = System.TimeSpan.FromSeconds(left);
                        foreach (Text timerText in timers)
                        {
                            timerText.text = t.ToString();
                        }
                    }
                    else
                    {
                        // Once the time has passed, the quest is set to abort; the abort event, if
                        // published for it, destroys the entry.
                        Quest.SetState(EQuestState.eQS_ABORT);
                    }
                }
            }
        }

        public string QuestCode
        {
            get { return questCode_; }
            // Each assignment restyles the sprites and colors through UpdateControls_.
            set
            {
                questCode_ = value;
                UpdateControls_();
            }
        }

        public bool IsBlinking
        {
            get { return blinkTweener_ != null; }
        }

        /// <summary>
        /// Finishes any running blink, then tweens GlowAlpha to 1 over 0.25 s. Two yoyo loops bring
        /// it back down, so a blink lasts about 0.5 s.
        /// </summary>
        public void BlinkOnce()
        {
            if (blinkTweener_ != null)
            {
                blinkTweener_.Complete();
                blinkTweener_ = null;
            }
            blinkTweener_ =
                HOTween.To(
                    this,
                    0.25f,
                    new Holoville.HOTween.TweenParms().
                        Prop("GlowAlpha", 1f).
                        Ease(Holoville.HOTween.EaseType.EaseInOutCubic).
                        Loops(2, Holoville.HOTween.LoopType.YoyoInverse).
                        OnComplete(() => { blinkTweener_ = null; }));
        }

        /// <summary>
        /// Same tween as BlinkOnce, but its end calls CompleteQuest, which destroys this
        /// GameObject.
        /// </summary>
        public void StartBlinking()
        {
            if (blinkTweener_ != null)
            {
                blinkTweener_.Complete();
                blinkTweener_ = null;
            }
            blinkTweener_ =
                HOTween.To(
                    this,
                    0.25f,
                    new Holoville.HOTween.TweenParms().
                        Prop("GlowAlpha", 1f).
                        Ease(Holoville.HOTween.EaseType.EaseInOutCubic).
                        Loops(2, Holoville.HOTween.LoopType.YoyoInverse).
                        OnComplete(CompleteQuest));
        }

        /// <summary>
        /// Stops a running blink right away and hides the glow by setting its alpha to 0.
        /// </summary>
        public void StopBlinking()
        {
            if (!IsBlinking)
            {
                return;
            }

            blinkTweener_.Kill();
            blinkTweener_ = null;
            GlowAlpha = 0f;
        }

        private void UpdateControls_()
        {
            // Daily quests reuse the main artwork: "daily" maps to "main" and "daily_complete" to
            // "main_complete".
            string questCode = QuestCode;
            if (QuestCode == "daily")
            {
                questCode = "main";
            }
            else if (QuestCode == "daily_complete")
            {
                questCode = "main_complete";
            }

            // The glow sprite uses the group code without the "_complete" suffix, e.g. a completed
            // daily quest gets "quest_glow_main_3slice_hd" while its panel gets
            // "quest_panel_main_complete_3slice_hd".
            string col_code = Quest.QuestContext.Group.code;
            if (col_code == "daily")
            {
                col_code = "main";
            }

            questPanel.sprite = this.SpriteManager.GetSprite(string.Format(panelName, questCode), true);
            questGlow.sprite = this.SpriteManager.GetSprite(string.Format(panelGlowName, col_code), true);
            try
            {
                // Only "main" and the secondary/default case set the counter and timer sprites.
                // The two complete cases change the icon background, glows and, for main, the
                // frame, and keep the sprites from the earlier code. Any code not listed is styled
                // as secondary.
                switch (questCode)
                {
                    case "main":
                        questGlow.color = colorA;
                        minQuestGlow.color = colorA;
                        iconBackground.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestBlobMainHd);
                        counterBackground.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestCounterMain3SliceHd);
                        questFrame.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestFrameMainHd);
                        questTimerBg.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestTimerMainHd);
                        questTimerSmall.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestTimerMainCollapsedHd);
                        break;
                    case "secondary_complete":
                        iconBackground.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestBlobCompleteHd);
                        questGlow.color = colorB;
                        minQuestGlow.color = colorA;
                        break;
                    case "main_complete":
                        iconBackground.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestBlobCompleteHd);
                        questFrame.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestFrameMainCompleteHd);
                        questGlow.color = colorB;
                        minQuestGlow.color = colorA;
                        break;
                    case "secondary":
                    default:
                        iconBackground.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestBlobSecondaryHd);
                        counterBackground.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestCounterSecondary3SliceHd);
                        questFrame.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestFrameSecondaryHd);
                        questTimerBg.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestTimerSecondaryHd);
                        questTimerSmall.sprite =
                            this.SpriteManager.GetSprite(MainGuiHdAtlas.QuestTimerSecondaryCollapsedHd);
                        // Secondary quests use their own blue tint, also with zero alpha, instead
                        // of colorA.
                        questGlow.color = new Color32(67, 111, 228, 0);
                        minQuestGlow.color = colorA;
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Log.Error(ex.ToString());
            }
        }

        public QuestModel Quest
        {
            get { return quest_; }
            set
            {
                // Assigning the same model again does nothing, so the followup is not reset or
                // shown a second time.
                if (quest_ == value)
                {
                    return;
                }

                quest_ = value;
                // quest_ is assigned first because setting QuestCode runs UpdateControls_, which
                // reads Quest.QuestContext.Group.code.
                QuestCode = quest_.QuestContext.Group.code;
                UpdateGoals_();
                if (Quest == null)
                {
                    return;
                }
                UpdateIcon_();

				// Resets the followup service before each new quest, then shows the followup right
				// away if the quest asks for it.
				FollowupService.ResetSmh();
				if (quest_.QuestContext.showSmhInstantly)
				{
					ShowFollowup();
				}
            }
        }

        private void UpdateIcon_()
        {
            // A missing or broken icon only gets logged, with the quest id when the context
            // exists, so binding goes on.
            try
            {
                IconsService.InitializeImage(ref questIcon, Quest.QuestContext.Icon.image);
            }
            catch
            {
                if (Quest != null && Quest.QuestContext != null)
                {
                    Log.Error("Icon missiont for quest {0}", Quest.QuestContext.id);
                }
                else
                {
                    Log.Error("Quest is corrupted");
                }
            }
        }

        private void UpdateGoals_()
        {
            goal.text = Quest.QuestContext.desc;
            // With runtime debugging tools enabled, the title is prefixed with the quest id, e.g.
            // "[12] Title".
            title.text = MhlUtils.ShowRuntimeDebuggingTools ? string.Format("[{0}] {1}", Quest.QuestContext.id, Quest.QuestContext.title) : Quest.QuestContext.title;
        }
    }

}
