/*
 * Extension helpers that test, convert, trim, rewrite and split the text of the data files. Every
 * integer conversion goes through tryConvertInt64, which reads decimal, "0x" hex or "0b" binary
 * into a long capped at 32 bits; the signed and unsigned conversions differ only in the range they
 * then accept, and TryConvertSignedOrDouble falls back to invariant-culture double parsing.
 * Bracket and quote awareness comes from SyntaxTool: IsEnclosed decides the array test and the
 * enclosure trimming, and NakedIndexes feeds nakedSplit so that separators inside brackets or
 * double quotes are skipped. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TelneVo.Library
{
    public static class StringExtension
    {
        /// <summary>
        /// Read with HasFlag in NakedSplitByComma, so None leaves entries untrimmed and keeps blank
        /// ones.
        /// </summary>
        public enum NakedSplitOptions
        {
            None = 0,
            /// <summary>Entries are trimmed and blank ones dropped.</summary>
            IgnoreWhiteSpaces = 1,
        }

        #region Tests
        public static bool IsMeaningful(this string text) => !string.IsNullOrWhiteSpace(text);
        public static bool IsNotMeaningful(this string text) => string.IsNullOrWhiteSpace(text);
        /// <summary>
        /// Two nulls count as equal; a null and any string do not.
        /// </summary>
        public static bool InsensitivelyEquals(this string text, string other) => string.Equals(text, other, StringComparison.OrdinalIgnoreCase);
        public static bool InsensitivelyNotEquals(this string text, string other) => !text.InsensitivelyEquals(other);
        public static bool SensitivelyEquals(this string text, string other) => string.Equals(text, other, StringComparison.Ordinal);
        /// <summary>
        /// A null on either side gives false instead of throwing, and an empty part is found in any
        /// non-null text.
        /// </summary>
        public static bool InsensitivelyContains(this string text, string part)
            => text != null && part != null && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        public static bool InsensitivelyPrefixed(this string text, string prefix)
            => text != null && prefix != null && text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        public static bool InsensitivelyPostfixed(this string text, string postfix)
            => text != null && postfix != null && text.EndsWith(postfix, StringComparison.OrdinalIgnoreCase);
        /// <summary>
        /// The length check keeps start and end from overlapping, so "ab" is not between "ab" and
        /// "b" even though it starts and ends with them.
        /// </summary>
        public static bool BetweenStartAndEnd(this string text, string start, string end)
            => text != null && text.Length >= start.Length + end.Length && text.StartsWith(start, StringComparison.Ordinal) && text.EndsWith(end, StringComparison.Ordinal);
        /// <summary>
        /// Outer whitespace is ignored, and "[a][b]" gives false because its first "[" closes
        /// before the end.
        /// </summary>
        public static bool BetweenArraySymbols(this string text) => text != null && SyntaxTool.IsEnclosed(text.Trim(), '[', ']');
        #endregion

        #region Regex
        /// <summary>
        /// A null text is matched as an empty string, so Success then tells whether the pattern
        /// accepts empty text.
        /// </summary>
        public static Match RegexMatch(this string text, string pattern, bool ignoreCase = false)
            => Regex.Match(text ?? string.Empty, pattern, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        public static bool RegexMatchSuccess(this string text, string pattern, bool ignoreCase = false) => text.RegexMatch(pattern, ignoreCase).Success;
        public static string RegexReplace(this string text, string pattern, string replacement, bool ignoreCase = false)
            => Regex.Replace(text, pattern, replacement, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        /// <summary>
        /// A pattern that matches exactly this text, escaped or taken as a pattern itself.
        /// </summary>
        public static string GetPatternLineMatching(this string text, bool escape) => "^" + (escape ? Regex.Escape(text) : text) + "$";
        #endregion

        #region Conversions
        /// <summary>
        /// Decimal, "0x" hex or "0b" binary, with an optional sign; hex and binary take up to 32 bits,
        /// so "0xFFFFFFFF" gives -1.
        /// </summary>
        public static bool TryConvertSigned(this string text, out int value)
        {
            // Set before any return so that every failing path leaves zero.
            value = 0;
            // The accepted window runs from int.MinValue to uint.MaxValue, so "-2147483648" and
            // the whole unsigned 32-bit range pass, and anything wider fails.
            if (!tryConvertInt64(text, out long number) || number < int.MinValue || number > uint.MaxValue) return false;
            // unchecked keeps values above int.MaxValue as their bit pattern: "3000000000" gives
            // -1294967296.
            value = unchecked((int)number);
            return true;
        }

        public static bool TryConvertUnsigned(this string text, out uint value)
        {
            value = 0;
            // Negative numbers fail, except "-0", which yields zero.
            if (!tryConvertInt64(text, out long number) || number < 0 || number > uint.MaxValue) return false;
            value = (uint)number;
            return true;
        }

        public static bool TryConvertDouble(this string text, out double value)
            => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        public static bool TryConvertSignedOrDouble(this string text, out double value)
        {
            // Integer syntax is tried first so that hex and binary also work here; "1.5" or "2e3"
            // fall through to the double parse.
            if (text.TryConvertSigned(out int number)) { value = number; return true; }
            return text.TryConvertDouble(out value);
        }

        /// <summary>
        /// Throws the FormatException built by notANumber when the text is not a number.
        /// </summary>
        public static int ConvertSigned(this string text)
            => text.TryConvertSigned(out int value) ? value : throw notANumber(text);
        public static uint ConvertUnsigned(this string text)
            => text.TryConvertUnsigned(out uint value) ? value : throw notANumber(text);
        public static double ConvertSignedOrDouble(this string text)
            => text.TryConvertSignedOrDouble(out double value) ? value : throw notANumber(text);

        public static bool StringToBool(this string text, bool def = false) => SyntaxTool.StringToBool(text, def);
        public static bool TryParse<TEnum>(this string text, out TEnum value) where TEnum : struct => EnumTool.TryParse(text, out value);

        /// <summary>
        /// Numbers compare by value, other text by ordinal order ignoring case.
        /// </summary>
        public static int NumericCompareTo(this string text, string other)
        {
            // Numeric order applies only when both sides are numbers: "10" against "9" is
            // positive, but "10" against "9a" falls to the text comparison and is negative, since
            // '1' sorts before '9'.
            if (text.TryConvertSignedOrDouble(out double x) && other.TryConvertSignedOrDouble(out double y)) return x.CompareTo(y);
            return string.Compare(text, other, StringComparison.OrdinalIgnoreCase);
        }

        private static bool tryConvertInt64(string text, out long number)
        {
            number = 0;
            // Null, empty or blank text fails here, before digits[0] is read.
            if (text.IsNotMeaningful()) return false;
            var digits = text.Trim();
            // One sign may lead and spaces may follow it, so "- 12" parses as -12; a second sign
            // makes the digit parse fail.
            bool negative = digits[0] == '-';
            if (negative || digits[0] == '+') digits = digits.Substring(1).TrimStart();
            bool ok;
            ulong bits = 0;
            // All three syntaxes share the bound uint.MaxValue: hex digits after "0x", binary
            // digits after "0b", where the length limit of 66 keeps Convert.ToUInt64 to at most 64
            // digits, and plain decimal digits with no sign, point or spaces.
            if (digits.InsensitivelyPrefixed("0x"))
                ok = ulong.TryParse(digits.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bits) && bits <= uint.MaxValue;
            else if (digits.InsensitivelyPrefixed("0b"))
                ok = digits.Length > 2 && digits.Length <= 66 && digits.Skip(2).All(_c => _c == '0' || _c == '1')
                    && (bits = Convert.ToUInt64(digits.Substring(2), 2)) <= uint.MaxValue;
            else ok = ulong.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out bits) && bits <= uint.MaxValue;
            // The sign is applied after the 32-bit check, so "-0xFFFFFFFF" becomes -4294967295 and
            // is then turned down by TryConvertSigned's lower bound.
            number = negative ? -(long)bits : (long)bits;
            return ok;
        }

        private static FormatException notANumber(string text) => Exceptions.New<FormatException>("\"{0}\" is not a number.", text);
        #endregion

        #region Trimming and enclosing
        /// <summary>
        /// Only one pair is removed: "[[1]]" gives "[1]".
        /// </summary>
        public static string TrimArraySymbols(this string text) => trimEnclosure(text, '[', ']', false);
        public static string TrimBraces(this string text) => trimEnclosure(text, '{', '}', false);
        /// <summary>
        /// Removes every pair of parentheses around the whole text, as in "((a))".
        /// </summary>
        public static string TrimParenthesises(this string text) => trimEnclosure(text, '(', ')', true);
        public static string TrimDoubleQutoes(this string text)
        {
            // Escaped quotes are not looked at; a text that is not quoted once trimmed comes back
            // as given, and a quoted one loses only its outer quotes, so "x" with spaces around it
            // gives x.
            var trimmed = text == null ? null : text.Trim();
            return trimmed != null && trimmed.Length >= 2 && trimmed[0] == '"' && trimmed[trimmed.Length - 1] == '"'
                ? trimmed.Substring(1, trimmed.Length - 2) : text;
        }
        public static string TrimStartAndEnd(this string text, string start, string end)
            => text.BetweenStartAndEnd(start, end) ? text.Substring(start.Length, text.Length - start.Length - end.Length) : text;
        public static string EncloseWithArraySymbols(this string text) => "[" + text + "]";
        public static string EncloseDoubleQutoes(this string text) => "\"" + text + "\"";
        public static string EncloseWithParenthesises(this string text) => "(" + text + ")";

        /// <summary>
        /// Text whose trimmed form is not enclosed comes back untouched, outer spaces included;
        /// when it is enclosed, the inner part is returned untrimmed, so " [ a ] " gives " a ".
        /// </summary>
        private static string trimEnclosure(string text, char open, char close, bool repeat)
        {
            if (text == null) return null;
            var trimmed = text.Trim();
            if (!SyntaxTool.IsEnclosed(trimmed, open, close)) return text;
            trimmed = trimmed.Substring(1, trimmed.Length - 2);
            // Each round trims again before testing, so " ( (a) ) " gives " (a) " and then "a".
            return repeat ? trimEnclosure(trimmed, open, close, true) : trimmed;
        }
        #endregion

        #region Text edits
        /// <summary>
        /// Every CR and LF is dropped, so lines are joined with nothing between them.
        /// </summary>
        public static string RemoveNewLine(this string text) => text?.Replace("\r", string.Empty).Replace("\n", string.Empty);
        /// <summary>
        /// Every line break, "\r\n", "\r" or "\n", becomes Environment.NewLine.
        /// </summary>
        public static string ReplaceNewLine(this string text) => text == null ? null : Regex.Replace(text, "\r\n|\r|\n", Environment.NewLine);
        /// <summary>
        /// "\r\n" comes first in the alternation, so a CR LF pair becomes one replacement character
        /// instead of two.
        /// </summary>
        public static string ReplaceNewLine(this string text, char replacement) => text == null ? null : Regex.Replace(text, "\r\n|\r|\n", replacement.ToString());
        public static string ReplaceWithEmpty(this string text, string part) => text.Replace(part, string.Empty);
        /// <summary>
        /// Substring throws ArgumentOutOfRangeException when count is negative or longer than the
        /// text; RemoveHead below behaves the same way.
        /// </summary>
        public static string RemoveTail(this string text, int count) => text.Substring(0, text.Length - count);
        public static string RemoveHead(this string text, int count) => text.Substring(count);
        /// <summary>
        /// Only the first character changes, and only if it has an upper-case form; " abc" comes
        /// back as it is.
        /// </summary>
        public static string FirstCharToUpper(this string text)
            => text.IsNotMeaningful() ? text : char.ToUpperInvariant(text[0]) + text.Substring(1);
        public static string Format(this string format, params object[] args) => MyString.Format(format, args);
        public static string Append(this string text, string tail) => text + tail;

        /// <summary>
        /// Turns escapes written in data text (\n, \r, \t, \", \', \\) into their characters;
        /// other backslashes stay.
        /// </summary>
        public static string VerbatimToRegular(this string text)
            => text == null ? null : Regex.Replace(text, @"\\([nrt""'\\])", _m =>
            {
                // Quote and backslash escapes reach default and yield the character itself.
                // Matches are taken left to right without overlap, so backslash, backslash, n
                // becomes one backslash followed by a plain n.
                switch (_m.Groups[1].Value[0])
                {
                    case 'n': return "\n";
                    case 'r': return "\r";
                    case 't': return "\t";
                    default: return _m.Groups[1].Value;
                }
            });

        /// <summary>
        /// Hands each word (letters, digits, "_" and "$") to evaluate and puts the results in its
        /// place; text in double quotes is left alone unless evaluateInQuotes.
        /// </summary>
        public static string EvaluatePurifiedWords(this string text, Func<string, string> evaluate, bool evaluateInQuotes)
        {
            var sb = new StringBuilder();
            bool quoted = false;
            // Each token is either a run of word characters and "$", or one other character, so
            // "+=" makes two tokens and spaces pass one by one.
            foreach (Match match in Regex.Matches(text, @"[\w$]+|[^\w$]"))
            {
                // A quote token flips quoted before the append, and the quote itself is copied
                // unchanged.
                if (match.Value == "\"") quoted = !quoted;
                // With an upper-casing evaluate and evaluateInQuotes false, a+"b" gives A+"b".
                sb.Append(match.Value[0] == '"' || (quoted && !evaluateInQuotes) || !Regex.IsMatch(match.Value, @"^[\w$]+$")
                    ? match.Value : evaluate(match.Value));
            }
            return sb.ToString();
        }
        #endregion

        #region Splitting
        /// <summary>
        /// Entries are not trimmed, so "a, ,b" keeps " " as an entry.
        /// </summary>
        public static string[] EmptyRemovedSplit(this string text, char separator) => text.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>
        /// Splits at the commas, each entry trimmed; removeEmpty drops the blank ones. A blank text
        /// gives no entry.
        /// </summary>
        public static string[] SplitByComma(this string text, bool removeEmpty)
            => text.IsNotMeaningful() ? new string[0] : text.Split(',').Select(_s => _s.Trim()).Where(_s => !removeEmpty || _s.Length > 0).ToArray();

        /// <summary>
        /// Splits at the separators outside brackets and double quotes; entries are trimmed. A
        /// blank text gives no entry.
        /// </summary>
        public static string[] NakedSplit(this string text, string separator)
            => nakedSplit(text, separator).Select(_s => _s.Trim()).ToArray();

        /// <summary>
        /// Unlike NakedSplit, None returns the entries exactly as cut, spaces and empty entries
        /// included: "a, (b,c)" gives "a" and " (b,c)".
        /// </summary>
        public static string[] NakedSplitByComma(this string text, NakedSplitOptions options = NakedSplitOptions.None)
        {
            // nakedSplit is lazy; the split runs only when ToArray enumerates it.
            var entries = nakedSplit(text, ",");
            if (options.HasFlag(NakedSplitOptions.IgnoreWhiteSpaces))
                entries = entries.Select(_s => _s.Trim()).Where(_s => _s.Length > 0);
            return entries.ToArray();
        }

        public static bool TryParseDefinition(this string text, out string key, out string def) => SyntaxTool.TryParseDefinition(text, out key, out def);

        private static IEnumerable<string> nakedSplit(string text, string separator)
        {
            // Blank text yields nothing; otherwise there is always at least one entry, and "a,"
            // gives "a" and "".
            if (text.IsNotMeaningful()) yield break;
            int start = 0;
            foreach (int i in SyntaxTool.NakedIndexes(text))
            {
                // Only the separator's first character needs to be naked. i < start skips indexes
                // inside a separator already consumed: with ";;", "a;;;b" gives "a" and ";b", not
                // a second split at the overlapping pair.
                if (i < start || string.CompareOrdinal(text, i, separator, 0, separator.Length) != 0) continue;
                yield return text.Substring(start, i - start);
                start = i + separator.Length;
            }
            // The text after the last separator is the final entry, and it is empty when the text
            // ends with a separator.
            yield return text.Substring(start);
        }
        #endregion
    }
}
