/*
 * Fills a progress bar with the summed values of every statistic in one stat group. Init resets
 * the subscriptions and the tracked list, subscribes to stat changes filtered by the group code,
 * gathers the group's statistics and redraws the bar. Any change in the group redraws it again.
 */
using System;
using System.Collections.Generic;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    public class SuccessLevelViewModel : ViewModelBase
    {
        [Inject]
        private IGameLogic GameLogic
        {
            get; set;
        }

        [Inject]
        private MhlAmfTestDataContext DataContext
        {
            get; set;
        }

        public Slider progressbar;
        public Text levelTitle;

        public void Init(string statGroupCode)
        {
            // Clearing first lets Init be called again for another group without stacking
            // handlers.
            ClearAllSubscriptions();

            AddSubscription(EventAggregator.GetEvent<PlayerStatChangedEvent>()
                .Subscribe(OnAttributeUpdate_, 
                           arg => arg.Attribute.Statistic.statGroupCode == statGroupCode ));

            trackedStatistics_.Clear();

            // A failed lookup is logged rather than thrown. Statistics gathered before the failure
            // stay tracked.
            try
            {
                foreach (var group in DataContext.statGroups[statGroupCode].StatsStatGroup)
                {
                    GameStatistic stat = GameLogic.GetStatistic(group.code);
                    trackedStatistics_.Add(stat);
                }
            }
            catch ( Exception e )
            {
                Log.Error("Unable to init with statgroup [{0}]:\n{1}", statGroupCode, e.FullMessage());
            }

            UpdateValues_();
        }

        public List<GameStatistic> trackedStatistics_;

        /// <summary>
        /// The list is created in OnAwake, so Awake must run before Init; ProfileViewModel calls
        /// the two in that order.
        /// </summary>
        protected override void OnAwake()
        {
            trackedStatistics_ = new List<GameStatistic>();
        }

        void OnAttributeUpdate_( PlayerStatChangedEventArgs args )
        {
            UpdateValues_();
        }

        private void UpdateValues_()
        {
            int sum = 0;
            for (var i = 0; i < trackedStatistics_.Count; i++)
            {
                sum += trackedStatistics_[i].Value;
            }

            // The sum is divided by 255, so a sum of 51 gives 0.2. Values outside the slider's
            // range are clamped by the Slider.
            progressbar.value = sum / 255f;
        }
    }

}
