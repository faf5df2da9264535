/*
 * Plays the flat and the city map through GamePlay and checks both the scene snapshots and the
 * save file the game writes. Save reads mhl.game from the persistent saves folder of the run
 * folder and deserializes it with FancyAmf, and Stat looks up one actor's statistic in it. Tests
 * call them after Play returns, so they see what the played commands left behind. A second
 * GamePlay built on an earlier one's Folder restarts on the same save.
 */
using System.IO;
using System.Linq;
using TalriTec.FancyAmf;
using Xunit;
using Zallanex.DataLayer.Persistence;

namespace Game.Tests
{
    // Rooms: the way in from the city map, walking, the NPC, works, clothes and the character switch.
    public class RoomTests
    {
        /// <summary>
        /// Click commands and a path prefix shared by the tests; objects in the flat are named with
        /// their bracketed ids, e.g. "[1] Турник".
        /// </summary>
        const string Location = "click GUI/GUI Foreground/_worldProjections/MapTitleLogic";
        const string Flat = "click _GlobalEnv/Playfield/sceneTopLevel/Двор/scheme/room_1/collider";
        const string Back = "click GUI/GUI Foreground/backButtons/backToLocationButton";
        const string InFlat = "_GlobalEnv/Playfield/Квартира/";

        static SaveData Save(GamePlay game)
        {
            return FancyAmf.Deserialize<SaveData>(File.ReadAllBytes(Path.Combine(game.RunFolder, "persistent", "saves", "mhl.game")));
        }

        /// <summary>
        /// A statistic with no entry in the save reads as 0, so asserting 0 cannot tell an unset
        /// stat from one set to zero.
        /// </summary>
        static double Stat(GamePlay game, int actorId, string code)
        {
            double value;
            return Save(game).PlayersData[actorId].StatisticValues.TryGetValue(code, out value) ? value : 0;
        }

        [Fact]
        public void LocationTitleShowsItsRoomAndTheRoomOpensFromTheMap()
        {
            var game = new GamePlay().Play(Back, Location, "tree", Flat, "tree");
            Assert.Contains("GUI/GUI Foreground/_worldProjections/MapTitleLogic/Text \"Квартира\"", game.Tree(2));
            var room = game.Tree(3);
            Assert.Contains(InFlat + "[1] Турник", room);
            Assert.Contains(InFlat + "[1] - Егор", room);
            Assert.Contains(InFlat + "[2] - Алиса", room);
            Assert.DoesNotContain("_GlobalEnv/Playfield/sceneTopLevel", room);
        }

        [Fact]
        public void RestartOpensTheSavedRoomAndTheBackButtonReturnsToTheMap()
        {
            var first = new GamePlay().Play(Back, Location, Flat);
            // The restart reuses the first run's folder, so its Tree() already shows the flat
            // where that run left off.
            var game = new GamePlay(first.Folder).Play(Back, "tree");
            Assert.Contains(InFlat + "[1] - Егор", game.Tree());
            // After(Back) is the log from the back click onward, and it still shows a scene load;
            // Tree(2) is the map with no flat objects left.
            Assert.Contains("Load scene Room", game.After(Back));
            var map = game.Tree(2);
            Assert.Contains("_GlobalEnv/Playfield/sceneTopLevel/Двор", map);
            Assert.DoesNotContain(map, p => p.StartsWith(InFlat));
        }

        // The carpet lies on cell (4, 2), the player starts on (2, 2), and (3, 2) between them is blocked
        [Fact]
        public void PlayerWalksToTheClickedCellAndTheNpcOpensHerMenu()
        {
            var game = new GamePlay().Play("click " + InFlat + "[2] Ковёр", "tree", "click " + InFlat + "[2] - Алиса", "tree", Back);
            Assert.Contains("GUI/GUI Foreground/_worldProjections/npcQuest/icon", game.Tree(2));
            var menu = game.Tree(3);
            Assert.Contains("GUI/GUI Foreground/_worldProjections/npcMenu/oneMode/talkButton", menu);
            Assert.DoesNotContain("GUI/GUI Foreground/_worldProjections/npcQuest", menu);
            // The walk is checked in the save: room 1 keeps the player on the carpet's cell (4,
            // 2).
            var room = Save(game).RoomsData[1];
            Assert.Equal(4f, room.PlayerPosX);
            Assert.Equal(2f, room.PlayerPosY);
        }

        // The rewards added to the stats
        [Fact]
        public void WorkSpendsEnergyAndItsRewardsRaiseTheStatsAndTheStarLevel()
        {
            var game = new GamePlay().Play("click " + InFlat + "[1] Турник", "tree", "tree");
            // There is one star before the work and two after it; the work costs 1 energy (10 to
            // 9), adds 20 strength, raises the star level to 2 and leaves buff 5 active.
            Assert.Single(game.Tree(), p => p == "GUI/GUI Foreground/characterInfo/stars/star");
            Assert.Equal(2, game.Tree(3).Count(p => p == "GUI/GUI Foreground/characterInfo/stars/star"));
            Assert.Equal(9, Stat(game, 1, "energy"));
            Assert.Contains("GUI/GUI Foreground/resources/grid/energy/value \"9/10\"", game.Tree(3));
            Assert.Equal(20, Stat(game, 1, "str"));
            Assert.Equal(2, Stat(game, 1, "starLevel"));
            Assert.True(Save(game).PlayersData[1].ActiveBuffs.ContainsKey(5));
        }

        [Fact]
        public void WorkThePlayerCannotPayIsRefusedAndTheRookOffersEnergy()
        {
            var game = new GamePlay().Play("click " + InFlat + "[6] Штанга", "tree", "tree");
            // The refused work changes nothing: energy stays at 10 and strength reads 0.
            Assert.Contains("GUI/GUI Foreground/rook/content/text \"Недостаточно ресурса: 5\"", game.Tree(3));
            Assert.Equal(10, Stat(game, 1, "energy"));
            Assert.Equal(0, Stat(game, 1, "str"));
        }

        // The new player's bed gives the home 10; the sofa bought in the furniture shop adds its 2 to the home and the energy
        [Fact]
        public void SofaFromTheFurnitureShopRaisesTheHomeAndTheEnergy()
        {
            const string Gui = "GUI/GUI Foreground/";
            var game = new GamePlay().Play("click " + Gui + "homeInfo", "click " + Gui + "statPopup/content/windowContent/BankButton",
                "click " + Gui + "ShopFurniture/content/frame/scrollrect/itemsList/[20] Диван/BuyBtn", "tree");
            // Tree() is taken before the purchase and shows home 10; after it the home is 12, the
            // energy cap follows to 12/12 and 50 coins are left.
            Assert.Contains(Gui + "homeInfo/content/value \"10\"", game.Tree());
            var bought = game.Tree(2);
            Assert.Contains(Gui + "homeInfo/content/value \"12\"", bought);
            Assert.Contains(Gui + "resources/grid/energy/value \"12/12\"", bought);
            Assert.Contains(Gui + "donate/coin/value \"50\"", bought);
        }

        // The wardrobe puts a T-shirt on, the hanger takes it off, the door brings another hero in
        [Fact]
        public void ClothesChangeWhatTheActorWearsAndTheDoorSwitchesThePlayersActor()
        {
            var game = new GamePlay().Play("click " + InFlat + "[3] Шкаф", "tree", "click " + InFlat + "[4] Вешалка",
                "click " + InFlat + "[5] Дверь", "tree", "tree", "tree");
            Assert.Contains("[Bundles]/tshirt.unity3d", game.Tree(2));
            Assert.Contains("GUI/GUI Foreground/characterSwitchScreen/content/rightCharacter/nowText \"Кирилл пришёл в гости\"",
                game.Tree(3));
            // The switch screen shows at Tree(3), but the visiting actor appears in the flat only
            // by Tree(5), two snapshots later.
            Assert.Contains(InFlat + "[3] - Кирилл", game.Tree(5));
            var save = Save(game);
            Assert.Equal(3, save.CurrentPlayerActorId);
            // The save records actor 3 as the player, and after the hanger item 4 is no longer
            // among actor 1's equipped items.
            Assert.DoesNotContain(4, save.PlayersData[1].EquipedItems);
        }
    }
}
