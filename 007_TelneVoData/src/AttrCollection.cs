/*
 * Holds string attributes by key and answers case-insensitive value checks: exact equality,
 * substring containment and regex pattern match. ValueEquals and MatchValuePattern return false
 * for a missing key.
 */
using System.Collections.Generic;
using TelneVo.Library;

namespace TelneVo.Data
{
    public class AttrCollection : StringKeyValuePairCollection<string>
    {
        public AttrCollection(string name, IEnumerable<KeyValuePair<string, string>> initials = null) : base(name, "", initials)
        {
        }

        public bool ValueEquals(string key, string value)
        {
            if (!ContainsKey(key))
            {
                return false;
            }
            return this[key].InsensitivelyEquals(value);
        }

        /// <summary>
        /// Goes straight to the indexer with no ContainsKey test, so a missing key gets whatever
        /// the base collection's indexer does for it.
        /// </summary>
        public bool Contains(string key, string value)
        {
            return this[key].InsensitivelyContains(value);
        }

        public bool MatchValuePattern(string key, string pattern)
        {
            if (!ContainsKey(key))
            {
                return false;
            }
            return this[key].RegexMatchSuccess(pattern, true);
        }
    }
}
