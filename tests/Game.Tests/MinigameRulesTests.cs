/*
 * Two play-throughs are checked against scene snapshots and the log. In the first, the outcome of
 * a dialog answer depends on which answer the contacts dialog lists first. In the second, a hockey
 * match is won, restarted from its win screen and won again. Each test gives GamePlay one command
 * list, then reads the "tree" snapshots by index and searches the output text.
 */
using System.Linq;
using Xunit;
using static Game.Tests.MinigameTests;

namespace Game.Tests
{
    // The rules the dialogs and the match rest on, through the host (the game's classes need the booted game).
    public class MinigameRulesTests
    {
        [Fact]
        public void DialogAnswerRunsItsOwnImpactThenThePhrasesNext()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[4] Контакты"),
                "click " + Phone + "contactsList/contacts/contactBase(Clone)", "tree", "click " + Answer, "tree");
            var asked = game.Tree(2);
            // The answer's text is the part between its first pair of quotes, so the first answer
            // line found decides which outcome the later checks expect.
            var first = asked.First(p => p.StartsWith(Answer + "/layout/answerText")).Split('"')[1];
            Assert.Contains(Answer + "/layout/answerText \"" + (first == "Да" ? "Проверь" : "Да") + "\"", asked);

            var answered = game.Tree(3);
            const string Bubble = Dialog + "bubbleZone/dialogs/dialogBubble/background/GameObject \"";
            Assert.Contains(Bubble + "Приходи завтра на каток!\"", answered);
            Assert.Contains(Answer + "/layout/answerText \"Завершить диалог\"", answered);
            Assert.Contains(Bubble + (first == "Да" ? "Да, только переехал." : "А ты проверь меня!") + "\"", answered);
            Assert.Contains(Gui + "resources/grid/hearts/value \"" + (first == "Да" ? "1" : "0") + "\"", answered);
            // Only the "Проверь" branch leaves the quiz open, and after "Да" the hearts read 1
            // instead of 0.
            Assert.Equal(first == "Проверь", answered.Any(p => p.StartsWith(Gui + "quizController/quiz")));
        }

        [Fact]
        public void MatchBreaksOnlyBetweenPeriodsSkipsTheCheerleaderAndRestartsFromItsEnd()
        {
            var game = new GamePlay().Play(
                "click " + Gui + "smartphoneButton/content", App("[3] Хоккей"), "click " + Entry + "bottomBar/startButton",
                "click " + Match + "matchBreak(Clone)/close", "click " + Match + "matchBreak(Clone)/popup/skip", "tree",
                "click " + Match + "matchWin(Clone)/restart", "tree",
                "click " + Match + "matchBreak(Clone)/close", "click " + Match + "matchBreak(Clone)/popup/skip",
                "click " + Match + "matchWin(Clone)/close", "tree");
            Assert.Contains(Match + "matchWin(Clone)/title \"Победа!\"", game.Tree(2));
            Assert.Contains(Match + "matchBreak(Clone)/rightName \"Волки\"", game.Tree(3));
            Assert.DoesNotContain("stat[Cheerleder]", game.Output);
            // Splitting the log on a message and subtracting one counts how often it appears: two
            // breaks ended and two matches finished, one per play, with a single restart between
            // them.
            Assert.Equal(2, game.Output.Split("Match state[BreakTime] change to stat[Match]").Length - 1);
            Assert.Equal(2, game.Output.Split("Match state[Match] change to stat[Finish]").Length - 1);
            Assert.Contains("Match state[Finish] change to stat[Match]", game.Output);

            var back = game.Tree(4);
            Assert.DoesNotContain(back, p => p.StartsWith(Match + "match"));
            Assert.Contains(Gui + "resources/grid/energy/value \"8/10\"", back);
            Hud(back, "170", "3", "0");
        }
    }
}
