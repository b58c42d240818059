/*
 * Sets the value-override flag on every element of a sequence to the same value; a null sequence
 * is ignored.
 */
using System.Collections.Generic;

namespace TelneVo.Data
{
    public static class ValueOverridableExtension
    {
        public static void SetValueOvr(this IEnumerable<IValueOverridable> sources, bool ovr)
        {
            if (sources == null) return;
            foreach (var source in sources)
            {
                source.IsValueOvr = ovr;
            }
        }
    }
}
