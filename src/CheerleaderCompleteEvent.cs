/*
 * Event type whose payload is a single integer score, set when the arguments are built.
 */
using TalriTec.EventModel;


public class CheerleaderCompleteEventArgs
{
	public CheerleaderCompleteEventArgs(int score)
	{
		this.Score = score;
	}

	public int Score { get; set; }
}

public class CheerleaderCompleteEvent : CompositeEvent<CheerleaderCompleteEventArgs>
{
	public CheerleaderCompleteEvent()
	{

	}
}
