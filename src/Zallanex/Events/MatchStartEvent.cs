/*
 * Declares a match start event carrying a match template and a minigame, both publicly settable,
 * and a match state event whose payload is typed only as object.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class MatchStartEventArgs
    {
        public MatchStartEventArgs(MatchTemplates matchTemplate, Minigames minigame)
        {
            MatchTemplate = matchTemplate;
            Minigame = minigame;
        }
        public MatchTemplates MatchTemplate { get; set; }
        public Minigames Minigame { get; set; }
    }

    public class MatchStartEvent : CompositeEvent<MatchStartEventArgs>
    { }

    public class MatchStateEvent : CompositeEvent<object>
    { }
}
