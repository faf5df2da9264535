/*
 * Event carrying the Npcs value that was interacted with, set by the constructor.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

public class NpcInteractedEventArgs
{
    public NpcInteractedEventArgs(Npcs npc)
    {
        Npc = npc;
    }

    public Npcs Npc { get; set; }
}

public class NpcInteractedEvent : CompositeEvent<NpcInteractedEventArgs>
{
}
