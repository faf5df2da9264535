/*
 * Shows one statistic's name and value, refreshed when the stat is assigned and again on every
 * stat-changed event whose code matches it. The null check filters out events that arrive before
 * any stat is assigned.
 */
using TalriTec.Mvvm;
using Zallanex.Events;
using Zallanex.Models;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    // One characteristic of the player character in the profile: its name and value, kept up to date.
    public class CharacterStatViewModel : ViewModelBase
    {
        public Text title;
        public Text value;

        private GameStatistic attribute_;

        public GameStatistic PlayerAttribute
        {
            set
            {
                attribute_ = value;
                Refresh_();
            }
        }

        protected override void OnPostAwake()
        {
            AddSubscription(EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(args => Refresh_(),
                args => attribute_ != null && args.Attribute.Code == attribute_.Code));
        }

        private void Refresh_()
        {
            title.text = attribute_.Name;
            value.text = attribute_.Value.ToString();
        }
    }
}
