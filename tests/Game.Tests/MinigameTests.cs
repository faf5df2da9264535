/*
 * Plays each minigame and an NPC call from start to finish through GamePlay, sending clicks on
 * scene paths and checking the "tree" snapshots and log it returns. The constants build those
 * paths, App turns a phone app label into its click command, and Hud checks the coin, puck and
 * heart counters in one snapshot; MinigameRulesTests imports all of them statically. Each test
 * opens the phone first and then the app. It asserts the HUD numbers after play, so a reward or a
 * cost shows as a change from the starting 150 coins.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // NPC dialogs and the minigames, played through the host on the server stand-in's content: Alice's call
    // and dialog, the phone's apps Свидание (a dialog minigame), Хоккей (a match with its break and cheerleader),
    // Турнир (more coins than the player has) and Викторина (a quiz).
    public class MinigameTests
    {
        /// <summary>
        /// These are scene path prefixes joined by plain concatenation, so each keeps its trailing
        /// slash except Answer, which callers extend with "/layout/..." themselves.
        /// </summary>
        internal const string Gui = "GUI/GUI Foreground/";
        internal const string Phone = Gui + "smartphone/content/";
        internal const string Dialog = Gui + "dialogController/dialog/content/";
        internal const string Answer = Dialog + "answers/dialogAnswer";
        internal const string Entry = Gui + "minigameController/minigameEnter/";
        internal const string Finish = Gui + "minigameController/minigameFinish/";
        internal const string Match = Gui + "matchController/";


        /// <summary>
        /// Apps are named by their bracketed label: App("[3] Хоккей") gives a click on Phone +
        /// "applications/[3] Хоккей".
        /// </summary>
        internal static string App(string name)
        {
            return "click " + Phone + "applications/" + name;
        }

        /// <summary>
        /// Each counter line must match exactly, with the value in double quotes, so Hud(tree,
        /// "150", "0", "0") checks the starting coins with no pucks or hearts.
        /// </summary>
        internal static void Hud(List<string> tree, string coins, string pucks, string hearts)
        {
            Assert.Contains(Gui + "donate/coin/value \"" + coins + "\"", tree);
            Assert.Contains(Gui + "resources/grid/pucks/value \"" + pucks + "\"", tree);
            Assert.Contains(Gui + "resources/grid/hearts/value \"" + hearts + "\"", tree);
        }

        [Fact]
        public void AliceCallsAndHerDialogEndsWithTheQuestOfMeetingHer()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[1] Карта"), "click " + Gui + "_sceneInput",
                "click " + Gui + "smartphoneButton/content", "tree", "click " + Answer, "click " + Answer, "tree");
            // Tree(2) is the snapshot after the first "tree" step, taken while the call's dialog
            // is open; Tree(3) follows the two answers.
            var talk = game.Tree(2);
            Assert.Contains(Dialog + "rightCharacterBase/CharacterPortrait(Clone)/nameText \"Алиса\"", talk);
            Assert.Contains(Dialog + "bubbleZone/dialogs/dialogBubble/background/GameObject \"Привет! Ты новенький в нашем дворе?\"", talk);
            Assert.Contains(Gui + "questJournal/content/quest/content/questPanel/title \"Новая соседка\"", talk);
            Hud(talk, "150", "0", "0");

            var ended = game.Tree(3);
            Assert.DoesNotContain(ended, p => p.StartsWith(Gui + "dialogController/dialog"));
            Assert.DoesNotContain(Gui + "questJournal/content/quest/content/questPanel/title \"Новая соседка\"", ended);
            Assert.Contains("Starting dialog [1]", game.Output);
            // Ending the dialog pays out: the coin counter goes from 150 to 200, read as the
            // quoted text of the only coin line.
            Assert.Equal("200", ended.Single(p => p.StartsWith(Gui + "donate/coin/value")).Split('"')[1]);
        }

        [Fact]
        public void DateScoresTheAnswersAndItsSuccessGivesTheHeartAndTheQuest()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[21] Свидание"), "tree", "click " + Entry + "bottomBar/startButton",
                "tree", "click " + Answer, "click " + Answer, "click " + Answer, "tree", "click " + Finish + "bottomBar/nextButton", "tree");
            var entry = game.Tree(2);
            Assert.Contains(Entry + "topBar/table/gameName \"Свидание\"", entry);
            Assert.Contains(Entry + "topBar/innerBar/right/rightName \"Алиса\"", entry);
            Assert.Contains(Entry + "body/centerBlock/requiredItems/largeResource/Text \"1\"", entry);

            var date = game.Tree(3);
            Assert.Contains(Dialog + "bubbleZone/dialogs/dialogBubble/background/GameObject \"Куда пойдём вечером?\"", date);
            Assert.Equal(2, date.Count(p => p == Dialog + "game/support/dialogDivider"));
            // Starting the date costs one energy before any answer is given, so 10/10 becomes
            // 9/10.
            Assert.Contains(Gui + "resources/grid/energy/value \"9/10\"", date);

            // Three answers end the date: the dialog is gone and the finish screen reports the +1
            // reward.
            var finish = game.Tree(4);
            Assert.DoesNotContain(finish, p => p.StartsWith(Gui + "dialogController/dialog"));
            Assert.Contains(Finish + "body/centerBlock/requiredHeader/completeText \"Завершено!\"", finish);
            Assert.Contains(Finish + "body/centerBlock/requiredBlock/requiredItems/largeResource/Text \"+1\"", finish);

            var after = game.Tree(5);
            Assert.DoesNotContain(after, p => p.StartsWith(Finish));
            // Once the finish screen closes, the HUD reads 145 coins, one puck and one heart,
            // against 150, 0 and 0 at the start.
            Hud(after, "145", "1", "1");
        }

        [Fact]
        public void HockeyMatchGoesThroughTheBreakAndTheCheerleaderToAWinAndItsRewards()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[3] Хоккей"), "click " + Entry + "bottomBar/startButton", "tree",
                "click " + Match + "matchBreak(Clone)/close", "tree", "click " + Match + "matchBreak(Clone)/popup/cheer",
                "click " + Match + "cheerleader(Clone)/controls/up", "tree", "click " + Match + "cheerleader(Clone)/controls/left",
                "tree", "click " + Match + "matchWin(Clone)/close", "tree", "click " + Gui + "smartphoneButton/content", App("[3] Хоккей"), "tree");
            var pause = game.Tree(2);
            Assert.Contains(Match + "matchBreak(Clone)/rightName \"Волки\"", pause);
            Assert.Contains(pause, p => p.StartsWith(Match + "matchBreak(Clone)/traumas/trauma(Clone)/type \""));
            Assert.Contains(Match + "matchBreak(Clone)/buy/Desc \"Энергетик\"", pause);
            // The break screen opens with its popup still closed, and the close click that follows
            // opens the popup read in Tree(3).
            Assert.DoesNotContain(pause, p => p.StartsWith(Match + "matchBreak(Clone)/popup"));
            Assert.Contains("Match state[Match] change to stat[BreakTime]", game.Output);
            Assert.Contains("Player received trauma", game.Output);

            var popup = game.Tree(3);
            Assert.Contains(Match + "matchBreak(Clone)/popup/goalPoints \"50\"", popup);
            Assert.Contains(Match + "matchBreak(Clone)/popup/rewards/reward(Clone)/value \"2\"", popup);

            var cheer = game.Tree(4);
            Assert.Contains(Match + "cheerleader(Clone)/controls/up", cheer);
            Assert.Contains(cheer, p => p.StartsWith(Match + "cheerleader(Clone)/arrows/start/arrow(Clone)"));

            var won = game.Tree(5);
            Assert.Contains(Match + "matchWin(Clone)/title \"Победа!\"", won);
            Assert.Contains(Match + "matchWin(Clone)/rewards/reward(Clone)/value \"20\"", won);
            // The log shows the cheerleader state handing play back to the match before the win.
            Assert.Contains("Match state[Cheerleder] change to stat[Match]", game.Output);

            var back = game.Tree(6);
            Assert.DoesNotContain(back, p => p.StartsWith(Match + "match"));
            Assert.Contains(Gui + "resources/grid/energy/value \"8/10\"", back);
            // The win's reward reaches the HUD: 150 + 20 coins gives 170, and the match used two
            // energy, taking 10/10 to 8/10.
            Hud(back, "170", "3", "0");
            var entry = game.Tree(7);
            // A stat's value is the line right after its name in the snapshot, so entry[speed + 1]
            // holds it; IndexOf gives -1 when the name line is absent, which the speed >= 0 check
            // catches.
            var speed = entry.IndexOf(Entry + "body/leftBlock/leftBlockLayout/leftSmallStat/panel/characteristicName \"Скорость\"");
            Assert.True(speed >= 0 && int.Parse(entry[speed + 1].Split('"')[1]) < 0, "the match's trauma, a buff now, slows the player");
        }

        // A new game starts in the player's flat: the match's finish returns there, not behind the splash screen.
        [Fact]
        public void MatchFromANewGameReturnsToTheFlat()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[3] Хоккей"), "click " + Entry + "bottomBar/startButton",
                "click " + Match + "matchBreak(Clone)/close", "click " + Match + "matchBreak(Clone)/popup/skip",
                "click " + Match + "matchWin(Clone)/close", "tree");
            var back = game.Tree(2);
            // Finding the flat's character line shows that the scene after the match is the room,
            // and the splash screen's content is absent.
            Assert.Contains("_GlobalEnv/Playfield/Квартира/[1] - Егор", back);
            Assert.DoesNotContain("_GlobalEnv/splashScreenCanvas/_splashScreen/content", back);
        }

        [Fact]
        public void QuizPaysTheRightAnswerOnlyAndCloses()
        {
            const string Buttons = Gui + "quizController/quiz/content/dialog/layout/buttonZone/layout/";
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[24] Викторина"), "tree", "click " + Buttons + "leftButton", "tree",
                App("[24] Викторина"), "tree", "click " + Buttons + "rightButton", "tree");
            // Coins start at 150 and each round adds 10 only when the clicked button carried the
            // right answer, so the expected total carries from round to round, e.g. 150, 160, 160.
            var coins = 150;
            for (int round = 0; round < 2; round++)
            {
                // Round 0 reads Tree(2) and Tree(3), and round 1 reads Tree(4) and Tree(5): one
                // snapshot for the question and one for the answer.
                var asked = game.Tree(2 + 2 * round);
                Assert.Contains(Gui + "quizController/quiz/content/dialog/layout/question \"Сколько периодов в хоккейном матче?\"", asked);
                var side = round == 0 ? "leftButton" : "rightButton";
                // The clicked side is the left button in round 0 and the right in round 1; its
                // text is either "Три", which pays, or "Два", so either order of the two answers
                // passes.
                var right = asked.Contains(Buttons + side + "/Text \"Три\"");
                Assert.True(right || asked.Contains(Buttons + side + "/Text \"Два\""));
                coins += right ? 10 : 0;
                var answered = game.Tree(3 + 2 * round);
                Assert.DoesNotContain(answered, p => p.StartsWith(Gui + "quizController/quiz"));
                Assert.Contains(Gui + "donate/coin/value \"" + coins + "\"", answered);
            }
        }

        [Fact]
        public void TournamentEntryIsRefusedForWantOfCoinsAndSpendsNothing()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[23] Турнир"), "click " + Entry + "bottomBar/startButton", "tree");
            var refused = game.Tree(2);
            // The entry asks 350 coins against the player's 150, so the refusal text appears, the
            // entry screen stays and no match starts.
            Assert.Contains(Gui + "rook/content/text \"Недостаточно ресурса: 350\"", refused);
            Assert.Contains(Entry + "topBar/table/gameName \"Турнир\"", refused);
            Assert.DoesNotContain(refused, p => p.StartsWith(Match));
            Hud(refused, "150", "0", "0");
            // Nothing is spent: coins stay at 150 and energy stays full.
            Assert.Contains(Gui + "resources/grid/energy/value \"10/10\"", refused);
        }
    }
}
