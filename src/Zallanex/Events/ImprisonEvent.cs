/*
 * Event carrying an imprisonment time, a release flag and a reason code, which default to 300,
 * false and 0.
 */
using TalriTec.EventModel;

namespace Zallanex.Events
{
    public class ImprisonEventArgs
    {
        public float time = 300; //seconds default 5 mn
        public bool release = false;
        public int reason = 0;
    }

    public class ImprisonEvent : CompositeEvent<ImprisonEventArgs>
    {}
}
