/*
 * Holds one match's score, period counter, template and per-team stat dictionaries that the match
 * controllers read and change. Initialize resets the score and period and builds enemy stats from
 * the opponent team and player stats from the game logic's physical attributes. Team power is the
 * sum of those stats and feeds the outcome rolls. Injuries are tracked in two player maps, traumas
 * carried in from earlier and traumas received this match, plus an enemy map. Each trauma or
 * booster shifts the stat dictionaries by its stat deltas, and HealTraumas undoes the player side
 * and removes stored buffs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalriTec.JsTree;
using ZallanexAmf = Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels
{
	public class MatchData
	{
		#region Public variables
		public MatchTemplates MatchTemplate { get; set; }
		public Minigames Minigame { get; set; }
		public int PlayerGoal;
		public int EnemyGoal;
        public int CurrentPeriod { get; set; }

        private IGameLogic GameLogic_ { get; set; }
        private ZallanexAmfTestDataContext DataContext_ { get; set; }
        private Dictionary<string, int> enemyStats_;
		private Dictionary<string, int> playerStats_;
        /// <summary>
        /// Enemy injuries received this match, keyed by buff id; GetTraumaEnemy reports 1 for any
        /// id present.
        /// </summary>
        public Dictionary<int,Buffs> enemyTraumas_ = new Dictionary<int, Buffs>();
        /// <summary>
        /// Player traumas already active in the game logic when the match starts, filled by
        /// InitializeTrauma_.
        /// </summary>
        public Dictionary<int, Buffs> playerTraumas_ = new Dictionary<int, Buffs>();
		/// <summary>
		/// Player traumas received during this match; MatchMinigameController registers them with
		/// the game logic at match end.
		/// </summary>
		public Dictionary<int, Buffs> newPlayerTraumas_ = new Dictionary<int, Buffs>();
		public List<Buffs> boosters = new List<Buffs>();
        #endregion Public variables

        #region Public methods
        public MatchData(ZallanexAmfTestDataContext dataContext, IGameLogic gameLogic)
		{
            DataContext_ = dataContext;
            GameLogic_ = gameLogic;
        }

		public void Initialize(MatchTemplates matchTemplate, Minigames minigame)
		{
			// main
			MatchTemplate = matchTemplate;
			Minigame = minigame;
            // Carried-over traumas are read before the stat dictionaries are built, so they are
            // known when AddPlayerTrauma later decides whether to apply stat deltas.
            InitializeTrauma_();
			CurrentPeriod = 0;
			PlayerGoal = 0;
			EnemyGoal = 0;

			// enemy
			enemyStats_ = new Dictionary<string, int>
			{
				{ Stats.Strength, 	MatchTemplate.OpponentTeam.strength 	},
				{ Stats.Dexterity, 	MatchTemplate.OpponentTeam.dexterity 	},
				{ Stats.Endurance, 	MatchTemplate.OpponentTeam.endurance 	},
				{ Stats.Speed, 		MatchTemplate.OpponentTeam.speed 		}
			};

            // player
            playerStats_ = new Dictionary<string, int>();
			// Player stats cover exactly the physical-attributes group, so AddPlayerStat ignores
			// any other code.
			var physicalStats = DataContext_.statGroups[StatGroups.PhysicalAttributes].StatsStatGroup;
			foreach (var stat in physicalStats)
			{
				playerStats_.Add(stat.code, GameLogic_.GetStatistic(stat.code).Value);
			}

		}

        #region Traumas
        private void InitializeTrauma_()
        {
            // Only the three trauma ids named in game settings are checked; the owned buff map is
            // keyed by those ids.
            var buffDictionary = GameLogic_.GetBuffs();

            var stuff = DataContext_.gameSettings.sprain;
            var other = DataContext_.gameSettings.dislocation;
            var other2 = DataContext_.gameSettings.fracture;

            // add sprain
            if (buffDictionary.ContainsKey(stuff))
            {
                playerTraumas_.Add(stuff, buffDictionary[stuff].Buff);
            }
            // add dislocation
            if(buffDictionary.ContainsKey(other))
            {
                playerTraumas_.Add(other, buffDictionary[other].Buff);
            }
            // add fracture
            if(buffDictionary.ContainsKey(other2))
            {
                playerTraumas_.Add(other2, buffDictionary[other2].Buff);
            }
        }
        #endregion Traumas

        #region Power
        public int GetEnemyPower()
		{
			int power = 0;

			foreach (var kvp in enemyStats_)
			{
				// Each stat counts at least 1, so stats 5, 0, -2, 3 give 5+1+1+3 = 10 and power is
				// never below the number of stats.
				power += Mathf.Max(1, kvp.Value);
			}

			return power;
		}

        public int GetPlayerPower()
        {
            int power = 0;

            foreach (var kvp in playerStats_)
            {
                power += Mathf.Max(1, kvp.Value);
            }

            return power;
        }

        public int GetPlayerStat(string code)
        {
            // Reads the dictionary directly, so a code outside the physical group throws
            // KeyNotFoundException.
            return playerStats_[code];
        }

        public int GetEnemyStat(string code)
        {
            return enemyStats_[code];
        }

        public void AddPlayerStat(string code, int value)
        {
            // Unknown codes are logged and skipped instead of being added.
            if (playerStats_.ContainsKey(code))
            {
                playerStats_[code] += value;
            } else
            {
                Log.Error("Can not add non physical stat {0} with value {1}", code, value);
            }
        }
        #endregion Power

        public float GetTraumaPlayer(int idTrauma)
        {
            // A trauma received this match reads as full strength (1); a carried-over one reads as
            // time left over duration, e.g. 30 of 120 gives 0.25; otherwise 0.
            if (newPlayerTraumas_.ContainsKey(idTrauma))
            {
                return 1f;
            }
            if (playerTraumas_.ContainsKey(idTrauma))
            {

                var t = GameLogic_.GetBuffTimeLeft(idTrauma);
                var result = t / (float)playerTraumas_[idTrauma].duration;

                return result;
            }

            return 0f;
        }

        public float GetTraumaEnemy(int idTrauma)
        {
            if (enemyTraumas_.ContainsKey(idTrauma))
            {
                return 1f;
            }

            return 0f;
        }

        public void AddBooster(Buffs buff)
        {
            boosters.Add(buff);
            // The booster's optional initialization callback runs before its stat deltas are added
            // to the player.
            buff.initialization.InvokeIfSet();
			foreach (var stat in buff.stats)
			{
				playerStats_[stat.Key] += stat.Value;
			}
		}

        public void AddPlayerTrauma(Buffs buff)
        {
            // A trauma already received this match is ignored, so repeated rolls of the same
            // injury change nothing.
            if (newPlayerTraumas_.ContainsKey(buff.id))
            {
                return;
            }
            newPlayerTraumas_.Add(buff.id, buff);

            // Stat deltas are applied only when the same trauma was not already carried over from
            // before the match.
            if(!playerTraumas_.ContainsKey(buff.id))
            {
                foreach (var item in buff.stats)
                {
                    playerStats_[item.Key] += item.Value;
                }
            }

            Logger.AddRecord(string.Format("Player received trauma[{0}] - {1}", buff.id, buff.title), Logger.LoggerLevel.INFO);
        }

        public void AddEnemyTrauma(Buffs buff)
        {
            if (enemyTraumas_.ContainsKey(buff.id))
            {
                return;
            }

            // Enemy traumas always apply their stat deltas the first time an id is added.
            enemyTraumas_.Add(buff.id, buff);

            foreach (var item in buff.stats)
            {
                enemyStats_[item.Key] += item.Value;
            }

            Logger.AddRecord(string.Format("Enemy received trauma[{0}] - {1}", buff.id, buff.title), Logger.LoggerLevel.INFO);
        }

        public void HealTraumas()
        {

            var traumasList = new int[] {
                DataContext_.gameSettings.dislocation,
                DataContext_.gameSettings.fracture,
                DataContext_.gameSettings.sprain
            };

            foreach (var trauma in traumasList)
            {
                // Stats are reverted once per trauma id if it appears in either map, using the
                // buff definition from the data context.
                if(playerTraumas_.ContainsKey(trauma) || newPlayerTraumas_.ContainsKey(trauma))
                {
                    foreach (var item in DataContext_.buffs[trauma].stats)
                    {
                        playerStats_[item.Key] -= item.Value;
                    }
                }

                // Only carried-over traumas exist in the game logic, so only they are removed
                // there; new ones are simply dropped from the map.
                if(playerTraumas_.ContainsKey(trauma))
                {
					// remove buff from database
					GameLogic_.RemoveBuff(trauma);

					playerTraumas_.Remove(trauma);
                }
                newPlayerTraumas_.Remove(trauma);
            }
        }
        #endregion Public methods
    }
}
