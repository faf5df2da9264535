using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The player's screen (issue 9): the GUI of SceneRoom and the host's clicks.
    public class ScreenTests
    {
        [Fact]
        public void SmartphoneButtonOpensThePhoneWithTheAppsOfTheData()
        {
            var game = new GamePlay().Play("click GUI Foreground/smartphoneButton/content", "tree");
            Assert.DoesNotContain(GamePlay.Paths(game.After("tree")), p => p.StartsWith("GUI Foreground/smartphone/content"));
            Assert.Contains("GUI Foreground/smartphone/content/applications/[1] Карта/applicationName \"Карта\"", GamePlay.Paths(game.After("tree", 2)));
        }
    }
}
