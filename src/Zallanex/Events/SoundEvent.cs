namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using System;

    /// <summary>
    /// Enable/Disable event
    /// </summary>
    public class SoundEnabledEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Zallanex.Events.SoundEnabledEventArgs"/> class.
        /// </summary>
        public SoundEnabledEventArgs()
        {
        }
        /// <summary>
        /// Defaults to false, so args built without setting it report sound as disabled.
        /// </summary>
        public bool enabled { get; set; }
    }

    public class SoundEnabledEvent : CompositeEvent<SoundEnabledEventArgs>
    {
    }
}
