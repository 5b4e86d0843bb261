/*
 * Unit tests for the TextHelper static utilities: line breaking and word wrapping, text
 * statistics, capitalization, single-character checks, Windows path checks, whitespace and
 * blank-line cleanup, hashing, XOR, file access and random numbers. Each test calls the helpers
 * directly with small inputs whose expected results can be worked out by hand. Only the file test
 * touches the disk, and it confines its files to a temporary folder that it removes afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Drarotra.OftenNeededMethods;
using Xunit;

namespace Drarotra.Tests
{
    public class TextHelperTests
    {
        /// <summary>
        /// removeDoubleBlanklines joins its lines with Environment.NewLine, so its expected text is
        /// built from this value rather than a fixed "\r\n".
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public void BreakLineCutsBeforeTheLastWhitespaceOrHardCutsAtMax()
        {
            // In "ab cd ef" with a limit of 5, the last whitespace before index 5 is at index 2;
            // "abcdefgh" has none, so the break falls at the limit itself.
            Assert.Equal(2, TextHelper.BreakLine("ab cd ef", 0, 5));
            Assert.Equal(5, TextHelper.BreakLine("abcdefgh", 0, 5));
        }

        [Fact]
        public void WordWrapperCutsFixedChunksOrWrapsWholeWords()
        {
            // With the fixed-chunk flag set, text is cut every 4 characters whatever it holds, and
            // the separator goes between chunks only.
            Assert.Equal("abcd|efgh|ij", TextHelper.wordWrapper("abcdefghij", 4, true, "|"));
            // Whole-word wrapping keeps each word's trailing space before the separator, so "aaaa
            // bbbb " fills the first 10-character line.
            Assert.Equal("aaaa bbbb |cccc", TextHelper.wordWrapper("aaaa bbbb cccc", 10, false, "|"));
            // The word that opens a new line counts toward that line.
            Assert.Equal("aaaa bbbb |cccc dddd |eeee", TextHelper.wordWrapper("aaaa bbbb cccc dddd eeee", 10, false, "|"));
        }

        [Fact]
        public void TextStatisticsCountCharactersWordsAndLines()
        {
            // Counts CRLF pairs, two here, including the one at the end.
            Assert.Equal(2, TextHelper.calcCarriageReturnLineFeeds("a\r\nb\r\n"));
            Assert.Equal(3, TextHelper.returnNumNonWhitespaceChars("a b\tc\n"));
            // The space, tab and newline are the three whitespace characters; a, b and c are the
            // three others.
            Assert.Equal(3, TextHelper.returnWhitespaceChars("a b\tc\n"));
            // A double space adds an empty word.
            Assert.Equal(4, TextHelper.wordCount("one two  three"));

            string[] words = { "cat.", "it,", "dogs;" };
            Assert.Equal(2, TextHelper.numWordsOfMinimumLength(words, 3));
            // Counting strips trailing punctuation from the array in place, so "cat." is left as
            // "cat"; "it" is too short after stripping.
            Assert.Equal("cat", words[0]);
        }

        [Fact]
        public void AveragesUseIntegerDivisionAndEveryZeroLengthLineStartsAParagraph()
        {
            Assert.Equal(3, TextHelper.calcAverageWordLength("Hi there."));
            // (3 + 4) / 2 truncates to 3.
            Assert.Equal(3, TextHelper.calcAverageLineLength(new[] { "abc", "abcd" }));
            Assert.Equal(4, TextHelper.calcAverageParagraphLength("abc\r\n\r\ncd", new[] { "abc", "", "cd" }));
            // Two consecutive blank lines count twice; a line of spaces is not blank.
            Assert.Equal(3, TextHelper.returnNumParagraphs(new[] { "a", "", "", "b", " " }));
        }

        [Fact]
        public void CapitalizationRaisesSentenceStartsAndLinesAfterABlankLine()
        {
            Assert.Equal("Hello. World.\r\nAgain? Yes",
                TextHelper.capitalizeFirstLetterOfEachSentence("hello. world.\r\nagain? yes"));

            string[] lines = { "first", "", "second", "third" };
            // Only the line right after a blank line is raised; the first line stays lower case.
            Assert.Equal(new[] { "first", "", "Second", "third" }, TextHelper.capitalizeLineFollowingBlankLine(lines));
        }

        [Fact]
        public void CharacterChecksAcceptOnlyTheirOwnCharacters()
        {
            Assert.True(TextHelper.containsOnlySpaces("  "));
            Assert.False(TextHelper.containsOnlySpaces(" \t"));
            Assert.True(TextHelper.containsOneOrMoreSpaces("a b"));
            Assert.False(TextHelper.containsOneOrMoreSpaces("ab"));
            // The checks on 'Z', '[' and ':' test the edges of the ASCII ranges, since '[' follows
            // 'Z' and ':' follows '9'.
            Assert.True(TextHelper.isAsciiForUpperCaseLetter('Z'));
            Assert.False(TextHelper.isAsciiForUpperCaseLetter('a'));
            Assert.True(TextHelper.isUpperCaseLetter('A'));
            Assert.False(TextHelper.isUpperCaseLetter('['));
            // 'Y' counts as a vowel.
            Assert.True(TextHelper.isVowel('Y'));
            Assert.False(TextHelper.isVowel('b'));
            Assert.True(TextHelper.isNumeric('7'));
            Assert.False(TextHelper.isNumeric(':'));
            Assert.True(TextHelper.isAlphanumeric('z'));
            Assert.False(TextHelper.isAlphanumeric('_'));
        }

        [Fact]
        public void IsValidPathAcceptsWindowsPathsOnly()
        {
            Assert.True(TextHelper.isValidPath(@"C:\dir\file.txt"));
            Assert.True(TextHelper.isValidPath(@"\\server\share"));
            // Forward slashes and wildcard characters such as '*' make a path invalid, while
            // drive-letter and UNC paths with backslashes pass.
            Assert.False(TextHelper.isValidPath("C:/dir/file.txt"));
            Assert.False(TextHelper.isValidPath(@"C:\dir\fi*le.txt"));
        }

        [Fact]
        public void WhitespaceWordAndLineCleanUp()
        {
            Assert.Equal("a b", TextHelper.convertWhitespacesToSingleSpace("a \t\r\n b"));
            // Runs of spaces collapse to one without trimming, so a single trailing space remains.
            Assert.Equal("a b ", TextHelper.returnStringAfterRemovingExcessWhitespace("a  b  "));
            Assert.Equal(new[] { "a b" }, TextHelper.removeExtraWhitespaceWithinEachLine(new[] { " a \t b " }));
            // Any whitespace, newlines included, separates words, and empty entries are dropped.
            Assert.Equal(new[] { "one", "two", "three" }, TextHelper.parseWordsViaSinglespaceDelimeter("  one  two\nthree "));
            Assert.Equal("First.", TextHelper.returnSubstringEndedByPeriod("First. Second."));
            // Text is kept up to and including the first period, or nothing when there is none.
            Assert.Equal(String.Empty, TextHelper.returnSubstringEndedByPeriod("none"));
        }

        [Fact]
        public void BlankLinesFoldDuplicatesDropAndArrayListsConvert()
        {
            // A run of three blank lines folds to one, and a single blank line is kept as it is.
            Assert.Equal("a" + NL + NL + "b" + NL + NL + "c",
                TextHelper.removeDoubleBlanklines(new[] { "a", "", "b", "", "", "", "c" }));

            // Duplicates and the empty string are removed and first-occurrence order is kept.
            ArrayList unique = TextHelper.removeDuplicatesFromStringArray(new[] { "b", "a", "", "b", "a" });
            Assert.Equal(new[] { "b", "a" }, TextHelper.convertArrayListToStringArray(unique));
        }

        [Fact]
        public void Sha1GivesFortyHexCharactersAndXorWithTheSameKeyRestoresTheText()
        {
            // The digest is returned as 40 lowercase hexadecimal characters.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", TextHelper.getSHA1("abc"));

            string hidden = TextHelper.xorString("Hangman", 42);
            Assert.NotEqual("Hangman", hidden);
            // Applying XOR with the same key twice gives back the original text.
            Assert.Equal("Hangman", TextHelper.xorString(hidden, 42));
        }

        [Fact]
        public void FilesAreMeasuredReadAndSavedOnlyToValidPaths()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                string missing = Path.Combine(folder, "missing.txt");
                string empty = Path.Combine(folder, "empty.txt");
                string text = Path.Combine(folder, "text.txt");
                File.WriteAllText(empty, String.Empty);
                File.WriteAllText(text, " two words\n");

                // A missing file reports -1, so it can be told apart from an empty one.
                Assert.Equal(-1, TextHelper.returnFileLength(missing));
                Assert.Equal(0, TextHelper.returnFileLength(empty));
                Assert.Equal(" two words\n", TextHelper.returnTextFileContentsUntrimmed(text));
                // A missing file yields an empty string rather than an exception, which is what
                // the console program relies on.
                Assert.Equal(String.Empty, TextHelper.returnTextFileContentsUntrimmed(missing));

                TextHelper.saveStringToFile("x", missing);
                // The call leaves no file at that path.
                Assert.False(File.Exists(missing));
                Assert.Throws<DirectoryNotFoundException>(() => TextHelper.saveStringToFile("x", @"C:\no such folder\out.txt"));
            }
            finally
            {
                // Deleting recursively in finally removes the folder even when an assert fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void RandomIntegerStaysBetweenMinAndMaxMinusOne()
        {
            var draws = new HashSet<int>();
            for (int i = 0; i < 100; i++)
            {
                // The upper bound is exclusive, so a range of 3 to 4 can only return 3.
                Assert.Equal(3, TextHelper.returnRandomIntegerBetweenMin_And_MaxMinusOne(3, 4));
                draws.Add(TextHelper.returnRandomIntegerBetweenMin_And_MaxMinusOne(0, 1000000));
            }
            // Draws in quick succession differ.
            Assert.True(draws.Count > 50);
        }
    }
}
