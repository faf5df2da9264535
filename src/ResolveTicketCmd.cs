/*
 * Command that reports a ticket's id, finish time and error message. The message defaults to an
 * empty string.
 */
using TalriTec.Data.Commands;

public class ResolveTicketCmd : BaseCommand
{
    public string cmd = "resolveTicket";
    public int id;
    public double finishTime;
    public string errorMessage;

    public ResolveTicketCmd(int ticketId, double utime, string error = "")
    {
        id = ticketId;
        finishTime = utime;
        errorMessage = error;
    }
}
