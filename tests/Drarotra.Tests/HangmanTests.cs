/*
 * Unit tests for the hangman engine, covering word and phrase modes, themed rounds selected by a
 * marker prefix, and scoring. They also check that starting fails when nothing can be drawn, and
 * how a win streak feeds vowel cost and carried score. Most tests build a hangman from text or
 * lines and call startNewGame, which must return Succeeded before guesses. Each
 * guessedCharacterWasCorrect call then updates ProblemSpace, Score, UsedGuesses or WrongGuesses,
 * blnPuzzleIsSolved and ErrorMsg, and the asserts read these after each step.
 */
using System;
using System.Threading.Tasks;
using Drarotra.Hangman;
using Xunit;

namespace Drarotra.Tests
{
    public class HangmanTests
    {
        private const int MaskChar = '_';

        // Every theme marker once, and one plain entry, so each theme has exactly one entry to draw.
        private static string[] themedLines()
        {
            // Markers map to themes by position in the expected list below: "$_" is theme 1, "!_"
            // theme 2, "@_" theme 3 (Landmark), "#_" theme 4 and "?_" theme 5, while "Plain" is
            // the only entry a regular round (theme 0) may draw.
            return new[] { "$_Ab", "!_Cd", "@_Ef", "#_Gh", "?_Ij", "Plain" };
        }

        private static hangman startedPhraseGame(string[] lines, int theme)
        {
            // Arguments are the lines, the mask character, a minimum word length of 3, the theme
            // and a streak of 0.
            var game = new hangman(lines, MaskChar, 3, theme, 0);
            Assert.Equal(hangman.Succeeded, game.startNewGame());
            return game;
        }

        [Fact]
        public void WordModePicksOnlyAWordOfTheMinimumLengthAndMasksIt()
        {
            // "at" and "of" fall below the minimum length of 3, so "elephant" is the only
            // candidate, and its trailing comma does not appear in SelectedPuzzle.
            var game = new hangman("at elephant, of", MaskChar, 3, 0, 0);

            Assert.Equal(hangman.Succeeded, game.startNewGame());
            Assert.True(game.blnGameRunning);
            Assert.Equal("elephant", game.SelectedPuzzle);
            Assert.Equal("________", new string(game.ProblemSpace));
        }

        [Fact]
        public void PhraseModeMasksLettersButKeepsSpacesAndPunctuation()
        {
            var game = startedPhraseGame(new[] { "Rock & roll, 7 days!" }, 0);

            Assert.Equal("Rock & roll, 7 days!", game.SelectedPuzzle);
            // Only letters and digits become the mask character; spaces, "&", "," and "!" stay
            // visible so the phrase shape shows.
            Assert.Equal("____ & ____, _ ____!", new string(game.ProblemSpace));
        }

        [Fact]
        public void PhraseModeCutsLinesLongerThanMaxPhraseLength()
        {
            // The cut happens in the constructor, so WordsOrPhrases is checked without calling
            // startNewGame.
            var game = new hangman(new[] { new string('a', hangman.MaxPhraseLength + 50) }, MaskChar, 3, 0, 0);

            Assert.Equal(hangman.MaxPhraseLength, game.WordsOrPhrases[0].Length);
        }

        [Fact]
        public void ThemedRoundDrawsItsMarkedEntryAndDoublesThePerfectSolveBonus()
        {
            var game = startedPhraseGame(themedLines(), (int)hangman.PuzzleTheme.BeforeAndAfter);
            // Redrawing is deterministic here because only one entry carries the BeforeAndAfter
            // marker, and the "$_" prefix is stripped from SelectedPuzzle.
            game.test_randomlySetSelectedPuzzle();
            Assert.Equal("Ab", game.SelectedPuzzle);

            game.guessedCharacterWasCorrect('a');
            game.guessedCharacterWasCorrect('b');

            Assert.True(game.blnPuzzleIsSolved);
            Assert.Equal(hangman.ScoreForVowel + hangman.ScoreForConsonant + 2 * 10, game.Score);
        }

        [Fact]
        public void EachThemeDrawsOnlyItsOwnMarkerStrippedAndRegularDrawsNoMarkedEntry()
        {
            string[] expected = { "Plain", "Ab", "Cd", "Ef", "Gh", "Ij" };
            for (int theme = 0; theme <= 5; theme++)
            {
                var game = startedPhraseGame(themedLines(), theme);
                game.test_randomlySetSelectedPuzzle();
                Assert.Equal(expected[theme], game.SelectedPuzzle);
                // Only the first two characters are compared because "Plain" masks to five
                // characters and the themed entries to two.
                Assert.Equal("__", new string(game.ProblemSpace).Substring(0, 2));
            }
        }

        [Fact]
        public void CorrectGuessesRevealEveryMatchScorePerOccurrenceAndEarnThePerfectSolveBonus()
        {
            // "is" is shorter than 3, so "Banana" is the puzzle; points count per revealed
            // occurrence, so three a's give three vowel scores.
            var game = new hangman("Banana is", MaskChar, 3, 0, 0);
            game.startNewGame();

            Assert.True(game.guessedCharacterWasCorrect('a'));
            Assert.Equal("_a_a_a", new string(game.ProblemSpace));
            Assert.Equal(3 * hangman.ScoreForVowel, game.Score);
            game.guessedCharacterWasCorrect('n');
            Assert.Equal(3 * hangman.ScoreForVowel + 2 * hangman.ScoreForConsonant, game.Score);
            Assert.False(game.blnPuzzleIsSolved);

            // A lower-case guess reveals the upper-case puzzle letter.
            game.guessedCharacterWasCorrect('b');

            Assert.Equal("Banana", new string(game.ProblemSpace));
            Assert.True(game.blnPuzzleIsSolved);
            // UsedGuesses keeps correct guesses in the order made; a miss goes to WrongGuesses
            // instead.
            Assert.Equal("anb", game.UsedGuesses);
            Assert.Equal(450 + 150 + 6 * hangman.PtsPerCharForSolvedWithoutAnyWrongGuesses, game.Score);
            Assert.Equal("Perfect guesses: bonus for no errors = 30", game.ErrorMsg);
        }

        [Fact]
        public void MissIsRecordedCostsPointsOnlyInAThemedRoundAndCancelsTheBonus()
        {
            var regular = startedPhraseGame(new[] { "Abc" }, 0);
            Assert.False(regular.guessedCharacterWasCorrect('z'));
            Assert.Equal("z", regular.WrongGuesses);
            Assert.Equal(0, regular.Score);

            regular.guessedCharacterWasCorrect('a');
            regular.guessedCharacterWasCorrect('b');
            regular.guessedCharacterWasCorrect('c');
            Assert.True(regular.blnPuzzleIsSolved);
            // One vowel and two consonants with no bonus: the earlier miss took no points in this
            // regular round but cancelled the perfect-solve bonus, so ErrorMsg stays empty.
            Assert.Equal(350, regular.Score);
            Assert.Equal(String.Empty, regular.ErrorMsg);

            var themed = startedPhraseGame(new[] { "$_Ab" }, 1);
            themed.guessedCharacterWasCorrect('z');
            // In a themed round a miss subtracts points even from zero, so the score goes
            // negative.
            Assert.Equal(-hangman.ScoreLossForWrongGuessInBonusPuzzle, themed.Score);
        }

        [Fact]
        public void StartFailsWithoutWordsOrWithoutAWordOfTheMinimumLength()
        {
            var empty = new hangman(String.Empty, MaskChar, 3, 0, 0);
            Assert.Equal(hangman.Failed, empty.startNewGame());
            // Each failure leaves a different message in ErrorMsg, separating empty text, an empty
            // line array and words that are all too short.
            Assert.StartsWith("ObbeVik.dll method startNewGame() has no words or phrases", empty.ErrorMsg);

            var noLines = new hangman(new string[0], MaskChar, 3, 0, 0);
            Assert.Equal(hangman.Failed, noLines.startNewGame());
            Assert.Contains("the string array passed", noLines.ErrorMsg);

            var shortWords = new hangman("at be of", MaskChar, 3, 0, 0);
            Assert.Equal(hangman.Failed, shortWords.startNewGame());
            Assert.Contains("NO words of at least the minimum required length (3 characters)", shortWords.ErrorMsg);
        }

        // A draw that never ends fails the test instead of hanging it.
        private static int startNewGameWithinSeconds(hangman game)
        {
            // The draw runs on a worker task so a loop that never ends cannot block the test
            // runner; after a timeout the task is left running.
            Task<int> start = Task.Run(game.startNewGame);
            Assert.True(start.Wait(TimeSpan.FromSeconds(5)), "startNewGame did not return");
            return start.Result;
        }

        [Fact]
        public void StartFailsWhenNoEntryFitsTheThemeInsteadOfDrawingForever()
        {
            var noMarker = new hangman(new[] { "Plain phrase" }, MaskChar, 3, (int)hangman.PuzzleTheme.Landmark, 0);
            Assert.Equal(hangman.Failed, startNewGameWithinSeconds(noMarker));
            Assert.False(noMarker.blnGameRunning);
            // With no entry carrying the Landmark marker the start fails, the game is not left
            // running, and the message names the theme number.
            Assert.StartsWith("ObbeVik.dll has found no word or phrase for puzzle theme 3", noMarker.ErrorMsg);

            var onlyMarked = new hangman(new[] { "$_Marked phrase" }, MaskChar, 3, 0, 0);
            // A regular round never draws a marked entry, so a list holding only marked entries
            // also fails.
            Assert.Equal(hangman.Failed, startNewGameWithinSeconds(onlyMarked));

            // "@_Ab" is long enough only with its marker.
            var shortThemed = new hangman("@_Ab @_Cd other words", MaskChar, 3, (int)hangman.PuzzleTheme.Landmark, 0);
            Assert.Equal(hangman.Failed, startNewGameWithinSeconds(shortThemed));
            Assert.False(shortThemed.blnGameRunning);
        }

        [Fact]
        public void StreakRaisesVowelCostAndScoreCarriesOverUntilEndGame()
        {
            var game = new hangman("apple banana", MaskChar, 3, 0, 3);
            // The streak is applied in the constructor, so CostOfVowel is set before any round
            // starts.
            Assert.Equal(75, game.CostOfVowel);

            game.startNewGame();
            // Starting from a score of 0, the carried 400 becomes the score.
            game.keepScoreFromPreviousGame(400);
            Assert.Equal(400, game.Score);

            game.endGame();
            Assert.False(game.blnGameRunning);
        }

        [Fact]
        public void VowelCostStaysBelowThreeWinsAndZeroOrLessIsNotCarriedOver()
        {
            Assert.Equal(50, new hangman("apple banana", MaskChar, 3, 0, 2).CostOfVowel);
            // Streaks of 2, 3 and 5 give 50, 75 and 125, which is 25 per win from three wins
            // upward and 50 below that; phrase mode uses the same rule.
            Assert.Equal(125, new hangman(new[] { "apple" }, MaskChar, 3, 0, 5).CostOfVowel);

            var game = new hangman("apple banana", MaskChar, 3, 0, 0);
            game.keepScoreFromPreviousGame(400);
            game.keepScoreFromPreviousGame(0);
            game.keepScoreFromPreviousGame(-5);
            // The calls with 0 and -5 leave the carried 400 unchanged.
            Assert.Equal(400, game.Score);
        }
    }
}
