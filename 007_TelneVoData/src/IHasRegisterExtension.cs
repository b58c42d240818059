using System;
using System.Collections.Generic;
using System.Linq;
using IHasRegister = TelneVo.Data.IHasRegister;

using static TelneVo.Library.FamilyRelationsExtension;

namespace TelneVo.Data
{
    /// <summary>
    /// Represens a extension class for IHasRegister.
    /// </summary>
    public static class IHasRegisterExtension
    {
        /// <summary>
        /// Determines whether the associated IHasRegister has register.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        ///   <c>true</c> if the bit has register; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">source.</exception>
        public static bool HasRegister<T>(this T source)
            where T : IHasRegister => (source.Register != null);

        /// <summary>
        /// Determines whether the associated IHasRegister has the specified register.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="register">The register.</param>
        /// <returns>
        ///   <c>true</c> if the source.Register is the specified register; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasRegister<T>(this T source, ProgramData.Register register)
            where T : IHasRegister => source.Register != null && source.Register.Equals(register);

        /// <summary>
        /// Selects the element having the specified register, or the default value if no such element exists;
        /// if more than one element has the specified register, an exception is thrown.
        /// </summary>
        /// <param name="source">The sources.</param>
        /// <param name="register">The register to find.</param>
        /// <returns>
        /// The source having the specified register.
        /// </returns>
        /// <exception cref="ArgumentNullException">sources or register.</exception>
        /// <exception cref="InvalidOperationException">sources has more than one element.</exception>
        public static T HasRegister<T>(this IEnumerable<T> sources, ProgramData.Register register)
            where T : IHasRegister
            => sources.SingleOrDefault(_source => HasRegister(_source, register));

        /// <summary>
        /// Selects the sources whose register is owned
        /// by the specified slave.
        /// </summary>
        /// <param name="sources"></param>
        /// <param name="slave"></param>
        /// <returns>
        /// The <see cref="IEnumerable{T}" />.
        /// </returns>
        public static IEnumerable<T> SelectHavingRegisterOfSlave<T>(this IEnumerable<T> sources, ProgramData.Slave slave)
            where T : IHasRegister => sources.Where(_source => _source.HasRegister() && _source.Register.IsChildOf(slave));

        /// <summary>
        /// Selects the sources whose register has the location.
        /// </summary>
        /// <param name="sources"></param>
        /// <param name="location">The location.</param>
        /// <returns>
        /// The <see cref="IEnumerable{T}" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">source or location</exception>
        public static IEnumerable<T> SelectHavingRegisterLocatedAt<T>(this IEnumerable<T> sources, string location)
            where T : IHasRegister => sources.Where(_source => _source.HasRegister() && _source.Register.LocatesAt(location));

        /// <summary>
        /// Selects the sources whose register has any of the registers.
        /// </summary>
        /// <param name="sources"></param>
        /// <param name="registers">The registers.</param>
        /// <returns>
        /// The <see cref="IEnumerable{T}" />.
        /// </returns>
        /// <exception cref="ArgumentNullException">Any argument is null.
        /// </exception>
        public static IEnumerable<T> SelectHavingRegisterAnyOf<T>(this IEnumerable<T> sources, IEnumerable<ProgramData.Register> registers)
            where T : IHasRegister => sources.Where(_source => registers.Contains(_source.Register));

        /// <summary>
        /// Gets all registers from a sequence of data.
        /// </summary>
        /// <value>
        /// The <see cref="IEnumerable{Register}"/>.
        /// </value>
        public static IEnumerable<ProgramData.Register> Registers<T>(
            this IEnumerable<T> sources)
            where T : IHasRegister
            => sources.Select(_source => _source.Register).Distinct();
    }
}
