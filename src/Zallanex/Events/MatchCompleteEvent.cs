/*
 * Event carrying a match's opponent team and both scores, fixed at construction, plus a Victory
 * flag computed from the scores on each read.
 */
using TalriTec.EventModel;
using GeneratedAmf = Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events
{
    public class MatchCompleteEventArgs
    {
        public MatchCompleteEventArgs(GeneratedAmf.HockeyTeams opponentTeam, int playerScore, int opponentScore)
        {
            PlayerScore = playerScore;
            OpponentScore = opponentScore;
            OpponentTeam = opponentTeam;
        }

        public int PlayerScore
        {
            get; private set;
        }

        public int OpponentScore
        {
            get; private set;
        }

        public GeneratedAmf.HockeyTeams OpponentTeam
        {
            get; private set;
        }

        public bool Victory
        {
            // Ties count as victories: scores 3 and 3 give true, while 2 and 3 give false.
            get { return PlayerScore >= OpponentScore; }
        }
    }

    public class MatchCompleteEvent : CompositeEvent<MatchCompleteEventArgs> { }
}
