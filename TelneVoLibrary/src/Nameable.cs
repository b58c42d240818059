/*
 * Parses "name=value" entries and picks items out of sequences by their name. NameableValue splits
 * one expression with SyntaxTool.TryParseDefinition; ParseCommaed first cuts a comma list into
 * expressions, and CommaedToDictionary hands the parsed values to NamedToDictionary.
 * NameableExtension's filters work on any INameable and compare names through InsensitivelyEquals,
 * InsensitivelyPrefixed or a regex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Library
{
    public interface INameable
    {
        string Name { get; }
    }

    /// <summary>
    /// One "name=value" entry; an entry without "=" has no name and the whole text as value.
    /// </summary>
    public class NameableValue : INameable
    {
        public string Name { get; private set; }
        public string Value { get; private set; }
        public bool HasName => Name.IsMeaningful();

        public NameableValue(string expr)
        {
            // Name and value are taken as TryParseDefinition leaves its out arguments, whatever it
            // returns.
            SyntaxTool.TryParseDefinition(expr, out string name, out string value);
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Rebuilds the entry text: "a=1" gives back "a=1", while an unnamed "x" gives just "x".
        /// </summary>
        public override string ToString() => HasName ? Name + "=" + Value : Value;

        /// <summary>
        /// Blank expressions are skipped, and ToArray builds each NameableValue once instead of
        /// again on every enumeration.
        /// </summary>
        public static IEnumerable<NameableValue> Parse(IEnumerable<string> exprs)
            => exprs.Where(_expr => _expr.IsMeaningful()).Select(_expr => new NameableValue(_expr)).ToArray();

        /// <summary>
        /// Splits at the commas outside brackets and quotes; blank entries are dropped.
        /// </summary>
        public static IEnumerable<NameableValue> ParseCommaed(string expr)
            => Parse(expr.NakedSplitByComma(StringExtension.NakedSplitOptions.IgnoreWhiteSpaces));

        /// <summary>
        /// The named entries, keyed without case; a later entry replaces an earlier one.
        /// </summary>
        public static IDictionary<string, string> CommaedToDictionary(string expr)
            => ParseCommaed(expr).NamedToDictionary();
    }

    public static class NameableExtension
    {
        public static bool HasName(this INameable source) => source.Name.IsMeaningful();

        public static bool MatchName(this INameable source, string name) => source.Name.InsensitivelyEquals(name);

        /// <summary>
        /// A null name never matches, so RegexMatchSuccess is never given one.
        /// </summary>
        public static bool MatchNamePattern(this INameable source, string pattern)
            => source.Name != null && source.Name.RegexMatchSuccess(pattern, true);

        public static IEnumerable<T> Named<T>(this IEnumerable<T> sources) where T : INameable
            => sources.Where(_source => _source.HasName());

        /// <summary>
        /// An item is kept when it matches any of the names; with no names nothing is kept.
        /// </summary>
        public static IEnumerable<T> Named<T>(this IEnumerable<T> sources, params string[] names) where T : INameable
            => sources.Where(_source => names.Any(_name => _source.MatchName(_name)));

        public static IEnumerable<T> NoNamed<T>(this IEnumerable<T> sources) where T : INameable
            => sources.Where(_source => !_source.HasName());

        /// <summary>
        /// Default when none has the name; throws when several have it.
        /// </summary>
        public static T NamedSingle<T>(this IEnumerable<T> sources, string name) where T : INameable
            => sources.SingleOrDefault(_source => _source.MatchName(name));

        /// <summary>
        /// Items are tested in order and the input is not re-sorted.
        /// </summary>
        public static IEnumerable<T> NamedStartsWith<T>(this IEnumerable<T> sources, string prefix) where T : INameable
            => sources.Where(_source => _source.Name.InsensitivelyPrefixed(prefix));

        public static IDictionary<string, string> NamedToDictionary(this IEnumerable<NameableValue> sources)
        {
            var dictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // The indexer, unlike Add, lets a repeated name overwrite: "a=1,A=2" leaves one key,
            // still spelled "a", holding "2".
            foreach (var source in sources.Named()) dictionary[source.Name] = source.Value;
            return dictionary;
        }

        /// <summary>
        /// Forwards to NameableValue.ParseCommaed so any string can be parsed in call-chain style.
        /// </summary>
        public static IEnumerable<NameableValue> ParseCommaed(this string expr) => NameableValue.ParseCommaed(expr);

        public static IDictionary<string, string> CommaedToDictionary(this string expr) => NameableValue.CommaedToDictionary(expr);
    }
}
