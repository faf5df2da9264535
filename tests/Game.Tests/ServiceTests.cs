/*
 * Drives the game twice through one shared fixture and checks, from the text output and the tree
 * snapshots, that a ticket resolves only once, the save survives a restart, metrics and steps
 * reach the server, and the pause ends in a jail timer. The second run starts in the first run's
 * folder, so whatever it finds was kept there. Every Fact only reads the finished runs, so their
 * order does not matter.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The services behind the play, seen in two host runs in one folder: the first plays from a new start
    // (the server stand-in pushes its ticket), the second is the restart, where the player leaves the game for an hour
    // by the servers' clock while the device's clock stays (a time rollback to the game server).
    public sealed class ServiceRuns
    {
        public readonly GamePlay First, Second;

        /// <summary>
        /// xUnit builds this fixture once for the class, so both runs happen a single time. The
        /// second run must start after the first returns, because it reuses First.Folder.
        /// </summary>
        public ServiceRuns()
        {
            First = new GamePlay().Play("listen", "tree");
            Second = new GamePlay(First.Folder).Play("tree", "pause 3600", "tree");
        }
    }

    public class ServiceTests : IClassFixture<ServiceRuns>
    {
        const string Coins = "GUI/GUI Foreground/donate/coin/value \"150\"";
        readonly ServiceRuns runs_;

        public ServiceTests(ServiceRuns runs)
        {
            runs_ = runs;
        }

        /// <summary>
        /// Escapes the line so quotes and brackets match literally, then counts non-overlapping
        /// hits. For example, a search for "resolveTicket" also counts every "resolveTicket 1".
        /// </summary>
        static int Count(string output, string line)
        {
            return Regex.Matches(output, Regex.Escape(line)).Count;
        }

        [Fact]
        public void PushedTicketRunsOnceAndNotAgainAfterARestart()
        {
            Assert.Contains("enter, tickets [\"1\"]", runs_.First.Output);
            Assert.Equal(1, Count(runs_.First.Output, "resolveTicket 1"));
            Assert.Contains(Coins, runs_.First.Tree(2));
            Assert.Contains("enter, tickets [\"1\"]", runs_.Second.Output);
            // Matching the bare name rejects the resolving of any ticket in the restart, even
            // though entry still reports ticket 1 just above.
            Assert.Equal(0, Count(runs_.Second.Output, "resolveTicket"));
            Assert.Contains(Coins, runs_.Second.Tree(2));
        }

        [Fact]
        public void SaveIsUploadedUpToTheQuitAndRestoredAfterARestart()
        {
            // Only output from the quit marker onward is checked. If the marker is missing,
            // IndexOf gives -1 and Substring throws, which fails the test.
            var quit = runs_.First.Output.Substring(runs_.First.Output.IndexOf("AntiCheatService::OnApplicationQuit"));
            Assert.Contains("saveProfile ''", quit);
            Assert.Contains("Connect is closed", quit);
            Assert.Contains("save exists, loading", runs_.Second.Output);
            Assert.Contains("GUI/GUI Foreground/questJournal/content/quest/content/questPanel/title \"Новая соседка\"", runs_.Second.Tree(2));
        }

        [Fact]
        public void MetricsAndStepsReachTheGameServer()
        {
            Assert.Contains("applyMetrics coin 100 object 0", runs_.First.Output);
            Assert.Contains("applySteps 3", runs_.First.Output);
            Assert.Contains("HelperMarketingSDK::OnApplyStep", runs_.First.Output);
        }

        [Fact]
        public void TimeRollbackJailsForTheTermOfJailTerms()
        {
            Assert.DoesNotContain(runs_.Second.Tree(2), p => p.StartsWith("GUI/GUI Foreground/prison/content"));
            Assert.Contains("setBlockTime 3600 s, reason 1", runs_.Second.After("pause 3600"));
            // Single throws unless the third snapshot holds exactly one Timer line.
            var timer = runs_.Second.Tree(3).Single(p => p.StartsWith("GUI/GUI Foreground/prison/content/Popup/Inner/Timer"));
            // The anchored pattern accepts 01:00:00 or any second of 00:59, which leaves up to a
            // minute between the block and the snapshot.
            Assert.Matches("\"(01:00:00|00:59:[0-9][0-9])\"$", timer);
        }

        [Fact]
        public void LoadingMusicPlays()
        {
            Assert.Contains("_AudioManager/music plays ", runs_.First.After("listen"));
            Assert.Contains("theme.ogg, volume 1", runs_.First.After("listen"));
        }
    }
}
