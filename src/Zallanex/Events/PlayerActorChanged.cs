/*
 * Event carrying an Actors value, fixed at construction because the property setter is private;
 * the event class is named PlayerActorChanged, without an Event suffix.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;


namespace Zallanex.Events
{
    public class PlayerActorChangedEventArgs
    {
        public PlayerActorChangedEventArgs(GeneratedAmf.Actors actor)
        {
            Actor = actor;
        }

        public GeneratedAmf.Actors Actor
        {
            get;
            private set;
        }
    }

    public class PlayerActorChanged : CompositeEvent<PlayerActorChangedEventArgs>
    {}
}
