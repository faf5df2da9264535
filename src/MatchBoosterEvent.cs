/*
 * Event carrying an added buff, assigned after construction through the public setter.
 */
using TalriTec.EventModel;

public class MatchBoosterEventArgs
{
    public MatchBoosterEventArgs()
    { }

	public Zallanex.DataLayer.GeneratedAmf.Buffs AddedBuff { get; set; }
}

public class MatchBoosterEvent : CompositeEvent<MatchBoosterEventArgs>
{}
