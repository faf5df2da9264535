/*
 * Runs one period of the hockey match as a turn-by-turn state machine over MatchState values
 * (None, Attack, Facedown, Defense), with each step's side chosen from the two teams' powers or
 * forced by the template's always-win or always-defeat flags. Initialize must run first: it
 * subscribes to ControllerMatchStateNextEvent, bumps the shared MatchData period, builds the
 * transition table and fires the opening step. Each step goes through NextState, which picks a
 * transition by current state and Owner, stores the new state and runs its action. Most actions
 * update goals or the display and hand position points and particles to MatchStateViewModel. Once
 * the step count passes turnsCount, Finish_ rolls injuries and publishes MatchNextStateEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.EventModel;
using TalriTec.Threading;
using Ninject;
using UnityEngine;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;

namespace Zallanex.ViewModels
{
    public class ControllerMatchState : IDisposable
    {
        private ZallanexAmfTestDataContext dataContext_;
        private DistributedRandom DistributedRandom_;
        private List<StateTransition> StateTransitions_;
        private MatchState currentState_;
        private MatchData matchData_;
        private MatchStateViewModel matchStateViewModel_;
        private SubscriptionToken subscriptionToken_;
        /// <summary>
        /// Counts steps passed to the view model through ActionToNextState; NextState compares it
        /// with MatchTemplate.turnsCount to decide when the period is over.
        /// </summary>
        private int iteration;
		private IEventAggregator eventAggregator_;

		[Inject]
		public ControllerMatchState(IEventAggregator eventAggregator, ZallanexAmfTestDataContext dataContext)
		{
			eventAggregator_ = eventAggregator;
			dataContext_ = dataContext;
		}

		public void Initialize(MatchData matchData, MatchStateViewModel msvm)
		{
			// Every publish of ControllerMatchStateNextEvent advances the match one step with a
			// freshly rolled side; the token is kept so Dispose can unsubscribe.
			subscriptionToken_ = eventAggregator_.GetEvent<ControllerMatchStateNextEvent>().Subscribe(() => NextState(GetRandom() ? Owner.Bot : Owner.Player));

			matchData_ = matchData;
            matchStateViewModel_ = msvm;


            // Each controller Initialize counts as a new period on the shared MatchData; since
            // MatchData.Initialize resets CurrentPeriod to 0, the first period is 1.
            matchData.CurrentPeriod++;

            // Weights are passed in player, enemy order, so a result of 0 is read as the player's
            // pick in GetRandom.
            DistributedRandom_ = new DistributedRandom(new int[] { matchData.GetPlayerPower(), matchData.GetEnemyPower() });

            #region Transitions
            // Each entry is (from state, to state, required Owner, action); the Owner.None entry
            // is used only for the opening step, and the other six pair Attack, Facedown and
            // Defense with Bot or Player.
            StateTransitions_ = new List<StateTransition>();

            // Set attack
            StateTransitions_.Add(new StateTransition((int)MatchState.None, (int)MatchState.Attack, (int)Owner.None, () => {

                // The first real move is queued on the dispatcher rather than run inside
                // Initialize; by then NextState has already set currentState_ to Attack, so the
                // queued call matches an Attack transition.
                Dispatcher.Current.PostTask(() =>
                {
                    NextState(GetRandom() ? Owner.Bot : Owner.Player);

                    // update message hockey
                    msvm.UpdateHockeyDisplay(matchData_.PlayerGoal, matchData_.EnemyGoal);
                });
            }));

            // Post attack
            StateTransitions_.Add(new StateTransition((int)MatchState.Attack, (int)MatchState.Facedown, (int)Owner.Bot, () =>
            {
                // A Bot roll while attacking moves play to a facedown with three random particle
                // effects.
                ActionToNextState(msvm.attackGatePoints, msvm.particleRandoms, 3);
            }));
            StateTransitions_.Add(new StateTransition((int)MatchState.Attack, (int)MatchState.Defense, (int)Owner.Player, () =>
            {
                ActionToNextState(msvm.defenseGatePoints, msvm.particleRandoms, 3);
            }));

            // Post facedown (Goal for player)
            StateTransitions_.Add(new StateTransition((int)MatchState.Facedown, (int)MatchState.Attack, (int)Owner.Bot, () =>
            {
                // Facedown followed by a Bot roll is scored as a player goal; GetRandom returning
                // true (Owner.Bot) therefore works in the player's favour.
                matchData_.PlayerGoal++;


                // update message hockey
                msvm.UpdateHockeyDisplay(matchData.PlayerGoal, matchData.EnemyGoal);

                // action
                ActionToNextState(msvm.facedownStatePoints, msvm.particleGoals, 1, dataContext_.hockeySituations[HockeySituations.MedwediGoal].HockeyVideosHockeySituation.ToList());
            }));
            StateTransitions_.Add(new StateTransition((int)MatchState.Facedown, (int)MatchState.Defense, (int)Owner.Player, () =>
            {
                ActionToNextState(msvm.defenseGatePoints, msvm.particleRandoms, 3);
            }));

            // Post facedown (Goal for bot)
            StateTransitions_.Add(new StateTransition((int)MatchState.Defense, (int)MatchState.Attack, (int)Owner.Player, () =>
            {
                // Defense followed by a Player roll is scored as an enemy goal before play returns
                // to Attack.
                matchData_.EnemyGoal++;

                // update message hockey
                msvm.UpdateHockeyDisplay(matchData.PlayerGoal, matchData.EnemyGoal);

                // action
                ActionToNextState(msvm.facedownStatePoints, msvm.particleGoals, 1);

            }));
            StateTransitions_.Add(new StateTransition((int)MatchState.Defense, (int)MatchState.Facedown, (int)Owner.Bot, () =>
            {
                ActionToNextState(msvm.attackGatePoints, msvm.particleRandoms, 3);
            }));
            #endregion Transitions






				// Starting from None makes NextState(Owner.None) select the only opening
				// transition.
				currentState_ = MatchState.None;

				NextState(Owner.None);
		}

        public void ActionToNextState(List<PositionPoints> points, List<ParticleSystem> particles, int countParticle)
        {
            // Both overloads bump the step counter before delegating, so every transition that
            // reaches the view model counts toward turnsCount.
            iteration++;
			matchStateViewModel_.NextState(points, particles, countParticle);
        }

        public void ActionToNextState(List<PositionPoints> points, List<ParticleSystem> particles, int countParticle, List<HockeyVideos> videos)
        {
            iteration++;
			matchStateViewModel_.NextState(points, particles, countParticle, videos);
        }

        public bool GetRandom()
        {
            // With isAlwaysWin the player is favoured until leading by two: at 3-2 the difference
            // is 1, so true is returned; at 4-2 it is 2 and the weighted roll decides.
            if (matchData_.MatchTemplate.isAlwaysWin && (matchData_.PlayerGoal - matchData_.EnemyGoal) < 2)
			{
				return true;
			}

			// The mirror rule for isAlwaysDefeat, checked only if the always-win rule did not
			// return first.
			if (matchData_.MatchTemplate.isAlwaysDefeat && (matchData_.EnemyGoal - matchData_.PlayerGoal) < 2)
			{
				return false;
			}

            // Index 0 of the weights is the player power, so 0 maps to true (Owner.Bot) and any
            // other index to false (Owner.Player).
            return DistributedRandom_.GetRandom() == 0 ? true : false;
        }

        /// <summary>
        /// Ends the period by rolling injuries and handing control back to MatchMinigameController
        /// through MatchNextStateEvent.
        /// </summary>
        private void Finish_()
        {
            // calculate trauma
            var traumaPlayer = CalculateTrauma_();
            if(traumaPlayer != null)
            {
                matchData_.AddPlayerTrauma(traumaPlayer);
            }
            // Player and enemy each get an independent roll, so neither, one or both teams can be
            // injured.
            var traumaEnemy = CalculateTrauma_();
            if (traumaEnemy != null)
            {
                matchData_.AddEnemyTrauma(traumaEnemy);
            }

			eventAggregator_.GetEvent<MatchNextStateEvent>().Publish(MatchMinigameCommands.Next);
		}

		public void NextState(Owner owner)
        {
			// check winner
			if (iteration > matchData_.MatchTemplate.turnsCount)
			{
				if (matchData_.CurrentPeriod != matchData_.MatchTemplate.periodsCount ||
					matchData_.PlayerGoal != matchData_.EnemyGoal)
				{
                    Finish_();

                    return;
                }
                else if (matchData_.CurrentPeriod == matchData_.MatchTemplate.periodsCount && matchData_.PlayerGoal != matchData_.EnemyGoal)
                {
                    Finish_();

                    return;
                }
			}


			Logger.AddRecord("Iteration match " + iteration + "/" + matchData_.MatchTemplate.turnsCount, Logger.LoggerLevel.INFO);

			// transitions
			StateTransition t = StateTransitions_.First(m => m.myCompare((int)currentState_, (int)owner));

			if (t != null)
			{
				// The state is stored before the action runs, because an action can lead to
				// another NextState call, which must see the new state.
				currentState_ = (MatchState)t.NextState;

				t.Action();
			}
		}

        private Buffs CalculateTrauma_()
        {
            // A template value of 0 means a 50% chance; otherwise it is a percentage, e.g. 20
            // gives 0.2.
            float injuryChance = matchData_.MatchTemplate.injuryChance == 0 ? 0.5f : (float)matchData_.MatchTemplate.injuryChance / 100f;

            if (UnityEngine.Random.Range(0f, 1f) < injuryChance)
            {
                // Index order sets the mapping below: heavy weight to fracture, medium to
                // dislocation, light to sprain.
                DistributedRandom injuryRandom = new DistributedRandom(new int[] {
                    matchData_.MatchTemplate.heavyInjuryChance,
                    matchData_.MatchTemplate.mediumInjuryChance,
                    matchData_.MatchTemplate.lightInjuryChance
                 });

                int trauma = injuryRandom.GetRandom();
                Buffs buff = null;
                switch (trauma)
                {
                    case 0:
                       buff = dataContext_.buffs[dataContext_.gameSettings.fracture];
                        break;
                    case 1:
                        buff = dataContext_.buffs[dataContext_.gameSettings.dislocation];
                        break;
                    case 2:
                        buff = dataContext_.buffs[dataContext_.gameSettings.sprain];
                        break;
                }

                // Returns the buff looked up from the game-settings id, or null if the roll gives
                // any index other than 0 to 2.
                return buff;
            }

            return null;
        }

        public void Dispose()
        {
            // Unsubscribes from ControllerMatchStateNextEvent so a disposed controller stops
            // reacting to step events.
            if (subscriptionToken_ != null)
            {
                subscriptionToken_.Dispose();
            }
        }
	}
}
