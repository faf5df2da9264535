/*
 * Describes a switch from one player actor to another by id and text, with a JsTreeMethod callback
 * in OnComplete, all fixed by the constructor.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;
    using TalriTec.FancyAmf;

    public class SwitchPlayerActorEventArgs {
        /// <summary>
        /// Both ids come before both texts, so ints and strings cannot be mixed up, but current and
        /// new of the same kind can.
        /// </summary>
        public SwitchPlayerActorEventArgs(int currentActorId, int newActorId, string currentActorText, string newActorText, JsTreeMethod onComplete) {
            CurrentActorId = currentActorId;
            CurrentActorText = currentActorText;
            NewActorId = newActorId;
            NewActorText = newActorText;
            OnComplete = onComplete;
        }

        public int CurrentActorId { get; private set; }
        public int NewActorId { get; private set; }

        public string CurrentActorText { get; private set; }
        public string NewActorText { get; private set; }

        public JsTreeMethod OnComplete { get; private set; }
    }

    public class SwitchPlayerActorEvent : CompositeEvent<SwitchPlayerActorEventArgs> { }
}
