/*
 * Event carrying a single Npcs value, given to the constructor and publicly settable afterwards.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

public class NpcDoWorkEventArgs
{
    public NpcDoWorkEventArgs(Npcs npc)
    {
        Npc = npc;
    }

    public Npcs Npc { get; set; }
}

public class NpcDoWorkEvent : CompositeEvent<NpcDoWorkEventArgs>
{
}
