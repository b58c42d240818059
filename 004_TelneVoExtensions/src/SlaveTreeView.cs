using System;
using System.Windows.Forms;

namespace TelneVo.Extensions
{
    /// <summary>
    /// Tree of slaves and their registers in the register explorer.
    /// </summary>
    public class SlaveTreeView : TreeView
    {
        /// <summary>
        /// Keys of the items of its context menu (SlaveTreeViewContextMenu).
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
