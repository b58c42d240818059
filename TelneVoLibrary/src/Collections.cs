/*
 * A string- or generic-keyed dictionary whose changes only derived classes can make: the base
 * stores the items with a chosen comparer and reads a missing or null key as a fixed default
 * instead of throwing. The string variant picks ordinal comparison with or without case and adds
 * regex key search. The public variant exposes setting and removing, and maps IDictionary onto the
 * same protected helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TelneVo.Library
{
    /// <summary>
    /// A dictionary that only its subclasses can fill; a missing key reads as the default value.
    /// </summary>
    public class RestrictedDictionaryType<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        /// <summary>
        /// The comparer given to the constructor decides which keys count as equal.
        /// </summary>
        private readonly Dictionary<TKey, TValue> m_Items;
        /// <summary>
        /// Returned by the indexer for any key not present.
        /// </summary>
        private readonly TValue m_DefaultValue;

        public ICollection<TKey> Keys => m_Items.Keys;
        public ICollection<TValue> Values => m_Items.Values;
        public int Count => m_Items.Count;

        protected RestrictedDictionaryType(IEqualityComparer<TKey> comparer, TValue defVal, IEnumerable<KeyValuePair<TKey, TValue>> initials)
        {
            m_Items = new Dictionary<TKey, TValue>(comparer);
            m_DefaultValue = defVal;
            // Goes through Dictionary.Add, so two initial keys equal under the comparer throw
            // ArgumentException.
            if (initials != null) _add(initials);
        }

        /// <summary>
        /// The null check comes first because Dictionary.TryGetValue throws ArgumentNullException
        /// on a null key.
        /// </summary>
        public virtual TValue this[TKey key] => key != null && m_Items.TryGetValue(key, out TValue value) ? value : m_DefaultValue;

        public bool ContainsKey(TKey key) => key != null && m_Items.ContainsKey(key);

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => m_Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Throws when the key already exists; _set overwrites instead.
        /// </summary>
        protected void _add(TKey key, TValue value) => m_Items.Add(key, value);
        protected void _add(IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            foreach (var item in items) m_Items.Add(item.Key, item.Value);
        }
        protected void _set(TKey key, TValue value) => m_Items[key] = value;
        protected bool _remove(TKey key) => key != null && m_Items.Remove(key);
        protected void _clear() => m_Items.Clear();
        protected bool _tryGetValue(TKey key, out TValue value)
        {
            // Assigned first so a null key, which skips TryGetValue, still returns the type's
            // default.
            value = default(TValue);
            return key != null && m_Items.TryGetValue(key, out value);
        }
    }

    /// <summary>
    /// String keys, compared with or without case; patterns are regular expressions.
    /// </summary>
    public class RestrictedStringIndexedDictionaryType<T> : RestrictedDictionaryType<string, T>
    {
        private readonly bool m_IgnoreCase;

        /// <summary>
        /// With ignoreCase true, "Type" and "TYPE" are one key.
        /// </summary>
        public RestrictedStringIndexedDictionaryType(bool ignoreCase)
            : this(ignoreCase, default(T), null) { }

        public RestrictedStringIndexedDictionaryType(bool ignoreCase, T defVal)
            : this(ignoreCase, defVal, null) { }

        public RestrictedStringIndexedDictionaryType(bool ignoreCase, T defVal, IEnumerable<KeyValuePair<string, T>> initials)
            : base(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal, defVal, initials)
        {
            m_IgnoreCase = ignoreCase;
        }

        public override T this[string key] => base[key];

        /// <summary>
        /// The pattern is matched with the dictionary's own case setting; ToArray snapshots the
        /// keys so later changes do not alter the result.
        /// </summary>
        protected IEnumerable<string> _searchkeys(string pattern)
            => Keys.Where(_key => _key.RegexMatchSuccess(pattern, m_IgnoreCase)).ToArray();

        protected IEnumerable<T> _filter(string pattern)
            => _searchkeys(pattern).Select(_key => base[_key]).ToArray();
    }

    /// <summary>
    /// The same dictionary open to every caller.
    /// </summary>
    public class PublicStringIndexedDictionaryType<T> : RestrictedStringIndexedDictionaryType<T>, IDictionary<string, T>
    {
        /// <summary>
        /// Case-sensitive and with default(T) for missing keys.
        /// </summary>
        public PublicStringIndexedDictionaryType() : this(false) { }
        public PublicStringIndexedDictionaryType(bool ignoreCase) : base(ignoreCase) { }
        public PublicStringIndexedDictionaryType(bool ignoreCase, T defVal) : base(ignoreCase, defVal) { }
        public PublicStringIndexedDictionaryType(bool ignoreCase, T defVal, IEnumerable<KeyValuePair<string, T>> initials)
            : base(ignoreCase, defVal, initials) { }

        /// <summary>
        /// Without overwrite an existing key keeps its value.
        /// </summary>
        public void SetValue(string key, T value, bool overwrite = true)
        {
            // With overwrite false an existing key is left alone, e.g. SetValue("A", 2, false)
            // after "A" = 1 keeps 1.
            if (overwrite || !ContainsKey(key)) _set(key, value);
        }

        public void SetValues(IEnumerable<KeyValuePair<string, T>> items, bool overwrite = true)
        {
            // A null sequence changes nothing.
            if (items == null) return;
            foreach (var item in items) SetValue(item.Key, item.Value, overwrite);
        }

        public bool RemoveKey(string key) => _remove(key);

        public void Clear() => _clear();

        #region IDictionary<string, T>
        /// <summary>
        /// Unlike the usual IDictionary, reading a missing key returns the default rather than
        /// throwing, and setting always overwrites.
        /// </summary>
        T IDictionary<string, T>.this[string key] { get => this[key]; set => SetValue(key, value); }
        /// <summary>
        /// Throws on an existing key, unlike the indexer.
        /// </summary>
        void IDictionary<string, T>.Add(string key, T value) => _add(key, value);
        bool IDictionary<string, T>.Remove(string key) => _remove(key);
        bool IDictionary<string, T>.TryGetValue(string key, out T value) => _tryGetValue(key, out value);
        bool ICollection<KeyValuePair<string, T>>.IsReadOnly => false;
        void ICollection<KeyValuePair<string, T>>.Add(KeyValuePair<string, T> item) => _add(item.Key, item.Value);
        /// <summary>
        /// Needs the key present and its value equal under EqualityComparer&lt;T&gt;.Default.
        /// </summary>
        bool ICollection<KeyValuePair<string, T>>.Contains(KeyValuePair<string, T> item)
            => _tryGetValue(item.Key, out T value) && EqualityComparer<T>.Default.Equals(value, item.Value);
        void ICollection<KeyValuePair<string, T>>.CopyTo(KeyValuePair<string, T>[] array, int index)
            => this.ToArray().CopyTo(array, index);
        /// <summary>
        /// Removes the key only when its stored value matches too.
        /// </summary>
        bool ICollection<KeyValuePair<string, T>>.Remove(KeyValuePair<string, T> item)
            => ((ICollection<KeyValuePair<string, T>>)this).Contains(item) && _remove(item.Key);
        #endregion
    }
}
