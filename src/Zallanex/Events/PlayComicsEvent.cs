/*
 * Event carrying a comics id set after construction; its arguments derive from System.EventArgs.
 */
using TalriTec.EventModel;
using System;

namespace Zallanex.Events
{
    public class PlayComicsEvent : CompositeEvent<PlayComicsEventArgs>
    { }

    public class PlayComicsEventArgs:EventArgs
    {
        public PlayComicsEventArgs()
        {}

        public int comicsId { get; set; }
    }
}
