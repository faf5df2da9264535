/*
 * Event carrying which minigame a dialog ran and whether it succeeded; the arguments class only
 * stores both values and keeps their setters public.
 */
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

public class DialogMinigameCompleteEventArgs
{
    public DialogMinigameCompleteEventArgs(Minigames minigame, bool success)
    {
        Success = success;
        Minigame = minigame;
    }

	public Minigames Minigame { get; set; }
	public bool Success { get; set; }

}

public class DialogMinigameCompleteEvent : CompositeEvent<DialogMinigameCompleteEventArgs>
{
    public DialogMinigameCompleteEvent()
    {

    }
}
