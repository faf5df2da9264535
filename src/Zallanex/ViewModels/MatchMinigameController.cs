/*
 * Drives the match screen flow (welcome dialog, match, break, cheerleader, end) as a state machine
 * fed by MatchNextStateEvent commands. MatchStart_ stores the template and minigame and opens the
 * match scene, then MatchState_ builds a fresh MatchData and the transition table and publishes
 * the first Next command. Each transition swaps the on-screen view model for a new prefab instance
 * initialized with the shared MatchData and toggles the top bar. Some transitions carry guards on
 * the period counter. The final transition pays rewards, publishes MatchCompleteEvent, clears the
 * match and returns to the last room.
 */
using System.Collections.Generic;
using TalriTec.Infrastructure;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using UnityEngine;
using Ninject;

namespace Zallanex.ViewModels
{
    public class MatchMinigameController : TalriTec.Mvvm.ViewModelBase
    {
        [Inject]
        private IPrefabManager PrefabManager_ { get; set; }

        [Inject]
        private ZallanexAmfTestDataContext DataContext { get; set; }

        [Inject]
        private IGameLogic GameLogic { get; set; }

        private List<StateTransition> transitions_;
        private MatchMinigmaStates currentState_;
        private MatchBaseStateViewModel currentViewModel_;
        private IAssetHandle<GameObject> prefabHandle_;

        /// <summary>
        /// Static, so the template and minigame stored by MatchStart_ are visible to any instance's
        /// InitializeGame and to the Restart transition.
        /// </summary>
        private static MatchTemplates matchTemplate_;
        private static Minigames minigame_;

        private MatchData matchData_;

        protected override void OnAwake()
        {
            // All three subscriptions are made once on awake; the transition table itself is built
            // only when MatchStateEvent arrives.
            EventAggregator
            .GetEvent<MatchStartEvent>()
            .Subscribe(MatchStart_);

            EventAggregator.GetEvent<MatchStateEvent>()
                .Subscribe(MatchState_);

            EventAggregator.GetEvent<MatchNextStateEvent>()
                .Subscribe(NextState_);
        }

        private void InitializeGame()
        {
            // A new MatchData comes from the container and is reset with the stored template
            // before any view model uses it.
            matchData_ = Container.Get<MatchData>();
            matchData_.Initialize(matchTemplate_, minigame_);

            // Shared helper for every transition: loads the named prefab, destroys the current
            // view model's object, instantiates the new one and gives it the same MatchData.
            System.Action<string> action = s =>
            {
                // load prefab
                prefabHandle_ = PrefabManager_.Get(s);
                // remove old viewmodel if ext

                if (currentViewModel_ != null)
                {
                    Destroy(currentViewModel_.gameObject);
                }
                // create viewmodel
                GameObject go = Instantiate(prefabHandle_.Asset) as GameObject;
                currentViewModel_ = go.GetComponent<MatchBaseStateViewModel>();

                currentViewModel_.Initialize(matchData_);

                // Passing false keeps the prefab's local layout instead of preserving its world
                // position under the new parent.
                currentViewModel_.transform.SetParent(this.transform, false);
            };

            #region State transitions
            transitions_ = new List<StateTransition>();
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.FirstWelcomeDialog,
                (int)MatchMinigmaStates.Match,
                (int)MatchMinigameCommands.PlayerLose,
                () => {
                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(false);
                    action(Prefabs.GuiMatchminigameMatch);
                }));
            // Match can leave to MatchBreak or MatchEnd; the guards split them by period: with
            // periodsCount 3, finishing period 2 goes to the break and finishing period 3 goes to
            // the end.
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.Match,
                (int)MatchMinigmaStates.MatchBreak,
                (int)MatchMinigameCommands.PlayerLose,
                () => matchData_.CurrentPeriod != matchData_.MatchTemplate.periodsCount,
                () => {
                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(true);
                    action(Prefabs.GuiMatchminigameNewMatchbreak);
                }));
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.MatchBreak,
                (int)MatchMinigmaStates.Match,
                (int)MatchMinigameCommands.PlayerLose,
                () => {
                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(false);
                    action(Prefabs.GuiMatchminigameMatch);
                }));
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.MatchBreak,
                (int)MatchMinigmaStates.CheerleaderStart,
                (int)MatchMinigameCommands.Cheerleader,
                () => {
                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(false);
                    action(Prefabs.GuiCheerleaderCheerleader);
                }));
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.CheerleaderStart,
                (int)MatchMinigmaStates.Match,
                (int)MatchMinigameCommands.PlayerLose,
                () => {
                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(false);
                    action(Prefabs.GuiMatchminigameMatch);
                }));
            // Uses >= so an overrun period counter still ends the match.
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.Match,
                (int)MatchMinigmaStates.MatchEnd,
                (int)MatchMinigameCommands.PlayerLose,
                () => matchData_.CurrentPeriod >= matchData_.MatchTemplate.periodsCount,
                () => {
                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(false);
                    // add trauma
                    foreach (var item in matchData_.newPlayerTraumas_)
                    {
                        // Traumas received during the match become real buffs only here, when the
                        // match ends.
                        GameLogic.AddBuff(item.Key);
                    }

                    // A level score counts as a win, since the win prefab is chosen when
                    // PlayerGoal is greater than or equal to EnemyGoal.
                    action(matchData_.PlayerGoal >= matchData_.EnemyGoal ? Prefabs.GuiMatchminigameNewMatchwin : Prefabs.GuiMatchminigameNewMatchloose);
                }));
            transitions_.Add(new StateTransition(
                 (int)MatchMinigmaStates.MatchEnd,
                 (int)MatchMinigmaStates.Match,
                 (int)MatchMinigameCommands.Restart,
                 () => {

                     // Restart replaces the MatchData with a fresh instance from the stored static
                     // template, so score, period and traumas start over.
                     matchData_ = Container.Get<MatchData>();
                     matchData_.Initialize(matchTemplate_, minigame_);

                     EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(false);
                     action(Prefabs.GuiMatchminigameMatch);
                 }));
            transitions_.Add(new StateTransition(
                (int)MatchMinigmaStates.MatchEnd,
                (int)MatchMinigmaStates.FirstWelcomeDialog,
                (int)MatchMinigameCommands.PlayerLose,
                () => {

                    EventAggregator.GetEvent<ToggleTopBarEvent>().Publish(true);
                    // get rewards
                    foreach (var item in matchData_.Minigame.rewards)
                    {
                        // Each minigame reward is added to the matching game-logic statistic
                        // before the match is torn down.
                        GameLogic.GetStatistic(item.Key).Value += item.Value;
                    }
                    // hide viewmodel content
                    if (currentViewModel_ != null)
                    {
                        Destroy(currentViewModel_.gameObject);
                    }

                    EventAggregator.GetEvent<MatchCompleteEvent>().Publish(new MatchCompleteEventArgs(matchData_.MatchTemplate.OpponentTeam, matchData_.PlayerGoal, matchData_.EnemyGoal));

                    // clear game
                    prefabHandle_ = null;
                    // After clearing, any further command finds no transition and logs an error
                    // until MatchStateEvent rebuilds the table.
                    transitions_.Clear();
                    matchData_ = null;

                    // The room to return to is read from the persisted data's LastRoomId.
                    IPersistenceService data = NiftyInsert.Get<IPersistenceService>();
                    GlobalCommands.ShowRoom.Execute(data.Data.LastRoomId);
                }));
            #endregion State transitions

            currentState_ = MatchMinigmaStates.None;
        }

        #region Events
        private void MatchStart_(MatchStartEventArgs obj)
        {
            matchTemplate_ = obj.MatchTemplate;
            minigame_ = obj.Minigame;
            // Only stores the match settings and opens the match; building the state machine waits
            // for MatchStateEvent.
            GlobalCommands.ShowMatch.Execute(-1);
        }

        private void MatchState_(object obj)
        {
            InitializeGame();
            
            // Publishes the first command right after building the table, with currentState_ just
            // set to None.
            EventAggregator.GetEvent<MatchNextStateEvent>().Publish(MatchMinigameCommands.Next);
        }

        private void NextState_(MatchMinigameCommands matchCommand)
        {
            var transition = transitions_.Find(m => m.myCompare((int)currentState_, (int)matchCommand));

            if (transition != null)
            {
                var next = (MatchMinigmaStates)transition.NextState;

                Logger.AddRecord(string.Format("Match state[{0}] change to stat[{1}]", currentState_, next), Logger.LoggerLevel.INFO);

                // The action runs before currentState_ changes, so during the action the old state
                // is still current.
                transition.Action();

                currentState_ = next;
            }
            else
            {
                Logger.AddRecord(string.Format("Match state[{0}] change failed", currentState_), Logger.LoggerLevel.ERROR);
            }
        }
        #endregion Events
    }
}
