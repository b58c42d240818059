using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace TelneVo.Library
{
    /// <summary>
    /// The data files' small syntax: "key=value" definitions, "name(arg, ...)" functions,
    /// "[...]" arrays, "hi:lo" bit indexes and TRUE/FALSE flags. Brackets of any kind and double
    /// quotes nest; separators count only outside them ("naked").
    /// </summary>
    public static class SyntaxTool
    {
        private static readonly Regex BitIndexRegex = new Regex(@"\[\s*\d+\s*(:\s*\d+\s*)?\]");

        public static string BoolToString(bool value) => value ? "TRUE" : "FALSE";

        /// <summary>
        /// TRUE/YES/ON or a non-zero number give true, FALSE/NO/OFF or zero give false, anything
        /// else gives def; case is ignored.
        /// </summary>
        public static bool StringToBool(string text, bool def)
        {
            if (text.IsNotMeaningful()) return def;
            text = text.Trim().ToUpperInvariant();
            if (text == "TRUE" || text == "YES" || text == "ON") return true;
            if (text == "FALSE" || text == "NO" || text == "OFF") return false;
            return text.TryConvertSignedOrDouble(out double number) ? number != 0 : def;
        }

        public static string TrimArraySymbols(string text) => text.TrimArraySymbols();

        /// <summary>
        /// Splits at the first naked "=" that is not part of "==", "!=", "&lt;=" or "&gt;=". Without one,
        /// key is null and def is the whole text; both come trimmed.
        /// </summary>
        public static bool TryParseDefinition(string text, out string key, out string def)
        {
            key = null;
            def = text == null ? null : text.Trim();
            if (text == null) return false;
            foreach (int i in NakedIndexes(text))
            {
                if (text[i] != '=') continue;
                if (i + 1 < text.Length && text[i + 1] == '=') return false;
                if (i > 0 && "=!<>".IndexOf(text[i - 1]) >= 0) return false;
                key = text.Substring(0, i).Trim();
                def = text.Substring(i + 1).Trim();
                return true;
            }
            return false;
        }

        /// <summary>
        /// "name(a, b)" gives name and the raw, trimmed arguments split at naked commas.
        /// </summary>
        public static bool TryParseFunction(string text, out string name, out object[] args)
        {
            name = null;
            args = new object[0];
            var match = text == null ? Match.Empty : Regex.Match(text, @"^\s*(?<NAME>[A-Za-z_]\w*)\s*(?<ARGS>\(.*\))\s*$", RegexOptions.Singleline);
            if (!match.Success || !IsEnclosed(match.Groups["ARGS"].Value, '(', ')')) return false;
            name = match.Groups["NAME"].Value;
            var inner = match.Groups["ARGS"].Value;
            args = inner.Substring(1, inner.Length - 2).NakedSplitByComma(StringExtension.NakedSplitOptions.IgnoreWhiteSpaces);
            return true;
        }

        public static bool TryParseDouble(string text, out double value) => text.TryConvertSignedOrDouble(out value);

        /// <summary>
        /// "7:4" or "[7:4]" gives lsb 4 and length 4; "3" or "[3]" gives lsb 3 and length 1.
        /// </summary>
        public static bool TryParseBitIndex(string text, ref int lsb, ref int length)
        {
            if (text.IsNotMeaningful()) return false;
            var parts = text.Trim().TrimArraySymbols().Split(':');
            if (parts.Length > 2 || !parts[0].TryConvertSigned(out int hi)) return false;
            int lo = hi;
            if (parts.Length == 2 && !parts[1].TryConvertSigned(out lo)) return false;
            if (hi < 0 || lo < 0) return false;
            lsb = Math.Min(hi, lo);
            length = Math.Abs(hi - lo) + 1;
            return true;
        }

        /// <summary>
        /// Drops bit indexes such as "[7:4]" from a bit name cell.
        /// </summary>
        public static string RemoveBitIndex(string text) => text == null ? null : BitIndexRegex.Replace(text, string.Empty);

        public static string HexStringPrefixed0x(int value, int bits) => "0x" + value.HexString(bits);

        public static string BinStringPrefixed0b(int value, int bits) => "0b" + value.BinaryString(bits);

        /// <summary>
        /// Hex bytes, perLine to a line, separated by spaces.
        /// </summary>
        public static IEnumerable<string> ByteArrayToStrings(IEnumerable<byte> bytes, int perLine)
        {
            var array = bytes.ToArray();
            for (int i = 0; i < array.Length; i += perLine)
                yield return string.Join(" ", array.Skip(i).Take(perLine).Select(_b => _b.ToString("X2")));
        }

        /// <summary>
        /// "*" stands for any text and "?" for one character.
        /// </summary>
        public static bool WildcardMatch(string input, string pattern, bool ignoreCase, bool wholeText)
        {
            if (input == null || pattern == null) return false;
            var regex = Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".");
            if (wholeText) regex = "^" + regex + "$";
            return Regex.IsMatch(input, regex, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }

        public static string DoubleToString(double value) => value.DoubleToString(null);

        /// <summary>
        /// The indexes of the characters outside brackets and double quotes.
        /// </summary>
        internal static IEnumerable<int> NakedIndexes(string text)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '"') quoted = !quoted;
                else if (!quoted && "([{".IndexOf(c) >= 0) depth++;
                else if (!quoted && ")]}".IndexOf(c) >= 0) depth = Math.Max(0, depth - 1);
                else if (!quoted && depth == 0) yield return i;
            }
        }

        /// <summary>
        /// True when text starts with open and ends with the close that matches it.
        /// </summary>
        internal static bool IsEnclosed(string text, char open, char close)
        {
            if (text.Length < 2 || text[0] != open || text[text.Length - 1] != close) return false;
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length - 1; i++)
            {
                char c = text[i];
                if (c == '"') quoted = !quoted;
                else if (!quoted && "([{".IndexOf(c) >= 0) depth++;
                else if (!quoted && ")]}".IndexOf(c) >= 0 && --depth == 0) return false;
            }
            return true;
        }
    }
}
