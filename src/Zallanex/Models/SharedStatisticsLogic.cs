/*
 * Holds the statistics not flagged personalNew as GameStatistic objects owned by player id 0, the
 * counterpart of the personal stats each PlayerCharacter builds. Reset discards these objects and
 * rebuilds them from the stat definitions and saved values. GetStatistic throws for any code it
 * doesn't hold, after logging whether the code is unknown or belongs to a personal stat.
 */
using System;
using TalriTec.Collections.Persistence;
using Interlace.Amf;
using Ninject;
using UnityEngine;

using System.Collections.Generic;

using TalriTec.EventModel;

using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Infrastructure;

namespace Zallanex.Models
{
    public class SharedStatisticsLogic
    {
        private MhlAmfTestDataContext dataContext_;
        private IPersistenceService dataPersistence_;

        /// <summary>
        /// Initializes a new instance of the <see cref="SharedStatisticsLogic"/> class.
        ///</summary>
        /// <param name="dataContext">Data context.</param>
        /// <param name="dataPersistence">Data persistence.</param>
        [Inject]
        public SharedStatisticsLogic( MhlAmfTestDataContext dataContext, IPersistenceService dataPersistence )
        {
            dataContext_ = dataContext;
            dataPersistence_ = dataPersistence;

            Reset();
        }

        public void Reset()
        {
            // References handed out earlier still point to the discarded objects.
            globalStatistics_.Clear();

            Initialize_();
        }

        private void Initialize_()
        {
            // GameStatistic reads the PlayersData entry of its owner id when it is built, so entry
            // 0 has to exist first.
            if ( !dataPersistence_.Data.PlayersData.ContainsKey(0) )
            {
                dataPersistence_.Data.PlayersData[0] = new PlayerData();
                dataPersistence_.Dirty();
            }

            foreach ( var stt in this.dataContext_.stats.Values )
            {
                if ( stt.personalNew )
                {
                    continue;
                }

                // Each new object takes its value from the saved data, or 0 when none is stored.
                globalStatistics_[stt.code] = new GameStatistic( stt, 0 );
            }
        }

        public bool HasStatistic( string code )
        {
            return globalStatistics_.ContainsKey( code );
        }

        public GameStatistic GetStatistic( string statisticCode )
        {
            if ( globalStatistics_.ContainsKey( statisticCode ) )
            {
                return globalStatistics_[statisticCode];
            }

            if ( !dataContext_.stats.ContainsKey( statisticCode ) )
            {
                Log.Error( "Statistic [{0}] doesn't exist", statisticCode );
            }
            else
            {
                var stat = dataContext_.stats[statisticCode];
                Log.Error( "Statistic [{0} - {1}].personal = {2} and it is not in GlobalStatistics", stat.code, stat.title, stat.personalNew );
            }

            throw new KeyNotFoundException( statisticCode );
        }


        /// <summary>
        /// This runs before the constructor body, so the Reset call there finds an empty
        /// dictionary.
        /// </summary>
        private Dictionary<string, GameStatistic> globalStatistics_ = new Dictionary<string, GameStatistic>();
    }
}
