using System;
using System.Windows.Forms;

namespace TelneVo.Extensions
{
    /// <summary>
    /// Grid of registers in the register explorer.
    /// </summary>
    public class RegisterGridView : DataGridView
    {
        /// <summary>
        /// Keys of the items of its context menu (RegisterGridViewContextMenu).
        /// </summary>
        [Flags]
        public enum ContextMenuKey
        {
            None = 0,
            Read = 0x01,
            Write = 0x02,
            Reset = 0x04,
        }
    }
}
