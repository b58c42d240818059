using System;
using System.Collections.Generic;
using System.Linq;
using IHasBit = TelneVo.Data.IHasBit;

using static TelneVo.Library.FamilyRelationsExtension;

namespace TelneVo.Data
{
    /// <summary>
    /// Represens a extension class for IHasBit.
    /// </summary>
    public static class IHasBitExtension
    {
        /// <summary>
        /// Determines whether the associated IHasBit has bit.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        ///   <c>true</c> if the source.Bit is not null; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">source.</exception>
        public static bool HasBit<T>(this T source)
            where T : IHasBit => (source.Bit != null);

        /// <summary>
        /// Determines whether the associated IHasBit has the specified bit.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="bit">The bit to find from the source.</param>
        /// <returns>
        ///   <c>true</c> if the source.Bit has the specified bit; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">source.</exception>
        /// <exception cref="ArgumentNullException">bit.</exception>
        public static bool HasBit<T>(this T source, ProgramData.Bit bit)
            where T : IHasBit
            => source.HasBit() && source.Bit.Equals(bit);

        /// <summary>
        /// Selects the element having the specified bit, or the default value if no such element exists;
        /// if more than one element has the specified bit, an exception is thrown.
        /// </summary>
        /// <param name="sources">The sources.</param>
        /// <param name="bit">The bit to find from the sources.</param>
        /// <returns>
        /// The source having the specified bit.
        /// </returns>
        /// <exception cref="ArgumentNullException">sources or bit.</exception>
        /// <exception cref="InvalidOperationException">sources has more than one element.</exception>
        public static T HasBit<T>(this IEnumerable<T> sources, ProgramData.Bit bit)
            where T : IHasBit
            => sources.SingleOrDefault(_source => _source.HasBit(bit));


        /// <summary>
        /// Gets the sources whose bit is owned by the specified register.
        /// </summary>
        /// <param name="sources">The sources.</param>
        /// <param name="register">The register.</param>
        /// <returns>
        /// The <see cref="IEnumerable{T}" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">sources or register.</exception>
        public static IEnumerable<T> HasBit<T>(
            this IEnumerable<T> sources,
            ProgramData.Register register
            )
            where T : IHasBit
            => sources.Where(_source => _source.HasBit() && _source.Bit.IsChildOf(register));

        /// <summary>
        /// Gets the sources whose bit is owned by the specified registers.
        /// </summary>
        /// <param name="sources">The sources.</param>
        /// <param name="registers">The registers.</param>
        /// <returns>
        /// The <see cref="IEnumerable{T}" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">sources or register.</exception>
        public static IEnumerable<T> HasBit<T>(
            this IEnumerable<T> sources,
            IEnumerable<ProgramData.Register> registers
            )
            where T : IHasBit
            => sources.Where(_source => _source.HasBit() && _source.Bit.IsChildOfAny(registers));

        /// <summary>
        /// Gets all bits from a sequence of data.
        /// </summary>
        /// <value>
        /// The <see cref="IEnumerable{Bit}" />.
        /// </value>
        public static IEnumerable<ProgramData.Bit> Bits<T>(
            this IEnumerable<T> sources)
            where T : IHasBit
            => sources.Select(_source => _source.Bit).Distinct();
    }
}
