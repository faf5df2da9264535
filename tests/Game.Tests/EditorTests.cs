/*
 * EditorFolder runs the game once, with no steps, so the folder holds the game's cache. Each test
 * then starts its own EditorRoom host in that folder, logs in through the panel and reads the
 * printed trees. Shown takes the quoted text of the line whose path is Panel plus the given path.
 * Play's first tree is Tree(1), so the dragging test's trees are Tree(2) before the drag and
 * Tree(3) after it.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The room editor (EditorRoom) reads the game's content from the game's cache: the game runs once in the folder first.
    public sealed class EditorFolder
    {
        public readonly string Folder = new GamePlay().Play().Folder;

        public GamePlay Edit(params string[] steps)
        {
            return new GamePlay(Folder) { Scene = "EditorRoom" }.Play(steps);
        }
    }

    public class EditorTests : IClassFixture<EditorFolder>
    {
        const string Panel = "RoomEditor/controls/";
        readonly EditorFolder folder_;

        public EditorTests(EditorFolder folder)
        {
            folder_ = folder;
        }

        static string Shown(GamePlay game, int tree, string path)
        {
            var line = game.Tree(tree).First(p => p.StartsWith(Panel + path + " "));
            // From the first quote to the end, with the quotes trimmed, so x "12.5" gives 12.5.
            return line.Substring(line.IndexOf('"')).Trim('"');
        }

        [Fact]
        public void ObjectDraggedInTheEditorIsSavedToTheServer()
        {
            var game = folder_.Edit(
                "type " + Panel + "loginPanel/login editor", "type " + Panel + "loginPanel/password rooms",
                "click " + Panel + "loginPanel/enter", "type " + Panel + "room/id 1", "click " + Panel + "room/load",
                "point 640 360", "key Alpha0", "tree", "press", "point 740 360", "release", "tree",
                "click " + Panel + "save");
            // The title starts with the room object's id in brackets, for example "[5] …", which
            // gives "5".
            var id = Regex.Match(Shown(game, 2, "title"), @"^\[(\d+)\]").Groups[1].Value;
            var moved = Shown(game, 3, "x");
            Assert.NotEqual(Shown(game, 2, "x"), moved);
            Assert.Contains("All send!", game.Output);

            // The saved posX is compared as raw JSON text with the x the editor displays, so the
            // two must be written the same way.
            var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(game.RunFolder, "server", "roomVisuals.json")));
            Assert.Equal(moved, saved.RootElement.GetProperty(id).GetProperty("posX").GetRawText());
        }

        [Fact]
        public void WrongAdminPasswordIsRefused()
        {
            var game = folder_.Edit(
                "type " + Panel + "loginPanel/login editor", "type " + Panel + "loginPanel/password wrong",
                "click " + Panel + "loginPanel/enter", "tree");
            Assert.Equal("Failed!", Shown(game, 2, "loginPanel/status"));
            Assert.Contains("login failed", game.After("click " + Panel + "loginPanel/enter"));
        }
    }
}
