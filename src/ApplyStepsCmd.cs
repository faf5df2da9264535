/*
 * Builds a command whose steps array maps each step id, as a string key, to a creation time and
 * level.
 */
using TalriTec.Data.Commands;
using Interlace.Amf;

public class ApplyStepsCmd : BaseCommand
{
    public string cmd = "applySteps";
    public AmfArray steps = new AmfArray();

    public ApplyStepsCmd(int[] stepIds, double utime, int level)
    {
        foreach (var i in stepIds)
        {
            var step = new AmfArray();
            step["createTime"] = utime;
            step["level"] = level;

            // A repeated id writes the same key again, so only one entry remains.
            steps[i.ToString()] = step;
        }
    }
}
