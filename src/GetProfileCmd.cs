/*
 * Command object naming a profile request by its string id.
 */
using TalriTec.Data.Commands;

public class GetProfileCmd : BaseCommand
{
    public string cmd = "getProfile";
    public string id;

    public GetProfileCmd(string id)
    {
        this.id = id;
    }
}
