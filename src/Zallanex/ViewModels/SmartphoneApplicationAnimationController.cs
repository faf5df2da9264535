/*
 * Declares an event that carries no payload, and a component whose public AnimationEvent method
 * publishes that event through the event aggregator.
 */
using TalriTec.EventModel;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Events;

namespace Zallanex.ViewModels
{
    public class SmartphoneStartApplicationAnimationEvent : CompositeEvent
    {
        
    }

    public class SmartphoneAnimationController : ViewModelBase
    {
        public void AnimationEvent()
        {
            EventAggregator.GetEvent<SmartphoneStartApplicationAnimationEvent>().Publish();
        }
    }
}
