/*
 * One game run, shared by both tests through the class fixture, opens the bank from three places
 * and tries one purchase. Play prints a tree before any step, so Tree(1) is the start screen. The
 * "tree" steps are Tree(2) after add-cash opens the bank, Tree(3) after going back, Tree(4) after
 * the stat popup's bank button, and Tree(5) after the rook's bank button.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The bank as the player opens it (the HUD's add-cash button, a stat's popup, the rook offering
    // what a shop item lacks) and a purchase through the billing stand-in, which answers unpaid.
    public sealed class BankRun
    {
        public const string Gui = "GUI/GUI Foreground/";
        public const string Item = Gui + "bank/content/frame/scrollRect/itemsList/bankItem";
        public readonly GamePlay Game = new GamePlay().Play(
            "click " + Gui + "donate/addCashButton", "tree",
            "click " + Item + "/Button",
            "click " + Gui + "bank/content/backButton", "tree",
            "click " + Gui + "donate/coin",
            "click " + Gui + "statPopup/content/windowContent/BankButton", "tree",
            "click " + Gui + "bank/content/backButton",
            "click " + Gui + "smartphoneButton/content",
            "click " + Gui + "smartphone/content/applications/[2] Магазин",
            "click " + Gui + "shopCloth/content/frame/scrollrect/itemsList/[112] Часы/BuyBtn",
            "click " + Gui + "rook/content/bankButton", "tree");
    }

    public class BillingTests : IClassFixture<BankRun>
    {
        readonly GamePlay game_;

        public BillingTests(BankRun run)
        {
            game_ = run.Game;
        }


        [Fact]
        public void BankListsItsPositionAndAnUnpaidPurchaseGrantsNothing()
        {
            // "100" is the amount shown on the bank's one position.
            Assert.Contains(BankRun.Item + "/layout/value \"100\"", game_.Tree(2));
            Assert.Contains("PurchaseFailedEvent: stand-in: billing unavailable", game_.After("click " + BankRun.Item + "/Button"));
            // Tree(3) follows the back button, so the bank must be closed by then.
            Assert.DoesNotContain(game_.Tree(3), p => p.StartsWith(BankRun.Gui + "bank/content"));
            // The purchase failed, so the coin counter still shows its starting 150.
            Assert.Contains(BankRun.Gui + "donate/coin/value \"150\"", game_.Tree(3));
        }

        [Fact]
        public void StatPopupAndRookOpenTheBank()
        {
            Assert.Contains(BankRun.Item + "/layout/value \"100\"", game_.Tree(4));
            Assert.Contains(BankRun.Item + "/layout/value \"100\"", game_.Tree(5));
            // Opening the bank from the rook also closes the rook window.
            Assert.DoesNotContain(game_.Tree(5), p => p.StartsWith(BankRun.Gui + "rook/content"));
        }
    }
}
