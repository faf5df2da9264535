/*
 * Event carrying one lock flag for the user interface, fixed at construction because the property
 * setter is private.
 */
using TalriTec.EventModel;
using Zallanex.ViewModels.World.CityMap;

namespace Zallanex.Events
{
    public class ChangeLockUserInterface : CompositeEvent<ChangeLockUserInterfaceArgs> {}

    public class ChangeLockUserInterfaceArgs
    {
        public ChangeLockUserInterfaceArgs(bool Lock)
        {
            this.Lock = Lock;
        }

        public bool Lock
        {
            get; private set;
        }
    }
}
