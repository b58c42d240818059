/*
 * Flattens a sequence of NakedBitTableLayoutPanel instances into one sequence of all their
 * BitUICells, in source order.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Extensions
{
    public static class BitTableLayoutPanelExtension
    {
        // Extension Methods
        public static IEnumerable<BitUICell> BitUICells(this IEnumerable<NakedBitTableLayoutPanel> sources)
        {
            return sources.SelectMany(_source => _source.BitUICells);
        }
    }
}
