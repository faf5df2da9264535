/*
 * Wraps one stat definition together with its integer value, which lives in the owner's persistent
 * statistic values under the stat code. Every change through Value is clamped to MinValue and
 * MaxValue, written back, marked dirty and published as a PlayerStatChangedEvent with the
 * difference. A second copy of the value, XORed with a random key, lets IsValid detect a value_
 * that changed without going through Value. ResetFromControlValueIfInvalid then restores the value
 * from that copy.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using TalriTec.Collections.Persistence;
using TalriTec.EventModel;

using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;

namespace Zallanex.Models
{
    public class GameStatistic
    {
        Stats statistic;

        public Stats Statistic
        {
            get
            {
                return statistic;
            }
            private set
            {
                statistic = value;
            }
        }

        IPersistenceService dataPersistence_;

        [NonSerialized]
        PlayerStatChangedEvent playerStatEvent_;

        public HashSet<StatLevels> Levels
        {
            get
            {
                return Statistic.StatLevelsStat;
            }
        }

        public int OwnerId { get; private set; }

        /// <summary>
        /// control value.
        /// control_ = value_ ^ controlKey_;
        /// </summary>
        int control_;

        /// <summary>
        /// Must run after every change to value_; the Value setter and the stat constructor call
        /// it.
        /// </summary>
        void UpdateControl_()
        {
            control_ = Value ^ controlKey_;
        }

        public bool IsValid
        {
            get
            {
                // Example: Value 5 with key 3 stores control_ 6, and 6 ^ 3 gives 5 again, so the
                // check passes until value_ changes some other way.
                return Value == (control_ ^ controlKey_);
            }
        }

        public bool ResetFromControlValueIfInvalid()
        {
            if (IsValid)
            {
                return false;
            }

            // Assigning through Value also clamps, saves, refreshes control_ and publishes the
            // change.
            Value = control_ ^ controlKey_;
            return true;
        }

        /// <summary>
        /// random control key
        /// </summary>
        int controlKey_;

        /// <summary>
        /// Leaves Statistic null, Value 0 and the event unset; PlayerCharacter returns such an
        /// object for unknown codes.
        /// </summary>
        public GameStatistic()
        {
            dataPersistence_ = Zallanex.Infrastructure.NiftyInsert.Get<IPersistenceService>();
        }

        /// <summary>
        /// Initialize using explicit stat model and random control key
        /// </summary>
        public GameStatistic(Stats stat, int ownerId)
            : this()
        {
            // The key must be set before Init, because Init assigns Value, which recomputes
            // control_ from the key. Unity's integer Range excludes the upper bound.
            controlKey_ = UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue);
            OwnerId = ownerId;
            Init(stat);
            UpdateControl_();
        }

        void Init(Stats stat)
        {
            Statistic = stat;
            // Requires an entry for OwnerId in PlayersData; SharedStatisticsLogic creates entry 0
            // before it builds its statistics.
            var dataJSON_ = dataPersistence_.Data.PlayersData[OwnerId].StatisticValues;
            MaxValue = int.MaxValue;
            MinValue = int.MinValue;
            ValueCaps = new List<int>();

            if (stat.StatLevelsStat.Count != 0)
            {
                List<StatLevels> lvls = Levels.ToList();
                // Sorting by maxValue puts the highest cap last. Levels 10, 50 and 30 give caps
                // 10, 30, 50 and a MaxValue of 50.
                lvls.Sort((l, r) => l.maxValue.CompareTo(r.maxValue));

                foreach (var level in lvls)
                {
                    ValueCaps.Add(level.maxValue);
                }
            }

            if (ValueCaps.Count > 0)
            {
                MaxValue = ValueCaps[ValueCaps.Count - 1];
            }

            // A stat with no saved entry starts at 0.
            Value = dataJSON_.ContainsKey(stat.code) ? (int)dataJSON_[stat.code] : 0;
            // The event is fetched after the first Value assignment, so loading the saved value
            // publishes nothing.
            playerStatEvent_ = NiftyInsert.Get<IEventAggregator>().GetEvent<PlayerStatChangedEvent>();
        }

        /// <summary>
        /// stat internal name
        /// </summary>
        public string Code
        {
            get
            {
                return Statistic.code;
            }
        }

        /// <summary>
        /// stat user-friendly name
        /// </summary>
        public string Name
        {
            get
            {
                return Statistic.title;
            }
        }

        /// <summary>
        /// Values when stat level is changed
        /// </summary>
        public List<int> ValueCaps { get; private set; }

        /// <summary>
        /// stat value
        /// </summary>
        int value_;

        /// <summary>
        /// stat value, stored in the owner's persistent data
        /// </summary>
        /// <value>The stat value </value>
        public int Value
        {
            get
            {
                return this.value_;
            }
            set
            {
                // An unchanged value writes nothing and publishes nothing.
                if (value == this.value_)
                {
                    return;
                }

                int oldValue = value_;

                value_ = value;

                // Example: with MaxValue 50 and an old value of 40, setting 70 stores 50 and
                // publishes a Diff of 10.
                if (value_ > MaxValue)
                {
                    value_ = MaxValue;
                }

                if (value < MinValue)
                {
                    value_ = MinValue;
                }

                UpdateControl_();
                dataPersistence_.Data.PlayersData[OwnerId].StatisticValues[Statistic.code] = value_;
                dataPersistence_.Dirty();

                if (playerStatEvent_ != null)
                {
                    playerStatEvent_.Publish(new PlayerStatChangedEventArgs()
                    {
                        Attribute = this,
                        Diff = value_ - oldValue
                    });
                }
            }
        }

        /// <summary>
        /// smallest possible value
        /// </summary>
        public int MinValue { get; set; }
        /// <summary>
        /// hightest possible value
        /// </summary>
        public int MaxValue { get; set; } 
    }
}
