/*
 * Event carrying a minigame, whether it ended in victory, and an Action callback; the arguments
 * store the delegate without invoking it, and it may be null.
 */
using System;
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class EndOfMinigameEventArgs
    {
        public EndOfMinigameEventArgs(Minigames minigame, bool isVictory, Action triggerAction)
        {
            Minigame = minigame;
            IsVictory = isVictory;
            TriggerAction = triggerAction;
        }

        public Minigames Minigame { get; set; }
        public bool IsVictory { get; set; }
        public Action TriggerAction { get; set; }
    }

    public class EndOfMinigameEvent : CompositeEvent<EndOfMinigameEventArgs>
    {}
}
