/*
 * Flattens the bit collections of many sources into one sequence, dropping duplicate bits by their
 * equality.
 */
using TelneVo.Library;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Data
{
    public static class IHasBitCollectionExtension
    {
        public static IEnumerable<ProgramData.Bit> CollectBits<T>(this IEnumerable<T> sources) where T : IHasBitCollection
            => sources.SelectMany(_source => _source.Bits).Distinct();
    }
}
