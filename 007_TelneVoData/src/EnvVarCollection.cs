/*
 * A named collection of object values keyed by string, optionally seeded with initial pairs.
 */
using System.Collections.Generic;

namespace TelneVo.Data
{
    public class EnvVarCollection : StringKeyValuePairCollection<object>
    {
        public EnvVarCollection(string name, IEnumerable<KeyValuePair<string, object>> initials = null)
            : base(name, null, initials) { }
    }
}
