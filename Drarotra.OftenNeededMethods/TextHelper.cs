/*
 * Static helpers for measuring, normalizing, splitting, capitalizing and wrapping text and arrays
 * of lines, plus a few file, hashing and character-class helpers. Most methods stand alone, but
 * some build on others: calcAverageParagraphLength divides by returnNumParagraphs,
 * parseWordsViaSinglespaceDelimeter collapses whitespace before splitting,
 * removeExtraWhitespaceWithinEachLine uses convertWhitespacesToSingleSpace,
 * returnTextFileContentsUntrimmed checks returnFileLength, and saveStringToFile writes only when
 * isValidPath accepts the path. Several array methods write into the array they receive and return
 * that same array, so the caller's input changes too.
 */
namespace Drarotra.OftenNeededMethods {
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Text.RegularExpressions;
    using System.Security.Cryptography;
    using System.Text;
    using System.IO;

    public class TextHelper {
        /// <summary>
        /// Returns how many characters from pos fit on a line of at most max characters, breaking
        /// at the last whitespace in the window and leaving out the whitespace before it. For "ab
        /// cd ef" with pos 0 and max 5, the scan goes back from 'd' to the space at 2, then back
        /// over spaces to 'b', and returns 2 ("ab"). It reads text[pos + max - 1] first, so pos +
        /// max must not exceed text.Length.
        /// </summary>
        public static int BreakLine(string text, int pos, int max) {
            int i = max - 1;
            while (i >= 0 && !Char.IsWhiteSpace(text[pos + i])) i--;
            // There is no whitespace in the window, so the line is cut hard at exactly max
            // characters.
            if (i < 0) return max;
            while (i >= 0 && Char.IsWhiteSpace(text[pos + i])) i--;
            return i + 1;
        }

        /// <summary>
        /// Integer division of all characters, line breaks included, by blank lines + 1. For 100
        /// characters with 3 blank lines this is 100 / 4 = 25. The divisor is never zero.
        /// </summary>
        public static int calcAverageParagraphLength(string text, string[] lines_of_text)
        {
            return text.Length / returnNumParagraphs(lines_of_text);
        }

        public static int calcAverageLineLength(string[] lines)
        {
            int n_lines = 0;
            int total_length = 0;
            for (int m = 0; m < lines.Length; m++)
            {
                total_length += lines[m].Length;
                n_lines++;
            }
            // This is integer division, so 7 / 2 gives 3. An empty array gives
            // DivideByZeroException.
            return total_length / n_lines;
        }
        /// <summary>
        /// Splits on single spaces, so two spaces in a row make an empty word of length 0 that
        /// still counts. One trailing '.', '?' or '!' is dropped per word. For "Hi there." this is
        /// (2 + 5) / 2 = 3. An empty string splits into one empty word and gives 0.
        /// </summary>
        public static int calcAverageWordLength(string text)
        {
            int num_words = 0;
            int avg_length = 0;
            int tot_word_length = 0;
            string[] words = text.Split(' ');
            num_words = words.GetUpperBound(0) + 1;
            for (int i = 0; i < words.GetUpperBound(0) + 1; i++)
            {
                string newword = words[i];
                if (newword.EndsWith(".") || newword.EndsWith("?") || newword.EndsWith("!"))
                {
                    newword = newword.Substring(0, newword.Length - 1);
                    words[i] = newword;
                }
                tot_word_length += words[i].Length;
            }
            avg_length = tot_word_length / num_words;
            return avg_length;
        }
        /// <summary>
        /// Counts only "\r\n" pairs, so a lone "\n" or "\r" is not counted. Multiline changes only
        /// ^ and $ and has no effect on this pattern. For "a\r\nb\r\n" the count is 2.
        /// </summary>
        public static int calcCarriageReturnLineFeeds(string text)
        {
            int num_of_crlfs = 0;
            Regex rx_crlf = new Regex("\r\n",
                RegexOptions.Multiline);
            MatchCollection matches = rx_crlf.Matches(text);
            num_of_crlfs = matches.Count;
            return num_of_crlfs;
        }
        /// <summary>
        /// Trims the text, then upper-cases its first character and each character that starts a
        /// sentence. Empty or all-whitespace input throws IndexOutOfRangeException at textchars[0].
        /// For example, "hi. there" becomes "Hi. There".
        /// </summary>
        public static string capitalizeFirstLetterOfEachSentence(string text)
        {
            string text1 = text.Trim();
            char[] textchars = text1.ToCharArray();
            // Codes 97–122 are ASCII 'a'–'z'. Subtracting 32 gives the matching 'A'–'Z', so other
            // first characters stay as they are.
            if (Convert.ToInt32(textchars[0]) >= 97 && Convert.ToInt32(textchars[0]) <= 122)
            {
                textchars[0] = Convert.ToChar(Convert.ToInt32(textchars[0]) - 32);
            }
            for (int i = 0; i < textchars.GetUpperBound(0) + 1; i++)
            {
                if (textchars[i] == '.' || textchars[i] == '?' || textchars[i] == '!')
                {
                    // Handles the ". x" form, where exactly one space comes after the mark. With
                    // two spaces, the character upper-cased is the second space, so the next
                    // sentence keeps its case.
                    if ((i + 2) <= textchars.GetUpperBound(0))
                    {
                        if ((textchars[i + 1] == ' '))
                        {
                            // A carriage return after the space is left alone.
                            if (Convert.ToInt32(textchars[i + 2]) == 13)
                            {
                            }
                            else
                            {
                                string modchar = textchars[i + 2].ToString().ToUpper();
                                char[] convertchar = modchar.ToCharArray();
                                textchars[i + 2] = convertchar[0];
                            }
                        }
                    }
                    else { }
                    // This check is separate from the one above, so a sentence mark close to the
                    // end still gets the one-space case. This branch handles a mark followed
                    // directly by CR LF and upper-cases the character after the LF.
                    if ((i + 3) <= textchars.GetUpperBound(0))
                    {
                        if (Convert.ToInt32(textchars[i + 1]) == 13)
                        {
                            if (Convert.ToInt32(textchars[i + 2]) == 10)
                            {
                                string modchar = textchars[i + 3].ToString().ToUpper();
                                char[] convertchar = modchar.ToCharArray();
                                textchars[i + 3] = convertchar[0];
                            }
                        }
                    }
                    else { }
                }
                else { }
            }
            text1 = new string(textchars);
            return text1;
        }
        /// <summary>
        /// modified_lines is the caller's array, not a copy. Each non-empty line right after a
        /// zero-length line gets its first character upper-cased, and the line at index 0 is never
        /// changed. For example, {"", "abc"} becomes {"", "Abc"}.
        /// </summary>
        public static string[] capitalizeLineFollowingBlankLine(string[] _lines)
        {
            string[] modified_lines = _lines;
            for (int i = 0; i < modified_lines.GetUpperBound(0) + 1; i++)
            {
                if (i > 0)
                {
                    if (modified_lines[i - 1].Length == 0 && modified_lines[i].Length > 0)
                    {
                        string line = modified_lines[i];
                        char[] linechars = line.ToCharArray();
                        linechars[0] = Char.ToUpper(linechars[0]);
                        line = new string(linechars);
                        modified_lines[i] = line;
                    }
                    else { }
                }
                else { }
            }
            return modified_lines;
        }
        /// <summary>
        /// Only U+0020 counts, so a tab gives false. An empty string gives true because the loop
        /// never runs.
        /// </summary>
        public static Boolean containsOnlySpaces(string text)
        {
            Boolean answer = true;
            foreach (char c in text)
            {
                if (Convert.ToInt32(c) == 32) {
                } else {
                    answer = false;
                    break;
                }
            }
            return answer;
        }
        /// <summary>
        /// Only U+0020 counts, so tabs and line breaks are ignored. An empty string gives false.
        /// </summary>
        public static Boolean containsOneOrMoreSpaces(string text)
        {
            Boolean answer = false;
            foreach (char c in text)
            {
                if (Convert.ToInt32(c) == 32)
                {
                    answer = true;
                    break;
                }
                else
                {
                }
            }
            return answer;
        }
        /// <summary>
        /// The string-typed foreach casts each element, so a non-string element throws
        /// InvalidCastException. Order is kept, and null elements are copied as null.
        /// </summary>
        public static string[] convertArrayListToStringArray(ArrayList ar) {
            int n = 0;
            string[] arr = new string[ar.Count];
            foreach (string r in ar) {
                arr[n] = r;
                n++;
            }
            return arr;
        }
        /// <summary>
        /// \s matches tabs and line breaks too, so "a \t\r\n b" becomes "a b". Leading and trailing
        /// runs become a single space rather than being removed.
        /// </summary>
        public static string convertWhitespacesToSingleSpace(string value) {
            value = Regex.Replace(value, @"\s+", " ");
            return value;
        }
        /// <summary>
        /// Hashes the bytes that Encoding.Default produces, so the result matches other SHA-1 tools
        /// only when they encode the text the same way. Each of the 20 hash bytes becomes two
        /// lowercase hex digits, which gives the 40 characters the builder is sized for.
        /// </summary>
        public static string getSHA1(string text) {
            using SHA1 sha = new SHA1CryptoServiceProvider();
            byte[] data = Encoding.Default.GetBytes(text.ToCharArray());
            byte[] result = sha.ComputeHash(data);
            StringBuilder sb = new StringBuilder(40);
            for (int i = 0; i < result.Length; i++) {
                sb.Append(result[i].ToString("x2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 65–90 are the ASCII codes of 'A'–'Z'.
        /// </summary>
        public static Boolean isAsciiForUpperCaseLetter(int asciiValue) {
            Boolean answer = false;
            if (asciiValue >= 65 && asciiValue <= 90) {
                answer = true;
            }
            return answer;
        }
        /// <summary>
        /// Only ASCII 'A'–'Z' pass, so accented capitals such as 'É' return false.
        /// </summary>
        public static Boolean isUpperCaseLetter(char character) {
            Boolean answer = false;
            int asciival = Convert.ToInt32(character);
            if (asciival >= 65 && asciival <= 90)
            {
                answer = true;
            }
            else {}
            return answer;
        }
        /// <summary>
        /// The path must start with a drive letter and colon, or with a backslash. It must then be
        /// a lone backslash, or segments that each start with a backslash, then a character other
        /// than a backslash, then characters other than / : * ? &lt; &gt; " |. "C:\temp\a.txt" and
        /// "C:\" match, while "temp\a.txt", "C:" and "C:/temp" do not.
        /// </summary>
        public static Boolean isValidPath(string path) {
            Regex r = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>" + "\"" + @"|]*))+)$");
            return r.IsMatch(path);
        }
        /// <summary>
        /// 'y' counts as a vowel. Case is folded with ToLower, and non-ASCII vowels such as 'é'
        /// return false.
        /// </summary>
        public static Boolean isVowel(char character) {
            Boolean answer = false;
            var v = "aeiouy";
            if (v.Contains(Convert.ToString(character).ToLower())) {
                answer = true;
            }
            else {
            }
            return answer;
        }
        /// <summary>
        /// Only ASCII '0'–'9' (48–57) pass, so other Unicode digits return false.
        /// </summary>
        public static Boolean isNumeric(char character) {
            Boolean answer = true;
            int asciival = Convert.ToInt32(character);
            if (asciival < 48)
            {
                answer = false;
                return answer;
            }
            else if (asciival > 57)
            {
                answer = false;
                return answer;
            }
            else {
                return answer;
            }
        }
        /// <summary>
        /// Only codes 48–57, 65–90 and 97–122 pass. For example, '_' (95) falls in 91–96 and
        /// returns false, and anything above 122, including accented letters, also returns false.
        /// </summary>
        public static Boolean isAlphanumeric(char character)
        {
            Boolean answer = true;
            int asciival = Convert.ToInt32(character);
            if (asciival < 48) {
                answer = false;
                return answer;
            }
            else if(asciival >= 58 && asciival < 65) {
                answer = false;
                return answer;
            }
            else if (asciival >= 91 && asciival < 97) {
                answer = false;
                return answer;
            }
            else if (asciival > 122) {
                answer = false;
                return answer;
            }
            else {
                return answer;
            }
        }

        /// <summary>
        /// Holds space, hyphen and tab. The field is public and static, so changing an element
        /// changes it for all code that reads this array.
        /// </summary>
        public static char[] splitChars = new char[] {' ', '-', '\t'};

        /// <summary>
        /// Strips at most one trailing '.', ',', ':' and ';', checked in that order, and writes the
        /// stripped words back into the caller's array. With minLength 4, {"cat,", "house."} gives
        /// "cat" (3, not counted) and "house" (5, counted), so the result is 1.
        /// </summary>
        public static int numWordsOfMinimumLength(string[] words, int minLength)
        {
            int total = 0;
            for(int i = 0; i < words.Length; i++)
            {
                if(words[i].EndsWith("."))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                if (words[i].EndsWith(","))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                if (words[i].EndsWith(":"))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                if (words[i].EndsWith(";"))
                {
                    words[i] = words[i].Substring(0, words[i].Length - 1);
                }
                 if (words[i].Length >= (minLength))
                 {
                     total++;
                 }
                 else { }
            }
            return total;
        }

        public static string[] parseWordsViaSinglespaceDelimeter(string text)
        {
            // The text is trimmed before whitespace is collapsed, so no empty words appear at
            // either end. Empty or all-whitespace input still yields one empty string.
            text = returnStringAfterRemovingExcessWhitespace(text.Trim());
            string[] words = text.Split(' ');
            return words;
        }
        /// <summary>
        /// Joins the lines with Environment.NewLine, keeping the first two lines unconditionally.
        /// From index 2 on, a blank line adds a break only when the line before it is not blank, so
        /// runs of blank lines shrink to one. {"a","b","c","","","d"} gives "a\nb\nc\n\nd". Arrays
        /// of one or two lines end with a line break, and longer arrays ending in a non-empty line
        /// do not.
        /// </summary>
        public static string removeDoubleBlanklines(string[] lines_of_text)
        {
            string text = string.Empty;
            for (int i = 0; i < lines_of_text.GetUpperBound(0) + 1; i++)
            {
                if (i < 2)
                {
                    text = text + lines_of_text[i] + Environment.NewLine;
                }
                else
                {
                    if (lines_of_text[i].Length > 0)
                    {
                        text = text + lines_of_text[i];
                        if (i < lines_of_text.GetUpperBound(0))
                        {
                            text = text + Environment.NewLine;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (lines_of_text[i - 1].Length == 0)
                        {
                        }
                        else
                        {
                            if (i < lines_of_text.GetLength(0))
                            {
                                text = text + Environment.NewLine;
                            }
                        }
                    }
                }
            }
            return text;
        }
        /// <summary>
        /// Keeps the first occurrence of each non-empty line in order and drops empty strings.
        /// Contains scans the list for every line, so the time grows with the square of the line
        /// count.
        /// </summary>
        public static ArrayList removeDuplicatesFromStringArray(string[] lines)
        {
            ArrayList stringslist = new ArrayList();
            stringslist.Clear();
            for (int i = 0; i < lines.Length; i++)
            {
                if (!stringslist.Contains(lines[i]) && lines[i] != string.Empty)
                {
                    stringslist.Add(lines[i]);
                }
                else {
                    // Empty strings are logged here as repeated lines as well. Debug.WriteLine is
                    // compiled in only when DEBUG is defined.
                    Debug.WriteLine("repeated line: '" + lines[i] + "'");
                    if (lines[i].Length == 0) {
                        Debug.WriteLine("element " + i + " passed to TextHelper.removeDuplicates is zero-length");
                    }
                }
            }
            return stringslist;
        }
        public static string[] removeExtraWhitespaceWithinEachLine(string[] lines_of_text)
        {
            // modtext is the caller's array, so each line is rewritten in place. For example, "
            // a\t b " becomes "a b".
            string[] modtext = lines_of_text;
            for (int lineindex = 0; lineindex < modtext.GetUpperBound(0) + 1; lineindex++) {
                modtext[lineindex] = TextHelper.convertWhitespacesToSingleSpace(modtext[lineindex]);
                modtext[lineindex] = modtext[lineindex].Trim();
            }
            return modtext;
        }

        public static long returnFileLength(string path)
        {
            // Returns -1 when the file is missing. File.Exists also returns false for a directory
            // or a path that cannot be checked.
            if (!File.Exists(path))
            {
                return -1;
            }
            else
            {
                FileInfo fi = new FileInfo(path);
                return fi.Length;
            }
        }
        /// <summary>
        /// Counts characters for which Char.IsWhiteSpace is false. Together with
        /// returnWhitespaceChars, the two counts add up to text.Length.
        /// </summary>
        public static int returnNumNonWhitespaceChars(string text)
        {
            int total = 0;
            char[] textchars;
            textchars = text.ToCharArray();
            for (int i = 0; i < textchars.GetUpperBound(0) + 1; i++)
            {
                if (Char.IsWhiteSpace(textchars[i]))
                {
                }
                else
                {
                    total++;
                }
            }
            return total;
        }
        /// <summary>
        /// Only zero-length lines count as blank, so a line of spaces does not. Two blank lines in
        /// a row count twice, and an empty array gives 1.
        /// </summary>
        public static int returnNumParagraphs(string[] lines_of_text)
        {
            int cnumblanklines = 0;
            for (int i = 0; i < lines_of_text.GetUpperBound(0) + 1; i++)
            {
                if (lines_of_text[i].Length == 0)
                {
                    cnumblanklines++;
                }
                else { }
            }
            return cnumblanklines + 1;
        }
        public static int returnRandomIntegerBetweenMin_And_MaxMinusOne(int min, int max)
        {
            // One shared generator, so draws in the same millisecond differ. max is exclusive. Next
            // throws ArgumentOutOfRangeException when min > max.
            return Random.Shared.Next(min, max);
        }
        /// <summary>
        /// Collapses whitespace runs in the same way as convertWhitespacesToSingleSpace and does
        /// not trim.
        /// </summary>
        public static string returnStringAfterRemovingExcessWhitespace(string text)
        {
            // http://stackoverflow.com/questions/206717/how-do-i-replace-multiple-spaces-with-a-single-space-in-c-sharp
            string normalize(string s)
            {
                return Regex.Replace(s, @"\s+", " ");
            }

            text = normalize(text);
            return text;
        }
        /// <summary>
        /// Returns the text up to and including the first '.', or an empty string when there is
        /// none. For example, "Hi. Bye." gives "Hi.".
        /// </summary>
        public static string returnSubstringEndedByPeriod(string text)
        {
            // Find period
            string answer = string.Empty;
            int idx = text.IndexOf('.');
            if (idx > -1)
            {
                answer = text.Substring(0, idx + 1);
            }
            else
            {
            }
            return answer;
        }
        /// <summary>
        /// The parameter p is reused to hold the result. A missing file or a zero-length file gives
        /// an empty string, and otherwise the whole contents are returned without trimming.
        /// </summary>
        public static string returnTextFileContentsUntrimmed(string p)
        {
            if (File.Exists(p))
            {
                if (TextHelper.returnFileLength(p) == 0)
                {
                    p = string.Empty;
                }
                else
                {
                    using (StreamReader sr = new StreamReader(p))
                    {
                        p = sr.ReadToEnd();
                    }
                }
            }
            else
            {
                p = string.Empty;
            }
            return p;
        }
        public static int returnWhitespaceChars(string text)
        {
            int total = 0;
            char[] textchars;
            textchars = text.ToCharArray();
            for (int i = 0; i < textchars.GetUpperBound(0) + 1; i++)
            {
                if (Char.IsWhiteSpace(textchars[i]))
                {
                    total++;
                }
                else
                {
                }
            }
            return total;
        }
        public static void saveStringToFile(string text, string fullpath)
        {
            // An invalid path makes the method return without writing and without an error.
            if (TextHelper.isValidPath(fullpath))
            {
                string directoryname = Path.GetDirectoryName(fullpath);
                // Path.GetDirectoryName returns null for a root such as "C:\", and
                // Directory.Exists(null) is false, so that path also throws.
                if (Directory.Exists(directoryname))
                {
                }
                else
                {
                    throw new DirectoryNotFoundException();
                }
                // StreamWriter overwrites an existing file and writes UTF-8.
                using (StreamWriter sw = new StreamWriter(fullpath))
                {
                    sw.Write(text);
                }
            }
        }
        /// <summary>
        /// Counts pieces split on single spaces, so "" gives 1 and "a  b" gives 3, because the
        /// empty piece between the two spaces counts.
        /// </summary>
        public static int wordCount(string text) {
            int wordCount = 0;
            string[] words;
            words = text.Split(' ');
            for (int i = 0; i < words.GetUpperBound(0) + 1; i++)
            {
                wordCount++;
            }
            return wordCount;
        }

        /// <summary>
        /// input: text to parse into lines
        /// charCount: max chars per line
        /// cutOff: set to false if you want wordWrapping to occur, true if you want big words cut off.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="charCount"></param>
        /// <param name="cutOff"></param>
        /// <param name="breakText"></param>
        /// <returns></returns>
        public static string wordWrapper(string input, int charCount, bool cutOff, string breakText)
        {
            // In cut-off mode the input is sliced every charCount characters, with breakText
            // between slices but not after the last one. For example, "abcdefg" with 3 and "|"
            // gives "abc|def|g".
            StringBuilder builder = new StringBuilder(input.Length + 100);
            int i = 0;
            if (cutOff)
            { 
                while (i < input.Length)
                {
                    // When the remaining text is exactly charCount long, it goes to the else
                    // branch, so no break follows the final slice.
                    if (input.Length > i + charCount)
                    {
                        builder.Append(input.Substring(i, charCount));
                        builder.Append(breakText);
                    }
                    else
                    {
                        builder.Append(input.Substring(i));
                    }
                    i += charCount;
                }
            }
            else
            {
                // In word mode, words are never split, so a word longer than charCount gets a line
                // of its own.
                string[] words = input.Split(' ');
                for (int j = 0; j < words.Length; j++)
                {
                    // i counts each word plus its trailing space. With charCount 10, "aaaa bbbb
                    // cccc" gives 5 and 10, then 15 > 10, so the break goes before "cccc" and i
                    // restarts with the 5 of "cccc ".
                    i += words[j].Length + 1;
                    // The j != 0 check stops a break from being put before the first word.
                    if (j != 0 && i > charCount)
                    {
                        builder.Append(breakText);
                        i = words[j].Length + 1;
                    }
                    builder.Append(words[j] + ' ');
                }
            }
            // TrimEnd removes the space added after the last word. It also removes any trailing
            // whitespace that comes from the input or from breakText.
            return builder.ToString().TrimEnd();
        }
        /// <summary>
        /// XORs each UTF-16 code unit with key, so applying the same key again restores the text.
        /// For example, 'A' (65) with key 1 becomes '@' (64). char.ConvertFromUtf32 throws
        /// ArgumentOutOfRangeException when a result is negative, above 0x10FFFF, or a surrogate
        /// code (0xD800–0xDFFF).
        /// </summary>
        public static string xorString(string text, int key)
        {
            string newstring = string.Empty;
            for (int i = 0; i < text.Length; i++)
            {
                int chr = text[i];
                chr = chr ^ key;
                newstring = newstring + char.ConvertFromUtf32(chr);
            }
            return newstring;
        }
    }
}
