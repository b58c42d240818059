using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Data
{
    /// <summary>
    /// Represents a extension class for IHasRegisterBit.
    /// </summary>
    public static class IHasRegisterBitExtension
    {
        /// <summary>
        /// Gets all registers or bits from a sequence of data.
        /// </summary>
        /// <value>
        /// The <see cref="IEnumerable{IHasRegisterBit}"/>.
        /// </value>
        public static IEnumerable<IRegisterOrBit> RegistersAndBits<T>(
            this IEnumerable<T> sources)
            where T : IHasRegisterOrBit
        {
            // The selector runs lazily on each enumeration, unlike Bits and Registers it keeps
            // duplicates, and a null source throws only when reached.
            return sources.Select(_source => _source.RegisterOrBit);
        }
    }
}
