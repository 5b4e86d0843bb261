/*
 * Runs a letter-guessing puzzle game over a list of entries, given either as an array of phrases
 * or as one string split into words. A caller constructs hangman, calls startNewGame to draw a
 * random entry that fits the chosen theme, then calls guessedCharacterWasCorrect once per guessed
 * letter until blnPuzzleIsSolved turns true or endGame is called. The drawn entry is kept in
 * _selectedPuzzle, while _problemSpace holds a same-length board in which every non-punctuation
 * character is replaced by the mask character until guessed. Themed entries carry a two-character
 * marker prefix that is removed before play. The score rises per revealed letter and falls for
 * misses only in themed rounds.
 */
using System;
using System.Linq;
using Drarotra.OftenNeededMethods;
namespace Drarotra.Hangman
{
    [Serializable()]
    public class hangman
    {
        /// <summary>
        /// Longer lines from the phrase array are cut to this many characters in the first
        /// constructor; the word-mode constructor applies no cap.
        /// </summary>
        public const int MaxPhraseLength = 300;
        public const int MaxSelectionTries = 10;
        public const int ScoreLossForWrongGuessInBonusPuzzle = 25;
        public const int PtsPerCharForSolvedWithoutAnyWrongGuesses = 5;
        /// <summary>
        /// Return codes of startNewGame: Succeeded (1) means a puzzle was drawn and the game is
        /// running, Failed (0) means ErrorMsg explains why not.
        /// </summary>
        public const int Succeeded = 1;
        public const int Failed = 0;
        
        /// <summary>
        /// A correct vowel guess earns 50 per occurrence and a consonant 150 per occurrence;
        /// CostOfVowelIncrement raises the vowel price the constructors derive from the win streak.
        /// </summary>
        public const int ScoreForVowel = 50;
        public const int CostOfVowelIncrement = 25;
        public const int ScoreForConsonant = 150;

        /// <summary>
        /// Membership is tested on the guessed letter as typed, so only a lowercase guess is found
        /// here, and 'y' counts as a vowel.
        /// </summary>
        public const string Vowels = "aeiouy";
		/// <summary>
		/// Characters in this set stay visible from the start, the space included, so word breaks
		/// and punctuation show on the board; every other character is masked.
		/// </summary>
		public const string Punctuation = "&., !?\'(){}[];:\"-/$";

        /// <summary>
        /// Each marker is exactly two characters and prefixes an entry of the matching theme; the
        /// themed draw methods strip it with Substring(2), and the regular draw rejects any entry
        /// that starts with one.
        /// </summary>
        public const string BeforeAndAfterMarker = "$_";
        public const string SameNameMarker = "!_";
        public const string LandmarkMarker = "@_";
        public const string OccupationMarker = "#_";
        public const string TriviaMarker = "?_";

        /// <summary>
        /// The int theme passed to the constructor follows this order: 0 = Regular through 5 =
        /// Trivia. randomlySetSelectedPuzzle switches on those values.
        /// </summary>
        public enum PuzzleTheme
        {
            Regular,
            BeforeAndAfter,
            SameName,
            Landmark,
            Occupation,
            Trivia
        }

        /// <summary>
        /// Theme as an int in PuzzleTheme order; a value outside 0..5 fits no entry, so no puzzle
        /// is drawn for it.
        /// </summary>
        private int _theme;
        /// <summary>
        /// Character code of the mask shown for hidden characters, turned into a char with
        /// Convert.ToChar when the board is built.
        /// </summary>
        private int _maskChar;
        private int _minWordLength;
        private bool _parseToPhrases;
        /// <summary>
        /// Set by selectIndividualWordOrPhraseAsPuzzle and cleared by endGame.
        /// </summary>
        private bool _gameRunning;
        private bool _puzzleIsSolved;
        /// <summary>
        /// Starts at 0 and can drop below zero through misses in themed rounds.
        /// </summary>
        private int _score;
        private int _costOfVowel;
        /// <summary>
        /// The board the player sees, one char per char of _selectedPuzzle;
        /// guessedCharacterWasCorrect writes revealed letters into it and compares it with
        /// _selectedPuzzle to detect a solve.
        /// </summary>
        private char[] _problemSpace;
        /// <summary>
        /// The drawn entry with any theme marker already removed; String.Empty until a draw
        /// succeeds.
        /// </summary>
        private string _selectedPuzzle;
        private string _errMsg;
        private int _wordsOfMinLength;
        /// <summary>
        /// Candidate entries: in phrase mode one per input line, in word mode one per word from the
        /// split text.
        /// </summary>
        private string[] _wordsOrPhrases;
        /// <summary>
        /// Wrong and correct guesses are appended as they come, with no duplicate check, so a
        /// letter guessed twice appears twice.
        /// </summary>
        private string _wrongGuesses;
        private string _usedGuesses;

        /// <summary>
        /// Phrase mode: each array element is one candidate puzzle. An element over MaxPhraseLength
        /// is truncated, and the truncated text is written back into the caller's array as well as
        /// copied into _wordsOrPhrases.
        /// </summary>
        public hangman(string[] sFileLines, int maskChar, int minWdLen, int theme, int consecGamesWon)
        {
            _theme = theme;
            _maskChar = maskChar;
            _minWordLength = minWdLen;
            _puzzleIsSolved = false;
            _parseToPhrases = true;
            _errMsg = String.Empty;
            _wrongGuesses = String.Empty;
            _usedGuesses = String.Empty;
            _selectedPuzzle = String.Empty;

            // Vowel price follows the win streak: 0 to 2 wins keep 50; from 3 on it is 50 plus 25
            // per win beyond 2, e.g. 4 wins give 50 + 2 * 25 = 100.
            if (consecGamesWon < 3)
            {
                _costOfVowel = ScoreForVowel;
            }
            else
            {
                CostOfVowel = ScoreForVowel + ((consecGamesWon - 2) * CostOfVowelIncrement);
            }

            // Entries are held in a separate array, so reassigning the caller's slots afterwards
            // does not change them.
            _wordsOrPhrases = new string[sFileLines.Length];
            for (int x = 0; x <= sFileLines.GetUpperBound(0); x++)
            {
                if (sFileLines[x].Length > MaxPhraseLength)
                {
                    sFileLines[x] = sFileLines[x].Substring(0, MaxPhraseLength);
                }
                _wordsOrPhrases[x] = sFileLines[x];
            }

            // Counted once here; startNewGame refuses to keep a game running when this is zero.
            _wordsOfMinLength = calcNumWordsOfMinLength();
        }

        /// <summary>
        /// Word mode: the whole text is split by TextHelper and each resulting word becomes a
        /// candidate puzzle; the phrase length cap is not applied.
        /// </summary>
        public hangman(string sFileContents, int maskChar, int minWdLen, int theme, int consecGamesWon)
        {
            _theme = theme;
            _maskChar = maskChar;
            _minWordLength = minWdLen;
            _puzzleIsSolved = false;
            _parseToPhrases = false;
            _errMsg = String.Empty;
            _wrongGuesses = String.Empty;
            _usedGuesses = String.Empty;
            _selectedPuzzle = String.Empty;

            if (consecGamesWon < 3)
            {
                _costOfVowel = ScoreForVowel;
            }
            else
            {
                CostOfVowel = ScoreForVowel + ((consecGamesWon - 2) * CostOfVowelIncrement);
            }
            
            _wordsOrPhrases = TextHelper.parseWordsViaSinglespaceDelimeter(sFileContents);
            _wordsOfMinLength = calcNumWordsOfMinLength();
        }

        public int Theme
        {
            get { return _theme; }
        }

        public int MaskChar
        {
            get { return _maskChar; }
        }

        public int MinWordLength
        {
            get { return _minWordLength; }
        }

        public bool blnParseToPhrases
        {
            get { return _parseToPhrases; }
        }

        public bool blnGameRunning
        {
            get { return _gameRunning; }
        }

        public bool blnPuzzleIsSolved
        {
            get { return _puzzleIsSolved; }
        }

        public int Score
        {
            get { return _score; }
        }

        /// <summary>
        /// Derived by the constructors from the win streak; the caller may overwrite it.
        /// </summary>
        public int CostOfVowel
        {
            get { return _costOfVowel; }
            set { _costOfVowel = value; }
        }

        /// <summary>
        /// Returns the live array, so a caller that writes into it changes the board used for the
        /// solve check.
        /// </summary>
        public char[] ProblemSpace
        {
            get { return _problemSpace; }
        }

        public string SelectedPuzzle
        {
            get { return _selectedPuzzle; }
        }

        public string ErrorMsg
        { 
            get { return _errMsg; }    
        }

        public int WordsOfMinLength
        {
            get { return _wordsOfMinLength; }
        }

        public string[] WordsOrPhrases
        {
            get { return _wordsOrPhrases; }
        }

        public string WrongGuesses
        {
            get { return _wrongGuesses; }
        }

        public string UsedGuesses
        {
            get { return _usedGuesses; }
        }

        private void addWrongGuess(string wrongGuess)
        {
            _wrongGuesses += wrongGuess;
        }

        private void addUsedGuess(string usedGuess)
        {
            _usedGuesses += usedGuess;
        }

        /// <summary>
        /// Words are measured as they stand, so a theme marker still attached to a word adds two
        /// characters to its length.
        /// </summary>
        private int calcNumWordsOfMinLength()
        {
            //Count the words.  If blnParseToPhrases is true, we need to parse items
            //further into words and then count.
            int wordsOfMinLength = 0;
            if (blnParseToPhrases == true)
            {
                for (int x = 0; x < _wordsOrPhrases.Length; x++)
                {
                    string[] workingWords = TextHelper.parseWordsViaSinglespaceDelimeter(_wordsOrPhrases[x]);
                    foreach(var workingWord in workingWords)
                    {
                        if (workingWord.Length >= _minWordLength)
                        {
                            wordsOfMinLength += 1;
                        }
                    }
                }
            }
            else
            {
                wordsOfMinLength = TextHelper.numWordsOfMinimumLength(_wordsOrPhrases, _minWordLength);
            }
            return wordsOfMinLength;
        }

        /// <summary>
        /// Points are per revealed occurrence: guessing 'e' in "Tree" reveals two letters and adds
        /// 2 * 50 = 100, guessing 't' reveals the 'T' and adds 150. Zero occurrences add nothing.
        /// </summary>
        private void incrementScore(string letter, int occurences)
        {
            if (Vowels.Contains(letter) == true)
            {
                _score += (ScoreForVowel * occurences);
            }
            else
            {
                _score += (ScoreForConsonant * occurences);
            }
        }

        private void decrementScoreToPurchaseVowel()
        {
            _score -= ScoreForVowel;
        }

        private void decrementScoreForWrongGuessInBonusGame()
        {
            _score -= ScoreLossForWrongGuessInBonusPuzzle;
        }

        /// <summary>
        /// Rebuilds the board as a string so it can be compared with _selectedPuzzle by value.
        /// </summary>
        private string problemSpaceConcatenatedToString()
        {
            string sProblemSpaceAsString = string.Empty;
            for (int a = 0; a < ProblemSpace.Length; a++)
            {
                sProblemSpaceAsString += ProblemSpace[a].ToString();
            }
            return sProblemSpaceAsString;
        }

        /// <summary>
        /// Draws until a non-empty entry that does not begin with a theme marker turns up. The
        /// board is rebuilt on every try, so the last pass leaves it matching the accepted entry.
        /// For a one-character entry the whole entry is compared with the markers.
        /// </summary>
        private void setRegularThemedPuzzle()
        {
            string firstTwoCharsInWord = String.Empty;

            do
            {
                int randomIndex = Random.Shared.Next(0, WordsOrPhrases.Length);
                _selectedPuzzle = WordsOrPhrases[randomIndex];
                firstTwoCharsInWord = _selectedPuzzle.Length >= 2 ? _selectedPuzzle.Substring(0, 2) : _selectedPuzzle;
                showDebugMsg_SelectedPuzzleIsThisElementOfWordsOrPhrasesArray(randomIndex);
                
                _problemSpace = _selectedPuzzle.ToCharArray();
                showDebugMsg_ProblemSpacePopulatedBySelectedPuzzleToCharArray();

                updateProblemSpaceWithPunctuationAndMaskCharacter();
                showDebugMsg_ProblemSpaceUpdatedWithPunctuationAndMaskCharacter();

                if(_problemSpace.Length != _selectedPuzzle.Length)
                {
                    showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength();
                }
            }
            while (_selectedPuzzle == String.Empty ||
                firstTwoCharsInWord == BeforeAndAfterMarker ||
                firstTwoCharsInWord == SameNameMarker ||
                firstTwoCharsInWord == LandmarkMarker ||
                firstTwoCharsInWord == OccupationMarker ||
                firstTwoCharsInWord == TriviaMarker);
        }

        /// <summary>
        /// Draws until an entry starts with "$_" under ordinal comparison, then strips the marker,
        /// so "$_Apple pie chart" becomes "Apple pie chart" before the board is masked.
        /// </summary>
        private void setBeforeAndAfterThemedPuzzle()
        {
            do
            {
                int randomIndex = Random.Shared.Next(0, WordsOrPhrases.Length);
                _selectedPuzzle = WordsOrPhrases[randomIndex];
            }
            while (_selectedPuzzle == String.Empty ||
                !_selectedPuzzle.StartsWith(BeforeAndAfterMarker, StringComparison.Ordinal));

            // Stripping before the board is built keeps the marker out of both the answer and the
            // board, and the perfect-play bonus counts only the stripped length.
            _selectedPuzzle = _selectedPuzzle.Substring(2, _selectedPuzzle.Length-2);

            _problemSpace = _selectedPuzzle.ToCharArray();

            updateProblemSpaceWithPunctuationAndMaskCharacter();

            if (_problemSpace.Length != _selectedPuzzle.Length)
            {
                showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength();
            }
        }

        /// <summary>
        /// Same draw, strip and mask steps as the before-and-after draw, keyed on SameNameMarker.
        /// </summary>
        private void setSameNameThemedPuzzle()
        {
            do
            {
                int randomIndex = Random.Shared.Next(0, WordsOrPhrases.Length);
                _selectedPuzzle = WordsOrPhrases[randomIndex];
            }
            while (_selectedPuzzle == String.Empty ||
                !_selectedPuzzle.StartsWith(SameNameMarker, StringComparison.Ordinal));

            _selectedPuzzle = _selectedPuzzle.Substring(2, _selectedPuzzle.Length - 2);

            _problemSpace = _selectedPuzzle.ToCharArray();

            updateProblemSpaceWithPunctuationAndMaskCharacter();

            if (_problemSpace.Length != _selectedPuzzle.Length)
            {
                showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength();
            }
        }

        /// <summary>
        /// Same draw, strip and mask steps as the before-and-after draw, keyed on LandmarkMarker.
        /// </summary>
        private void setLandmarkThemedPuzzle()
        {
            do
            {
                int randomIndex = Random.Shared.Next(0, WordsOrPhrases.Length);
                _selectedPuzzle = WordsOrPhrases[randomIndex];
            }
            while (_selectedPuzzle == String.Empty ||
                !_selectedPuzzle.StartsWith(LandmarkMarker, StringComparison.Ordinal));

            _selectedPuzzle = _selectedPuzzle.Substring(2, _selectedPuzzle.Length - 2);

            _problemSpace = _selectedPuzzle.ToCharArray();

            updateProblemSpaceWithPunctuationAndMaskCharacter();

            if (_problemSpace.Length != _selectedPuzzle.Length)
            {
                showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength();
            }
        }

        /// <summary>
        /// Same draw, strip and mask steps as the before-and-after draw, keyed on OccupationMarker.
        /// </summary>
        private void setOccupationThemedPuzzle()
        {
            do
            {
                int randomIndex = Random.Shared.Next(0, WordsOrPhrases.Length);
                _selectedPuzzle = WordsOrPhrases[randomIndex];
            }
            while (_selectedPuzzle == String.Empty ||
                !_selectedPuzzle.StartsWith(OccupationMarker, StringComparison.Ordinal));

            _selectedPuzzle = _selectedPuzzle.Substring(2, _selectedPuzzle.Length - 2);

            _problemSpace = _selectedPuzzle.ToCharArray();

            updateProblemSpaceWithPunctuationAndMaskCharacter();

            if (_problemSpace.Length != _selectedPuzzle.Length)
            {
                showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength();
            }
        }

        /// <summary>
        /// Same draw, strip and mask steps as the before-and-after draw, keyed on TriviaMarker.
        /// </summary>
        private void setTriviaThemedPuzzle()
        {
            do
            {
                int randomIndex = Random.Shared.Next(0, WordsOrPhrases.Length);
                _selectedPuzzle = WordsOrPhrases[randomIndex];
            }
            while (_selectedPuzzle == String.Empty ||
                !_selectedPuzzle.StartsWith(TriviaMarker, StringComparison.Ordinal));

            _selectedPuzzle = _selectedPuzzle.Substring(2, _selectedPuzzle.Length - 2);

            _problemSpace = _selectedPuzzle.ToCharArray();

            updateProblemSpaceWithPunctuationAndMaskCharacter();

            if (_problemSpace.Length != _selectedPuzzle.Length)
            {
                showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength();
            }
        }

        /// <summary>
        /// True when the entry can be drawn in the current theme: the regular theme takes a
        /// non-empty entry without a marker, a themed round an entry that starts with its marker.
        /// </summary>
        private bool entryFitsTheme(string entry)
        {
            // Array order matches PuzzleTheme from BeforeAndAfter on, so theme n uses markers[n -
            // 1], e.g. theme 3 (Landmark) uses "@_".
            string[] markers = { BeforeAndAfterMarker, SameNameMarker, LandmarkMarker, OccupationMarker, TriviaMarker };
            if (_theme == (int)PuzzleTheme.Regular)
            {
                return entry != String.Empty && !markers.Any(m => entry.StartsWith(m, StringComparison.Ordinal));
            }
            // Themes below 0 or above 5 fail the range test and so fit no entry.
            return _theme > 0 && _theme <= markers.Length && entry.StartsWith(markers[_theme - 1], StringComparison.Ordinal);
        }

        private void randomlySetSelectedPuzzle()
        {
            // The draw loops below end only on an entry that fits the theme, so none is entered
            // without one.
            if (WordsOrPhrases.Any(entryFitsTheme) == false)
            {
                return;
            }

            // A theme outside the enum matches no case, but the guard above has already returned
            // for it, since no entry fits such a theme.
            switch ((PuzzleTheme)_theme)
            {
                case PuzzleTheme.Regular:
                {
                    setRegularThemedPuzzle();
                    break;
                }
                case PuzzleTheme.BeforeAndAfter:
                {
                    setBeforeAndAfterThemedPuzzle();
                    break;
                }
                case PuzzleTheme.SameName:
                {
                    setSameNameThemedPuzzle();
                    break;
                }
                case PuzzleTheme.Landmark:
                {
                    setLandmarkThemedPuzzle();
                    break;
                }
                case PuzzleTheme.Occupation:
                {
                    setOccupationThemedPuzzle();
                    break;
                }
                case PuzzleTheme.Trivia:
                {
                    setTriviaThemedPuzzle();
                    break;
                }
            }
        }

        /// <summary>
        /// This marks the game as running before a puzzle is picked. The pick is left empty when no
        /// entry fits the theme, or in word mode when no fitting entry reaches the minimum length.
        /// </summary>
        private void selectIndividualWordOrPhraseAsPuzzle()
        {
            _gameRunning = true;

            if (blnParseToPhrases == true)
            {
	            randomlySetSelectedPuzzle();
            }
            else
            {
	            setSelectedPuzzleForIndividualWord();
            }
        }

        /// <summary>
        /// Each pass draws a whole theme-matching entry; a fitting entry that is too short after
        /// stripping is simply drawn again.
        /// </summary>
        private void setSelectedPuzzleForIndividualWord()
        {
            // A themed word must reach the minimum length once its two-character marker is stripped.
            if (WordsOfMinLength > 0 &&
                WordsOrPhrases.Any(w => entryFitsTheme(w) && w.Length - (_theme == (int)PuzzleTheme.Regular ? 0 : 2) >= _minWordLength))
            {
                int randomlyChosenTries = 0;
                // The draw repeats until the chosen word has at least the minimum length. The
                // check above means at least one such word fits the theme.
                while (SelectedPuzzle.Length < _minWordLength)
                {
                    randomlyChosenTries += 1;
                    randomlySetSelectedPuzzle();
                }
            }
        }

        /// <summary>
        /// Rebuilds the board char by char: punctuation and spaces are copied and anything else
        /// becomes the mask char. With mask code 42 ('*'), "Hi, Bo!" becomes "**, **!". The loop
        /// reads the current _problemSpace, so that must already hold the puzzle's characters.
        /// </summary>
        private void updateProblemSpaceWithPunctuationAndMaskCharacter()
        {
            string chars = String.Empty;
            for (int a = 0; a < _problemSpace.Length; a++)
            {
                if (Punctuation.Contains(_problemSpace[a].ToString()) == false)
                {
                    char c = Convert.ToChar(MaskChar);
                    chars += Convert.ToString(c);
                }
                else
                {
                    chars += _problemSpace[a].ToString();
                }
            }
            _problemSpace = chars.ToCharArray();
        }

        /// <summary>
        /// Pays per character of the stripped puzzle, spaces and punctuation included: "Tree house"
        /// (10 chars) adds 50 in the regular theme and 100 in a themed round. The amount is
        /// reported through ErrorMsg.
        /// </summary>
        private void bonusForSolvingWithoutMissedGuesses()
        {
            if (_wrongGuesses.Length == 0)
            {
                int tempScore = _score;
                if (_theme == (int)PuzzleTheme.Regular)
                {
                    _score += (_selectedPuzzle.Length * PtsPerCharForSolvedWithoutAnyWrongGuesses);
                }
                else
                {
                    _score += (_selectedPuzzle.Length * 10);
                }

                _errMsg = "Perfect guesses: bonus for no errors = " + (_score - tempScore).ToString();
            }
        }

        private void showDebugMsg_ProblemSpaceLengthNotEqualToSelectedPuzzleLength()
        {
        }

        private void showDebugMsg_SelectedPuzzleIsThisElementOfWordsOrPhrasesArray(int element)
        {
        }

        private void showDebugMsg_ProblemSpacePopulatedBySelectedPuzzleToCharArray()
        {
        }

        private void showDebugMsg_ProblemSpaceUpdatedWithPunctuationAndMaskCharacter()
        {
        }

        /// <summary>
        /// Wording depends on the mode, since phrase mode was built from a string array and word
        /// mode from one string.
        /// </summary>
        private void setErrMsg_FailedToStartNewGameDueToNoParsedWordsOrPhrases()
        {
            _errMsg = "ObbeVik.dll method startNewGame() has no words or phrases with which to work. ";
            _errMsg += "Please ensure that the ";

            if(_parseToPhrases == true)
            {
                _errMsg += "string array ";
            }
            else
            {
                _errMsg += "string ";
            }

            _errMsg += "passed to the hangman constructor is not zero-length.  If the constructor ";
            _errMsg += "argument was derived from a text file, check to see if the text file is empty.";
        }

        private void setErrMsg_ZeroWordsOfMinimumLength()
        {
            _errMsg = "ObbeVik.dll has determined that there are NO words of at least the minimum ";
            _errMsg += "required length (" + MinWordLength.ToString() + " characters) that were passed to ";
            _errMsg += "the Hangman constructor.  If the constructor argument was derived from a text ";
            _errMsg += "file, try a different file.";
        }

        /// <summary>
        /// Used when entries exist but none could be drawn for the theme.
        /// </summary>
        private void setErrMsg_NoPuzzleForTheme()
        {
            _errMsg = "ObbeVik.dll has found no word or phrase for puzzle theme " + Theme.ToString() + " among those ";
            _errMsg += "passed to the Hangman constructor.  A themed entry starts with its theme's marker and, in ";
            _errMsg += "word mode, still has the minimum length without it.  A regular entry has no marker.";
        }

        /// <summary>
        /// Only clears the running flag; score, board and guess lists stay as they are.
        /// </summary>
        public void endGame()
        {
            _gameRunning = false;
        }

        /// <summary>
        /// The first test accepts the guess if the puzzle holds it as given or in uppercase; the
        /// loop then reveals matching positions, walking the puzzle by board index, which relies on
        /// both having the same length.
        /// </summary>
        public bool guessedCharacterWasCorrect(char c)
        {
            bool positiveMatch = false;

            string guessedLetterAsString = Char.ToString(c);
            int guessedLetterAscii = Convert.ToInt32(c);

            char[] selectedPuzzleAsCharArray = _selectedPuzzle.ToCharArray();

            if (_selectedPuzzle.Contains(guessedLetterAsString) == true ||
                _selectedPuzzle.Contains(guessedLetterAsString.ToUpper()) == true)
            {
                positiveMatch = true;
                addUsedGuess(guessedLetterAsString);
                int occurencesOfMatchInPhrase = 0;

                for (int x = 0; x < _problemSpace.Length; x++)
                {
                    int selectedPuzzleAsciiLetter = Convert.ToInt32(selectedPuzzleAsCharArray[x]);

                    // An uppercase puzzle letter is raised by 32 to its lowercase code and
                    // compared with the guess; on a match the original uppercase letter is written
                    // back, e.g. 'H' (72) becomes 104, equal to 'h', and the board shows 'H'.
                    if (TextHelper.isAsciiForUpperCaseLetter(selectedPuzzleAsciiLetter) == true)
                    {
                        const int TranslationForLowercase = 32;
                        selectedPuzzleAsciiLetter += TranslationForLowercase;
                        if (guessedLetterAscii == selectedPuzzleAsciiLetter)
                        {
                            const int TranslationForUppercase = TranslationForLowercase * -1;
                            _problemSpace[x] = Convert.ToChar(selectedPuzzleAsciiLetter + TranslationForUppercase);
                            occurencesOfMatchInPhrase++;
                        }
                    }
                    else
                    {
                        // Lowercase letters, digits and any other characters must equal the guess
                        // exactly.
                        if (guessedLetterAscii == selectedPuzzleAsciiLetter)
                        {
                            _problemSpace[x] = c;
                            occurencesOfMatchInPhrase++;
                        }
                    }
                }

                incrementScore(guessedLetterAsString, occurencesOfMatchInPhrase);
            }
            else
            {
                // A miss costs 25 points only in themed rounds; in the regular theme it is only
                // recorded.
                addWrongGuess(guessedLetterAsString);

                if (_theme != (int)PuzzleTheme.Regular)
                {
                    decrementScoreForWrongGuessInBonusGame();
                }
            }

            // Punctuation was never hidden, so the board equals the puzzle once every masked
            // position has been revealed.
            string problemSpaceAsString = this.problemSpaceConcatenatedToString();

            if (problemSpaceAsString == SelectedPuzzle)
            {
                _puzzleIsSolved = true;
                bonusForSolvingWithoutMissedGuesses();
            }

            return positiveMatch;
        }

        /// <summary>
        /// Carries over only a positive score; zero or a negative value leaves the current score,
        /// which starts at 0 in a fresh instance.
        /// </summary>
        public void keepScoreFromPreviousGame(int prevScore)
        {
            if (prevScore > 0)
            {
                _score = prevScore;
            }
        }

        /// <summary>
        /// Phrase mode needs at least one entry and word mode at least two before a pick is
        /// attempted.
        /// </summary>
        public int startNewGame()
        {
            int start_succeeded = Failed;

            if (blnParseToPhrases == true)
            {
                if (WordsOrPhrases.Length > 0)
                {
                    selectIndividualWordOrPhraseAsPuzzle();
                    start_succeeded = Succeeded;
                }
            }
            else
            {
                if (WordsOrPhrases.Length > 1)
                {
                    selectIndividualWordOrPhraseAsPuzzle();
                    start_succeeded = Succeeded;
                }
            }

            if (start_succeeded == Failed)
            {
                setErrMsg_FailedToStartNewGameDueToNoParsedWordsOrPhrases();
                return start_succeeded;
            }

            // This is checked only after a puzzle has already been picked, so the game that the
            // pick marked as running is ended again when startNewGame returns Failed here.
            if (_wordsOfMinLength == 0)
            {
                setErrMsg_ZeroWordsOfMinimumLength();
                endGame();
                return Failed;
            }
            if (_selectedPuzzle == String.Empty)
            {
                setErrMsg_NoPuzzleForTheme();
                endGame();
                return Failed;
            }
            return start_succeeded;
        }

        /// <summary>
        /// Runs the theme draw 100 times in a row; each call overwrites the previous pick and
        /// board, and the running flag is not touched.
        /// </summary>
        public void test_randomlySetSelectedPuzzle()
        {
            for (int x = 0; x < 100; x++)
            {
                randomlySetSelectedPuzzle();
            }
        }
    }
}
