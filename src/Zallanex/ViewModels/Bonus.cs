/*
 * Tracks a score multiplier that climbs through tiers as clicks accumulate and drops one tier on
 * demand. Tier 0 is always multiplier 1 and needs no clicks, and AddBonus appends further tiers as
 * (multiplier, clicks needed) pairs. currentIt_ indexes the current tier and click_ counts the
 * clicks toward the next one. Every Mult assignment is published as CheerleaderMultChangeEvent.
 */
using System.Collections.Generic;
using TalriTec.EventModel;
using Zallanex.Infrastructure;

namespace Zallanex.ViewModels
{
    public class Bonus
    {
        private IEventAggregator EventAggregator;

        private int mult;
        public int Mult
        {
            get { return mult; }
            set
            {
                mult = value;
                EventAggregator.GetEvent<CheerleaderMultChangeEvent>().Publish(value);
            }
        }

        public int Step
        {
            get { return currentIt_; }
        }

        private int currentIt_;
        private float click_;
        private List<KeyValuePair<int, int>> bonus_;
        private int maxBonus_;

        public Bonus(int maxBonus)
        {
            // The aggregator is fetched before Mult is set, because the setter publishes through
            // it.
            EventAggregator = NiftyInsert.Get<IEventAggregator>();
            Mult = 1;
            maxBonus_ = maxBonus;
            bonus_ = new List<KeyValuePair<int, int>>();
            bonus_.Add(new KeyValuePair<int, int>(1, 0));
        }

        public void AddBonus(int mult, int requestClick)
        {
            bonus_.Add(new KeyValuePair<int, int>(mult, requestClick));
        }

        public void UpBonus()
        {
            click_ = click_ + 1;

            var nextBonus = NextBonus_();
            if (nextBonus == null) return;

            var request = nextBonus.Value.Value;

            // For example, if tier 1 needs 5 clicks, the fifth UpBonus makes click_ 5, moves to
            // tier 1 and resets click_. Past the last tier, clicks still count but nothing
            // changes.
            if (request > click_) return;

            currentIt_++;
            Mult = nextBonus.Value.Key;
            click_ = 0;
        }

        public void DownBonus()
        {
            var previousBonus = PreviousBonus_();
            Mult = previousBonus.Key;
            // Mult is taken from the tier below before currentIt_ is lowered. From tier 2 it
            // becomes bonus_[1], and at tier 0 it stays bonus_[0].
            currentIt_ = (currentIt_ == 0 ? 0 : currentIt_ - 1);
            click_ = 0;
        }

        public float GetProgress()
        {
            var nextBonus = NextBonus_();

            // With maxBonus 3, at tier 1 with 2 of 5 clicks toward tier 2, the result is 2/5/3 +
            // 1/3 ≈ 0.47. At the last tier the result is 1.
            return nextBonus != null ? (click_ / nextBonus.Value.Value / maxBonus_) + ((1F / maxBonus_) * currentIt_) : 1F;
        }

        private KeyValuePair<int, int>? NextBonus_()
        {
            return bonus_.Count > currentIt_ + 1 ? bonus_[currentIt_ + 1] : (KeyValuePair<int, int>?)null;
        }

        private KeyValuePair<int, int> PreviousBonus_()
        {
            return currentIt_ - 1 > 0 ? bonus_[currentIt_ - 1] : bonus_[0];
        }
    }
}
