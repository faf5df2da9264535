/*
 * Completes once the Time.deltaTime accumulated across MainUpdate frames exceeds duration seconds.
 */
using System;
using TalriTec.EventModelUtils;
using UnityEngine;

namespace TalriTec.Commands
{
    public class WaitCmd : Command
    {
        public float duration;
        private float current;

        /// <summary>
        /// The TimeSpan is converted to float seconds.
        /// </summary>
        public WaitCmd(TimeSpan duration) : this((float) duration.TotalSeconds)
        {
        }

        public WaitCmd(float duration)
        {
            this.duration = duration;
            current = 0;
        }

        public override void Execute()
        {
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Check);
        }

        protected virtual void Check()
        {
            current += Time.deltaTime;
            // The strict comparison means a duration of 0 still waits for the first update with a
            // positive deltaTime.
            if (current > duration)
            {
                OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Check);
                Complete();
            }
        }
    }
}
