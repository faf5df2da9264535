/*
 * Opens the player's windows through clicks on the phone's apps and checks the resulting tree
 * snapshots and output. Each Fact starts its own new GamePlay, so the tests share no state. The
 * first "tree" of a run is read as Tree(2), and each later one as the next number. Two tests start
 * a second GamePlay on the first run's Folder to show that a worn cloth and a finished quest come
 * back from what was saved.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The player's other windows, opened from the phone's apps of the server stand-in's content.
    public class WindowTests
    {
        const string Gui = "GUI/GUI Foreground/";
        /// <summary>
        /// Phone and Apps carry the "click " prefix and serve as commands. Shop and Coins are bare
        /// paths, used in assertions or after an added "click ".
        /// </summary>
        const string Phone = "click " + Gui + "smartphoneButton/content";
        const string Apps = "click " + Gui + "smartphone/content/applications/";
        const string Shop = Gui + "shopCloth/content/frame/scrollrect/itemsList/";
        const string Coins = Gui + "donate/coin/value";


        [Fact]
        public void ProfileShowsTheCharacteristicsOfThePlayer()
        {
            var game = new GamePlay().Play(Phone, Apps + "[7] Профиль", "tree", "click " + Gui + "profile/content/closeButton", "tree");
            var profile = game.Tree(2);
            Assert.Contains(Gui + "profile/content/stats/stat/title \"Сила\"", profile);
            Assert.Contains(Gui + "profile/content/stats/stat/title \"Обаяние\"", profile);
            Assert.Contains(Gui + "profile/content/relationship/levelTitle \"Отношения\"", profile);
            // Once the close button is clicked, no profile line may remain in the next snapshot.
            Assert.DoesNotContain(game.Tree(3), p => p.StartsWith(Gui + "profile/content"));
        }

        [Fact]
        public void ShopSellsWhatThePlayerAffordsAndLeavingWithATriedOnClothOffersToBuyIt()
        {
            // Buys the sneakers, asks for the watch the player cannot afford, dismisses the
            // refusal, clicks the watch's icon and leaves the shop, taking a snapshot after each
            // step that matters.
            var game = new GamePlay().Play(Phone, Apps + "[2] Магазин", "click " + Shop + "[110] Кроссовки/BuyBtn", "tree",
                "click " + Shop + "[112] Часы/BuyBtn", "tree", "click " + Gui + "rook/content/CloseBg/close",
                "click " + Shop + "[112] Часы/icon", "click " + Gui + "shopCloth/content/backButton", "tree");
            var bought = game.Tree(2);
            Assert.Contains(Coins + " \"100\"", bought);
            Assert.DoesNotContain(bought, p => p.StartsWith(Shop + "[110] Кроссовки/BuyBtn"));
            var refused = game.Tree(3);
            Assert.Contains(Coins + " \"100\"", refused);
            // The shortfall is the watch's price less the coins left: 500 - 100 = 400.
            Assert.Contains(Gui + "rook/content/text \"Недостаточно ресурса: 400\"", refused);
            Assert.Contains(Shop + "[112] Часы/BuyBtn/price \"500\"", refused);
            // Leaving after the watch's icon was clicked opens the exit dialog, which shows the
            // watch's price of 500.
            Assert.Contains(Gui + "shopCloth/ShopClothExitDlg/ShopClothPrice/value \"500\"", game.Tree(4));
        }

        [Fact]
        public void RacketeerSellsTheMissingMoneyForCoinsAndTheClothIsBoughtWithIt()
        {
            const string Panel = "GUI/GUI Foreground/racketeer/content/inner/layout/racketeerPanel/";
            // The trousers' buy button opens the racketeer panel, which offers 80. After its bank
            // button, the coins drop to 70 and money reads 0, and both the trousers' buy button
            // and the panel are gone.
            var game = new GamePlay().Play(Phone, Apps + "[2] Магазин", "click " + Shop + "[111] Брюки/BuyBtn", "tree",
                "click " + Panel + "bankButton", "tree");
            Assert.Contains(Panel + "itemsList/racketeerItem/text \"80\"", game.Tree(2));
            var bought = game.Tree(3);
            Assert.Contains(Coins + " \"70\"", bought);
            Assert.Contains(Gui + "donate/money/value \"0\"", bought);
            Assert.DoesNotContain(bought, p => p.StartsWith(Shop + "[111] Брюки/BuyBtn"));
            Assert.DoesNotContain(bought, p => p.StartsWith(Gui + "racketeer/content"));
        }

        [Fact]
        public void ClothPutOnFromTheInventoryIsKeptInTheSave()
        {
            const string Inventory = Gui + "inventory/content/frame/scrollrect/itemsList/";
            var first = new GamePlay().Play(Phone, Apps + "[2] Магазин", "click " + Shop + "[40] Футболка/BuyBtn",
                "click " + Gui + "shopCloth/content/backButton", Apps + "[8] Вещи", "tree",
                "click " + Inventory + "[10] Куртка/BuyBtn", "tree");
            // In the first inventory snapshot the bought T-shirt is worn and the jacket is
            // offered. Clicking the jacket's button swaps the two.
            var bought = first.Tree(2);
            Assert.Contains(Inventory + "[40] Футболка/BuySuccess \"Надето\"", bought);
            Assert.Contains(Inventory + "[10] Куртка/BuyBtn/Text \"Надеть\"", bought);
            var worn = first.Tree(3);
            Assert.Contains(Inventory + "[10] Куртка/BuySuccess \"Надето\"", worn);
            Assert.Contains(Inventory + "[40] Футболка/BuyBtn/Text \"Надеть\"", worn);

            // The new run uses the same folder, so the swap can only show up here if the first
            // run's choice was kept in that folder.
            var again = new GamePlay(first.Folder).Play(Phone, Apps + "[8] Вещи", "tree");
            Assert.Contains(Inventory + "[10] Куртка/BuySuccess \"Надето\"", again.Tree(2));
            Assert.Contains(Inventory + "[40] Футболка/BuyBtn/Text \"Надеть\"", again.Tree(2));
        }

        [Fact]
        public void QuestOfTalkingToAliceEndsWithTheDialogAndGrantsItsRewardOnce()
        {
            const string Dialog = "click " + Gui + "dialogController/dialog/content/answers/dialogAnswer";
            // Clicking the contact's name and giving two answers ends the talk. The quest is
            // listed in the snapshot taken between them.
            var first = new GamePlay().Play(Phone, Apps + "[4] Контакты",
                "click " + Gui + "smartphone/content/contactsList/contacts/contactBase(Clone)/name", "tree", Dialog, Dialog, "tree");
            Assert.Contains(Gui + "questJournal/content/quest/content/questPanel/title \"Новая соседка\"", first.Tree(2));
            var done = first.Tree(3);
            Assert.DoesNotContain(done, p => p.EndsWith("title \"Новая соседка\""));
            Assert.Contains(Coins + " \"200\"", done);

            // A run of only "tree" in the same folder shows that the reward is neither paid again
            // nor lost, with coins still at 200, and that the quest stays done.
            var again = new GamePlay(first.Folder).Play("tree");
            Assert.Contains(Coins + " \"200\"", again.Tree(2));
            Assert.DoesNotContain(again.Tree(2), p => p.EndsWith("title \"Новая соседка\""));
        }

        [Fact]
        public void ComicsPlaysItsStripsPageByPageAndReturnsToTheMap()
        {
            const string Next = "click " + Gui + "comicsPlayer/content/Button";
            // Two clicks on the button pass two pages. After the second, the comics player is gone
            // and the map's top-level scene is shown.
            var game = new GamePlay().Play(Phone, Apps + "[11] Комикс", "tree", Next, "tree", Next, "tree");
            Assert.Contains(Gui + "comicsPlayer/content/Container/Strips/Strip(Clone)/Label/Text \"Новый двор.\"", game.Tree(2));
            Assert.Contains(Gui + "comicsPlayer/content/Container/Strips/Strip(Clone)/Label/Text \"Новые соседи.\"", game.Tree(3));
            var map = game.Tree(4);
            Assert.DoesNotContain(map, p => p.StartsWith(Gui + "comicsPlayer/content"));
            Assert.Contains("_GlobalEnv/Playfield/sceneTopLevel", map);
        }

        [Fact]
        public void TelbezoAndPremiumVideosPlayThroughTheWebViewAndTheDevicePlayer()
        {
            const string Premium = "click " + Gui + "premiumContent/content/bodyPanel/itemPanel/premiumContentItem/previewInfoPanel/contentControlBlock/contentButton";
            // The same Premium command is given twice. The first buys the item, as the coins and
            // the button text in Tree(3) show, and the second is the one whose output
            // After(Premium, 2) checks for the movie.
            var game = new GamePlay().Play(Phone, Apps + "[9] Телбезо",
                "click " + Gui + "telbezoContent/content/bodyPanel/videoBlock/videoBottomBlock/rightBlock/videoButton", "tree",
                "click " + Gui + "telbezoContent/content/bodyPanel/closeBack/closeButton", "click " + Gui + "smartphone/content/back",
                Apps + "[10] Премиум", Premium, "tree", Premium, Apps + "[13] Гол");
            Assert.Contains(Gui + "textViewer/content/window/windowContent/titlePanel/titleText \"Молодёжка, серия 1\"", game.Tree(2));
            Assert.Contains("not loading http://127.0.0.1:47610/telbezo/?user=100001&platform=ios", game.Output);
            var bought = game.Tree(3);
            Assert.Contains(Coins + " \"120\"", bought);
            Assert.Contains(bought, p => p.EndsWith("contentButtonText \"Смотреть\""));
            Assert.Contains("PlayFullScreenMovie: http://127.0.0.1:47610/shared/data/video/goals.mp4", game.After(Premium, 2));
            Assert.Contains("playing video #1", game.After(Apps + "[13] Гол"));
        }
    }
}
