/*
 * Collects the names and values of the given items' children into a string-indexed dictionary.
 * ToDictionary throws if two children share a name.
 */
using System.Collections.Generic;
using System.Linq;
using TelneVo.Library;

namespace TelneVo.Data
{
    public class ExtUIDataHeader : Library.RestrictedStringIndexedDictionaryType<string>
    {
        public ExtUIDataHeader(IEnumerable<ExtUIDataItem> extUIDataItems) : base(true)
        {
            _add(extUIDataItems.Children().ToDictionary(_item => _item.Name, _item => _item.Value));
        }
    }
}
