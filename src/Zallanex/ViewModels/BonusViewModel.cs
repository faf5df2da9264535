/*
 * Drives the multiplier bar. Initialize builds a three-tier Bonus from CheerleaderSettings and
 * writes the tier labels, and UpBonus and DownBonus forward to it and refresh the progress fill.
 * Mult and Step read bonus_, so they require Initialize first.
 */
using System.Collections.Generic;
using TalriTec.Mvvm;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    public class BonusViewModel : ViewModelBase
    {
        public Image progress;

        public Image icon;

        public List<Text> fMult;

        public List<Text> sMult;

        public List<Text> tMult;

        private Bonus bonus_;

        public int Mult
        {
            get { return bonus_.Mult; }
        }

        public int Step
        {
            get { return bonus_.Step; }
        }

        public void UpBonus()
        {
            bonus_.UpBonus();
            UpdateProgress_();
        }

        public void DownBonus()
        {
            bonus_.DownBonus();
            UpdateProgress_();
        }

        public void Initialize(DataLayer.GeneratedAmf.CheerleaderSettings config)
        {
            // The 3 matches the three tiers added below, so each reached tier fills a third of the
            // bar.
            bonus_ = new Bonus(3);

            bonus_.AddBonus(config.mult1, config.mult1Price);
            bonus_.AddBonus(config.mult2, config.mult2Price);
            bonus_.AddBonus(config.mult3, config.mult3Price);

            // Each label list needs at least two Text entries. For a mult1 of 2, both entries show
            // "x2".
            for (var i = 0; i < 2; i++)
            {
                fMult[i].text = string.Format("x{0}", config.mult1);
                sMult[i].text = string.Format("x{0}", config.mult2);
                tMult[i].text = string.Format("x{0}", config.mult3);
            }
        }

        private void UpdateProgress_()
        {
            progress.fillAmount = bonus_.GetProgress();
        }
    }
}
