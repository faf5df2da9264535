namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.DataLayer.GeneratedAmf;
    using System;

    /// <summary>
    /// Event args for <see cref="Zallanex.Events.PremiumPlayerEvent"/>
    /// </summary>
    public class PremiumPlayerEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref=
        /// "Zallanex.Events.PremiumPlayerEventArgs"/> class.</summary>

        public PremiumPlayerEventArgs()
        {
        }
        /// <summary>
        /// Both members stay at their defaults, zero and null, until the publisher sets them.
        /// </summary>
        public int videoId { get; set; }
        public PremiumContent item { get; set; }
    }

    public class PremiumPlayerEvent : CompositeEvent<PremiumPlayerEventArgs>
    { }

    /// <summary>
    /// Shares PremiumPlayerEventArgs with PremiumPlayerEvent, so a purchase carries the same
    /// videoId and item.
    /// </summary>
    public class BuyPremiumContentEvent : CompositeEvent<PremiumPlayerEventArgs>
    { }


    public class PremiumItemStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Zallanex.Events.PremiumItemStatusEventArgs"/> class.
        /// </summary>
        public PremiumItemStatusEventArgs()
        {
        }
        /// <summary>
        /// Null until the publisher assigns it.
        /// </summary>
        public PremiumItemVO item { get; set; }
    }

    public class PremiumItemStatusEvent : CompositeEvent<PremiumItemStatusEventArgs>
    { }
}
