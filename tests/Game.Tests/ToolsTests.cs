using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // One run of the shipped (web release) build: the phone's community centre app through
    // GICenterProxy to the Funzay SDK's stand-in and back with the back key, a local notification scheduled when the
    // player leaves the game, and the phone's debug menu app, which the release build leaves without a menu.
    public sealed class ToolsRun
    {
        public const string Apps = "GUI/GUI Foreground/smartphone/content/applications/";
        /// <summary>
        /// One run is shared by the three tests. Tree(2) is the community centre, Tree(3) the
        /// screen after Escape and Tree(4) the one after the debug app.
        /// </summary>
        public readonly GamePlay Game = new GamePlay().Play(
            "click GUI/GUI Foreground/smartphoneButton/content",
            "click " + Apps + "[12] Сообщество", "tree",
            "key Escape", "tree",
            "pause 5",
            "click " + Apps + "[40] Отладка", "tree");
    }

    public class ToolsTests : IClassFixture<ToolsRun>
    {
        readonly GamePlay game_;

        public ToolsTests(ToolsRun run)
        {
            game_ = run.Game;
        }

        [Fact]
        public void CommunityCentreShowsOverTheGameAndHidesOnTheBackKey()
        {
            var shown = game_.After("click " + ToolsRun.Apps + "[12] Сообщество");
            Assert.Contains("[Funzay] the community centre shows its start page", shown);
            Assert.Contains("Funzay main window was shown", shown);
            // While the centre shows, the game's EventSystem is out of the tree, and it is back
            // after Escape.
            Assert.DoesNotContain("EventSystem", game_.Tree(2));
            Assert.Contains("Funzay main window was hidden", game_.After("key Escape"));
            Assert.Contains("EventSystem", game_.Tree(3));
        }

        [Fact]
        public void LeavingTheGameSchedulesTheLocalNotification()
        {
            // A notification with id 1, due in 86400 s, is scheduled while the game is left for 5
            // s.
            Assert.Contains("[Notifications] 1 in 86400 s: Molodyozhka: Егор ждёт тебя во дворе!", game_.After("pause 5"));
        }

        [Fact]
        public void ReleaseBuildHasNoDebugMenuAndCallsNoOutsideAddress()
        {
            Assert.Contains(ToolsRun.Apps + "[40] Отладка/applicationName \"Отладка\"", game_.Tree(3));
            Assert.DoesNotContain(game_.Tree(4), p => p.Contains("debugGUI"));
            Assert.All(Regex.Matches(game_.Output, "[a-z]+://[^ /\"']*").Select(m => m.Value), url => Assert.Equal("http://127.0.0.1:47610", url));
        }
    }
}
