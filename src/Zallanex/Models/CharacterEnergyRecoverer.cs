/*
 * Refills the owner's "energy" statistic toward its "home" statistic, one point per recovery
 * period, and saves progress so time spent away is credited later. The constructor subscribes to
 * changes of the owner's "home" stat, then Reset reads both stats, sets the period from home and
 * applies time elapsed since the last saved tick. Update, called with frame time, advances
 * percent_ toward the next point and saves a timestamp and percent each call below the cap.
 */
using System;
using TalriTec.EventModel;
using TalriTec.Extensions;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;

namespace Zallanex.Models
{
    public class CharacterEnergyRecoverer
    {
		private IPersistenceService dataPersistence_;
        private IEventAggregator eventAggregator_;
		private PlayerCharacter owner_;
		private GameStatistic energy_;
		private GameStatistic home_;
        private float recoveryTime_;
		private bool isFullEnergy_ = false;
        private float percent_ = 0f;

        // logarithmic recovery
        private float k = 1282.481f;
        private float log = -0.63093f;
        
        public CharacterEnergyRecoverer(IPersistenceService dataPersistence, IEventAggregator eventAggregator, PlayerCharacter owner)
		{
			dataPersistence_ = dataPersistence;
            eventAggregator_ = eventAggregator;
			owner_ = owner;
			eventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(RecoveryTimeChange_,
			    psargs => psargs.Attribute.Code == "home" && psargs.Attribute.OwnerId == owner_.Actor.id);

			Reset();
        }
		
		public void Reset()
		{
			Initialize_();
		}
		
		public float GetTimeUntilMaximumEnergy() {
			int diff = home_.Value - energy_.Value;
            if (diff <= 0) {
				return 0.0f;
            }
            // The remaining whole periods plus the unfinished part of the current one; for
            // example, diff 3, period 10 and percent_ 40 give 2*10 + 6 = 26.
            float result = (diff - 1) * recoveryTime_ + (recoveryTime_ - percent_ * recoveryTime_ / 100.0f);
            return result;
        }
		
		public float GetTimeUntilTickEnergy() {
            if (energy_.Value >= home_.Value) {
                return 0;
            }

            return recoveryTime_ - (recoveryTime_ / 100) * percent_;
        }
		
		private void RestoreEnergyFromSave_()
		{
			if(dataPersistence_.Data.LastEnergyTickTimestamp != 0)
			{
	            double timeDif = TimeUtils.GetCurrentTimestamp() - dataPersistence_.Data.LastEnergyTickTimestamp;
                // Elapsed time plus the saved partial progress, counted in periods; the integer
                // part becomes energy points and the fraction becomes the new percent_.
                var percentDif = ((timeDif + (recoveryTime_ / 100) * dataPersistence_.Data.LastEnergyPrecent)/recoveryTime_);
                energy_.Value =  Mathf.Clamp(energy_.Value + (int)percentDif, 0, home_.Value);
				
				if(energy_.Value >= home_.Value) {
					percent_ = 0;	
				}
				else {
					percent_ = (float)(percentDif - (int)percentDif) * 100f;
				}
	
				// Clearing the timestamp keeps the same elapsed time from being credited again on
				// a later Reset.
				dataPersistence_.Data.LastEnergyTickTimestamp = 0;
                dataPersistence_.Dirty();
			}
		}
		
		private void Initialize_()
		{
            energy_ = owner_.GetStatistic("energy");
			home_ = owner_.GetStatistic("home");

			SetRecoveryTime();
			RestoreEnergyFromSave_();
		}
		
        private void RecoveryTimeChange_(PlayerStatChangedEventArgs obj)
        {
            if (obj.Diff > 0)
            {
                // A rise in home adds the same amount of energy, capped at the new home value.
                energy_.Value = Mathf.Clamp(energy_.Value + obj.Diff, 0, obj.Attribute.Value);
            }

            SetRecoveryTime();
        }
		
        private void SetRecoveryTime()
        {
			int home = 1;
	
			if(home_.Value > 0 && !float.IsNaN(home_.Value) ) {
				home = home_.Value;	
			}
            // Home 1 gives recoveryTime_ equal to k, and because the exponent is negative, a
            // larger home shortens the period.
            recoveryTime_ = k * Mathf.Pow(home, log);
        }
 
        private void EnergyRecovery_(float deltaTime)
        {
            if (energy_.Value >= home_.Value) {
                percent_ = 0;
                return;
            }

            float p = (deltaTime * 100) / recoveryTime_;
            percent_ += p;

            // At most one point is added per call, and the leftover progress carries into the next
            // period.
            if (percent_ >= 100) {
                percent_ -= 100;
                energy_.Value++;
            }
			
			dataPersistence_.Data.LastEnergyTickTimestamp = TimeUtils.GetCurrentTimestamp();
			dataPersistence_.Data.LastEnergyPrecent = percent_;			
			dataPersistence_.Dirty();
        }
		
		public void Update(float deltaTime)
		{
			EnergyRecovery_(deltaTime);
		}
    }
}
