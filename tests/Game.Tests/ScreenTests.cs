/*
 * Clicks through the HUD and the phone of a booted game, checking the scene snapshots and the log.
 * Two tests restart a second GamePlay on the first one's Folder to show that a setting or a reset
 * was written to the save.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The player's screen: the GUI of SceneRoom, clicked through the host on the server stand-in's content.
    public class ScreenTests
    {
        const string Gui = "GUI/GUI Foreground/";
        const string Phone = Gui + "smartphone/content/";


        [Fact]
        public void HudShowsTheStatsAndAResourceClickOpensItsPopup()
        {
            var game = new GamePlay().Play("click " + Gui + "resources/grid/pucks", "tree");
            // Tree(1) is the screen before the resource click, so the popup is absent there and
            // shown in Tree(2).
            var hud = game.Tree(1);
            Assert.Contains(Gui + "donate/coin/value \"150\"", hud);
            Assert.Contains(Gui + "resources/grid/energy/value \"10/10\"", hud);
            Assert.DoesNotContain(hud, p => p.StartsWith(Gui + "statPopup/content"));
            Assert.Contains(Gui + "statPopup/content/windowContent/topPanel/rightPanel/statTitle \"Шайбы\"", game.Tree(2));
        }

        [Fact]
        public void TutorialArrowLeadsToThePhoneThenToTheMapAppAndAliceCalls()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", "tree",
                "click " + Phone + "applications/[1] Карта", "click " + Gui + "_sceneInput", "tree",
                "click " + Gui + "smartphoneButton/content", "tree");
            // The first tutorial hint points at the phone; opening the phone moves the hint to the
            // map app and the journal's quest to "Карта".
            Assert.Contains(Gui + "smartphoneButton/_smh/content/text \"Достань телефон\"", game.Tree(1));
            var phone = game.Tree(2);
            Assert.Contains(Phone + "applications/[1] Карта/_smh/content/text \"Карта\"", phone);
            Assert.Contains(Gui + "questJournal/content/quest/content/questPanel/title \"Карта\"", phone);
            var called = game.Tree(3);
            // Once the map app closes, every hint and the map quest are gone, and the phone button
            // shows an incoming call that the next phone click turns into the dialog.
            Assert.DoesNotContain(called, p => p.Contains("_smh/content"));
            Assert.DoesNotContain(called, p => p.EndsWith("title \"Карта\""));
            Assert.Contains(Gui + "smartphoneButton/content/background/iconCall", called);
            Assert.Contains(Gui + "dialogController/dialog", game.Tree(4));
            Assert.Contains("applySteps count = 1, elements 2", game.Output);
        }

        [Fact]
        public void PhoneListsItsAppsAndContactsAndATapInTheSceneClosesIt()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", "click " + Phone + "applications/[4] Контакты", "tree",
                "click " + Gui + "_sceneInput", "tree");
            var contacts = game.Tree(2);
            Assert.Contains(contacts, p => p.StartsWith(Phone + "contactsList/contacts/contactBase(Clone)/name \"Алиса\""));
            Assert.DoesNotContain(contacts, p => p.StartsWith(Phone + "applications"));
            // A tap on the scene input closes the phone, so no line under its content remains.
            Assert.DoesNotContain(game.Tree(3), p => p.StartsWith(Phone));
        }

        [Fact]
        public void SoundSwitchInTheSettingsIsKeptInTheSaveAcrossARestart()
        {
            var first = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", "click " + Phone + "applications/[5] Настройки", "tree",
                "click " + Phone + "appSettings/soundButton", "tree");
            // The sound icon is a child of the button only while sound is on: present before the
            // click, gone after.
            Assert.Contains(Phone + "appSettings/soundButton/soundIcon", first.Tree(2));
            Assert.DoesNotContain(Phone + "appSettings/soundButton/soundIcon", first.Tree(3));

            var again = new GamePlay(first.Folder).Play(
                "click " + Gui + "smartphoneButton/content", "click " + Phone + "applications/[5] Настройки", "tree");
            Assert.Contains(Phone + "appSettings/soundButton", again.Tree(2));
            // The restarted game shows the button without its icon, so the switched-off state came
            // from the save.
            Assert.DoesNotContain(Phone + "appSettings/soundButton/soundIcon", again.Tree(2));
        }

        [Fact]
        public void SaveDialogOpensFromThePhoneWithoutItsDebugSavesAndItsResetStartsANewSave()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", "click " + Phone + "applications/[6] Сохранения", "tree",
                "click " + Gui + "SaveLoadDlg/content/content/resetBtn", "tree");
            var dialog = game.Tree(2);
            Assert.Contains(Gui + "SaveLoadDlg/content/content/resetBtn/Text \"Начать с начала\"", dialog);
            Assert.DoesNotContain(dialog, p => p.Contains("DebugSaves"));
            Assert.Contains(Gui + "questJournal/content/quest/content/questPanel/title \"Карта\"", dialog);
            Assert.Contains("New game started", game.After("click " + Gui + "SaveLoadDlg/content/content/resetBtn"));
            // The reset logs a new game, and no failure to set a stat appears anywhere in the log.
            Assert.DoesNotContain("Unable to set stat", game.Output);

            // the new game: the first quests again, the new player's coins and energy
            var reset = game.Tree(3);
            Assert.Contains(Gui + "questJournal/content/quest/content/questPanel/title \"Телефон\"", reset);
            Assert.DoesNotContain(Gui + "questJournal/content/quest/content/questPanel/title \"Карта\"", reset);
            // The new save starts with 100 coins and full energy, and the journal is back at the
            // first quest.
            Assert.Contains(Gui + "donate/coin/value \"100\"", reset);
            Assert.Contains(Gui + "resources/grid/energy/value \"10/10\"", reset);
            // A fresh GamePlay on the same folder with no commands shows the first tutorial hint,
            // so the reset reached the save.
            Assert.Contains(Gui + "smartphoneButton/_smh/content/text \"Достань телефон\"", new GamePlay(game.Folder).Play().Tree());
        }
    }
}
