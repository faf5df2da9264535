/*
 * Event carrying an Npcs value and its new visibility flag; both come from the constructor but
 * stay publicly settable afterwards.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class NpcVisibilityChangedEventArgs
    {
        public NpcVisibilityChangedEventArgs(GeneratedAmf.Npcs npc, bool isVisible)
        {
            IsVisible = isVisible;
            Npc = npc;
        }

        public GeneratedAmf.Npcs Npc
        {
            get; set;
        }

        public bool IsVisible
        {
            get; set;
        }
    }

    public class NpcVisibilityChangedEvent : CompositeEvent<NpcVisibilityChangedEventArgs>
    { }
}
