/*
 * Adds the set of same-kind elements sharing a container, typed by the self-referencing parameter
 * T so registers list registers and bits list bits.
 */
using System.Collections.Generic;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public partial class ProgramData
    {
        public abstract class DeviceElement<T> : DeviceElement, IHasSiblings<T>
            where T : DeviceElement<T>
        {
            #region Instance Property

            public abstract IEnumerable<T> Siblings
            {
                get;
            }
            #endregion Instance Property
        }
    }
}
