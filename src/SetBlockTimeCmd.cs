/*
 * Command carrying a block duration in seconds and a numeric reason code. ReasonMap translates
 * string keys into those codes.
 */
using TalriTec.Data.Commands;
using System.Collections.Generic;

public class SetBlockTimeCmd : BaseCommand
{
    public string cmd = "setBlockTime";
    public int timeLeft;
    public int reason;
    
    public static int BLOCK_REASON_TIME_CHEATING = 1;
    public static int BLOCK_REASON_MODIFY_ACCOUNT_DATA = 2;
    public static int BLOCK_REASON_FRAUD = 3;
    public static int BLOCK_REASON_MANUAL = 5;
    
    /// <summary>
    /// Maps string keys to the reason constants. Looking up an unlisted key with the indexer throws
    /// KeyNotFoundException, while TryGetValue returns false.
    /// </summary>
    public static Dictionary<string, int> ReasonMap = new Dictionary<string, int>() {
        { "jailTermTime", BLOCK_REASON_TIME_CHEATING },
        { "jailTermArtMoney", BLOCK_REASON_MODIFY_ACCOUNT_DATA },
        { "jailTermFraud", BLOCK_REASON_FRAUD },
        { "jailTermManual", BLOCK_REASON_MANUAL }
    };

    public SetBlockTimeCmd(int timeLeftInSeconds, int reason_)
    {
        timeLeft = timeLeftInSeconds;
        reason = reason_;
    }

}
