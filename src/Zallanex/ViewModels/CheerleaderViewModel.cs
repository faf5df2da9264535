/*
 * Runs one round of the cheerleader rhythm game. GameStart derives arrow speeds from the settings
 * and starts the countdown coroutine and the arrow control. Each CheerleaderResultClickEvent adds
 * the score times the current multiplier, moves the bonus step up or down, and sets the arrow
 * speed for that step. It also queues a random dance move for the hit direction on the lead and
 * friend skeletons. When time runs out, CheerleaderStop_ either awards match rewards and advances
 * the match or, with no match data, publishes CheerleaderFinishEvent with the score.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using TalriTec.Mvvm;

using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels {
    public class CheerleaderViewModel : MatchBaseStateViewModel {
        /// <summary>
        /// One name is picked at random from the list for the hit direction. A Directions value
        /// without a key here would make the lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<Directions, List<string>> animations = new Dictionary<Directions, List<string>> {
            { Directions.Up, new List<string>{ "move_3", "move_6", "move_9" } },
            { Directions.Down, new List<string>{ "move_7", "move_8" } },
            { Directions.Left, new List<string>{ "move_1", "move_2", "move_10" } },
            { Directions.Right, new List<string>{ "move_4", "move_5" } }
        };

        private const string idleAnimation = "idle_1";

        public ArrowControlViewModel arrowControl;

        public ScoreCounterViewModel scoreCounter;

        public SkeletonAnimation cheerlead;

        public SkeletonAnimation[] friendCheedlead;

        public BonusViewModel bonus;

        private int score_;

        public Text textTimer;

        public Image progressTimer;

        /// <summary>
        /// Indexed by bonus.Step: entry 0 is the base speed and entries 1 to 3 are the multiplier
        /// speeds, so a Step outside 0..3 throws.
        /// </summary>
        private List<float> speeds;

        private bool stoping_ = false;

        /// <summary>
        /// Starts at 0 until a CheerleaderMultChangeEvent arrives, so any hit scored before then
        /// adds nothing.
        /// </summary>
        private int mult_;

        private DataLayer.GeneratedAmf.CheerleaderSettings cheerleaderSetting_;

        /// <summary>
        /// Match path: the settings come from the match template, and MatchData_ is set, which
        /// later sends CheerleaderStop_ down the reward branch.
        /// </summary>
        public override void Initialize(MatchData matchData) {
            base.Initialize(matchData);
            cheerleaderSetting_ = matchData.MatchTemplate.CheerleaderSettings;
            GameStart();
        }

        protected override void OnAwake() {
            EventAggregator.GetEvent<CheerleaderResultClickEvent>().
                Subscribe(CheerleaderResultClickEventHandler_);
            EventAggregator.GetEvent<CheerleaderMultChangeEvent>().Subscribe(CheerleaderMultChangeEventHandler_);
        }

        private void CheerleaderMultChangeEventHandler_(int obj) {
            mult_ = obj;
        }

        /// <summary>
        /// fullTime is kept so the fill shows the fraction of time left. With 60 s, after 15 s the
        /// fill is 0.75, and 75.4 s left displays as 01:15. The stop runs only if the loop ended by
        /// running out of time, not because stoping_ was set.
        /// </summary>
        private IEnumerator Timer_(float timeout) {
            float fullTime = timeout;
            while(timeout > 0 && !stoping_) {
                TimeSpan span = TimeSpan.FromSeconds(timeout);
                textTimer.text = string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
                timeout -= Time.deltaTime;
                progressTimer.fillAmount = timeout / fullTime;
                yield return null;
            }
            textTimer.text = "00:00";
            if(!stoping_) {
                arrowControl.Stop();
                CheerleaderStop_();
            }
        }

        /// <summary>
        /// Standalone path used by the Cheerleader host. MatchData_ is not set here, so the stop
        /// publishes CheerleaderFinishEvent instead.
        /// </summary>
        public void Initialize(DataLayer.GeneratedAmf.CheerleaderSettings obj) {
            cheerleaderSetting_ = obj;
            GameStart();
        }

        public void GameStart() {
            stoping_ = false;
            // Each speed is the arrow area width divided by a setting. For example, a width of 800
            // and a setting of 4 gives 200.
            speeds = new List<float> {
                (float)(arrowControl.Width/cheerleaderSetting_.speed),
                (float)(arrowControl.Width/cheerleaderSetting_.mult1Speed),
                (float)(arrowControl.Width/cheerleaderSetting_.mult2Speed),
                (float)(arrowControl.Width/cheerleaderSetting_.mult3Speed),
            };
            arrowControl.Speed = speeds[0];
            bonus.Initialize(cheerleaderSetting_);
            StartCoroutine(Timer_(cheerleaderSetting_.time));
            arrowControl.Initialize();
        }

        /// <summary>
        /// When the lead skeleton reports no current animation because its queued moves have
        /// finished, the idle loop restarts on it and on every friend skeleton together.
        /// </summary>
        private void FixedUpdate() {
            if(string.IsNullOrEmpty(cheerlead.AnimationName)) {
                cheerlead.state.SetAnimation(0, idleAnimation, true);

                foreach(SkeletonAnimation anim in friendCheedlead) {
                    anim.state.SetAnimation(0, idleAnimation, true);
                }
            }
        }

        private void CheerleaderStop_() {
            if(MatchData_ != null) {
                foreach(KeyValuePair<string, int> res in MatchData_.MatchTemplate.cheerleaderRewards) {
                    MatchData_.AddPlayerStat(res.Key, res.Value);
                }
                EventAggregator.GetEvent<MatchNextStateEvent>().Publish(MatchMinigameCommands.Next);
            } else {
                // The raw accumulated score goes to the host, which compares it with
                // completePoint.
                EventAggregator.GetEvent<Events.CheerleaderFinishEvent>().Publish(new Events.CheerleaderFinishEventArgs(cheerleaderSetting_, score_));
            }
            // Set after the stop so that the timer loop, if still running, exits without stopping
            // a second time.
            stoping_ = true;
        }

        private void CheerleaderResultClickEventHandler_(CheerleaderResultClickEventArgs obj) {
            // For example, a hit worth 30 with multiplier 2 adds 60.
            int s = obj.Score * mult_;
            score_ += s;
            scoreCounter.SetScore(score_);
            if(obj.Bonus) {
                bonus.UpBonus();
            } else {
                bonus.DownBonus();
            }
            // Read after the bonus moves so the speed matches the new step.
            arrowControl.Speed = speeds[bonus.Step];

            List<string> anims = animations[obj.Direction];
            // The integer Random.Range excludes its upper bound, so every index in the list can be
            // drawn.
            int id = UnityEngine.Random.Range(0, anims.Count);
            string a = anims[id];
            // Queued after the current move with no delay, so rapid hits chain moves rather than
            // cutting them off.
            cheerlead.state.AddAnimation(0, a, false, 0);
            foreach(SkeletonAnimation anim in friendCheedlead) {
                anim.state.AddAnimation(0, a, false, 0);
            }
        }

        /// <summary>
        /// Unsubscribes both handlers and destroys the skeleton objects along with the view.
        /// </summary>
        protected override void OnDestruction() {
            EventAggregator.GetEvent<CheerleaderResultClickEvent>().
                Unsubscribe(CheerleaderResultClickEventHandler_);
            EventAggregator.GetEvent<CheerleaderMultChangeEvent>().Unsubscribe(CheerleaderMultChangeEventHandler_);
            Destroy(cheerlead.gameObject);
            foreach(SkeletonAnimation anim in friendCheedlead) {
                Destroy(anim.gameObject);
            }
        }
    }

    public class CheerleaderClickEvent: TalriTec.EventModel.CompositeEvent<Directions> { }

    public class CheerleaderMultChangeEvent: TalriTec.EventModel.CompositeEvent<int> { }

    public class CheerleaderResultClickEvent: TalriTec.EventModel.CompositeEvent<CheerleaderResultClickEventArgs> { }

    /// <summary>
    /// Carries one judged hit: the points before the multiplier, whether it raises the bonus step,
    /// and the direction used to pick the dance move.
    /// </summary>
    public class CheerleaderResultClickEventArgs {
        public CheerleaderResultClickEventArgs(int score, bool bonus, Directions direction) {
            Score = score;
            Bonus = bonus;
            Direction = direction;
        }

        public int Score { get; set; }

        public bool Bonus { get; set; }

        public Directions Direction { get; set; }
    }

    public class CheerleaderStopEvent: TalriTec.EventModel.CompositeEvent { }
}
