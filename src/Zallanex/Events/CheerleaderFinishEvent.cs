/*
 * Declares the cheerleader events: a start event carrying settings and a minigame, a finish event
 * carrying settings and a point value, and a state event with no payload type. Both argument
 * classes take every value in their constructors and keep public setters.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class CheerleaderFinishEventArgs
    {
        public CheerleaderFinishEventArgs(CheerleaderSettings cheerleaderSetting, int point)
        {
            CheerleaderSetting = cheerleaderSetting;
            Point = point;
        }

        public CheerleaderSettings CheerleaderSetting { get; set; }
        public int Point { get; set; }
    }

    public class CheerleaderFinishEvent : CompositeEvent<CheerleaderFinishEventArgs> { }


    public class CheerleaderStartEventArgs
    {
        public CheerleaderStartEventArgs(CheerleaderSettings cheerleaderSetting, Minigames minigame)
        {
            CheerleaderSetting = cheerleaderSetting;
            Minigame = minigame;
        }

        public CheerleaderSettings CheerleaderSetting { get; set; }
        public Minigames Minigame { get; set; }
    }

    public class CheerleaderStartEvent : CompositeEvent<CheerleaderStartEventArgs>
    { }

    public class CheerleaderStateEvent : CompositeEvent { }
}
