using System;
using Drarotra.Hangman;
using Drarotra.OftenNeededMethods;

namespace Drarotra.HangmanConsole
{
    /// <summary>
    /// Plays hangman from a words file: HangmanConsole file [phrases] [theme 0-5]. Each line of
    /// standard input is one guess; a solved puzzle starts the next round with the score carried.
    /// </summary>
    public static class Program
    {
        private const int MaskChar = '_';
        private const int MinWordLength = 3;

        public static int Main(string[] args)
        {
            bool phrases = args.Length > 1 && args[1] == "phrases";
            int theme = 0;
            if (args.Length == 0 || (args.Length > (phrases ? 2 : 1) && !int.TryParse(args[args.Length - 1], out theme)) ||
                theme < 0 || theme > 5)
            {
                Console.WriteLine("Usage: HangmanConsole file [phrases] [theme 0-5]");
                return 1;
            }

            // A missing file gives empty text, and the engine reports that it has no words.
            string text = TextHelper.returnTextFileContentsUntrimmed(args[0]);
            int streak = 0;
            hangman game = startRound(text, phrases, theme, streak);
            if (game == null)
            {
                return 1;
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Length == 0)
                {
                    continue;
                }

                bool correct = game.guessedCharacterWasCorrect(Char.ToLowerInvariant(line[0]));
                Console.WriteLine(correct ? "Correct." : "Wrong.");
                Console.WriteLine(new string(game.ProblemSpace));
                Console.WriteLine("Score: " + game.Score + "  Wrong guesses: " + game.WrongGuesses);
                if (game.ErrorMsg.Length > 0)
                {
                    Console.WriteLine(game.ErrorMsg);
                }

                if (game.blnPuzzleIsSolved)
                {
                    Console.WriteLine("Solved: " + game.SelectedPuzzle + "  Score: " + game.Score);
                    game.endGame();
                    int score = game.Score;
                    streak++;
                    game = startRound(text, phrases, theme, streak);
                    if (game == null)
                    {
                        return 1;
                    }
                    game.keepScoreFromPreviousGame(score);
                    Console.WriteLine("Next round. Cost of a vowel: " + game.CostOfVowel);
                }
            }

            game.endGame();
            return 0;
        }

        /// <summary>
        /// Starts a round on the file's text, or on its non-empty lines in phrase mode. Returns null
        /// after printing the engine's message when the round cannot start.
        /// </summary>
        private static hangman startRound(string text, bool phrases, int theme, int streak)
        {
            hangman game = phrases
                ? new hangman(text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries), MaskChar, MinWordLength, theme, streak)
                : new hangman(text, MaskChar, MinWordLength, theme, streak);
            if (game.startNewGame() == hangman.Failed)
            {
                Console.WriteLine(game.ErrorMsg);
                return null;
            }
            Console.WriteLine(new string(game.ProblemSpace));
            return game;
        }
    }
}
