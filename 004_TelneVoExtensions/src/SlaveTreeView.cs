/*
 * Builds a two-level tree with the slaves at the top and their registers below, each node's Tag
 * holding its Slave or Register. A right click selects the node under the mouse and records it on
 * the context menu. The menu's Prompt and item click both turn that node into command words, and
 * the click runs the command on one register or on every register of the slave, then refreshes the
 * top-level control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Library;
using static TelneVo.Data.ProgramData;

namespace TelneVo.Extensions
{
    /// <summary>
    /// Tree of slaves and their registers in the register explorer. Its context menu reads, writes
    /// or resets the clicked slave (all its registers) or register.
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

        private readonly Container m_Components = new Container();
        private readonly RegisterExplorerView.SlaveTreeViewContextMenu m_ContextMenu;

        public SlaveTreeView()
        {
            // Keeps the clicked node highlighted while the context menu has the focus.
            HideSelection = false;
            m_ContextMenu = new RegisterExplorerView.SlaveTreeViewContextMenu(m_Components) { SlaveTreeView = this };
            foreach (var key in new[] { ContextMenuKey.Read, ContextMenuKey.Write, ContextMenuKey.Reset })
                m_ContextMenu.AddItem(m_ContextMenu.Items.Add(key.ToString()), key, onContextMenuItemClick);
            m_ContextMenu.Prompt += onContextMenuPrompt;
            ContextMenuStrip = m_ContextMenu;
        }

        public void LoadSlaves(IEnumerable<Slave> slaves)
        {
            // Suspends redrawing while all nodes are rebuilt.
            BeginUpdate();
            Nodes.Clear();
            foreach (var slave in slaves)
            {
                var slaveNode = Nodes.Add(slave.Name + " (" + slave.Address.HexStringPrefixed0x(8) + ")");
                // The Tag tells command and onContextMenuItemClick whether a node is a slave or a
                // register.
                slaveNode.Tag = slave;
                foreach (var register in slave.Registers)
                    slaveNode.Nodes.Add(register.Address.HexStringPrefixed0x(slave.RegisterAddressBitWidth) + " " + register.Name).Tag = register;
            }
            EndUpdate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The base runs first; a right click does not select a node by itself, so it is
            // selected here.
            base.OnMouseDown(e);
            var node = GetNodeAt(e.Location);
            // A click on empty space leaves the menu's TreeNode as it was.
            if (e.Button != MouseButtons.Right || node == null) return;
            SelectedNode = node;
            m_ContextMenu.TreeNode = node;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) m_Components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// "op SLAVE" for a slave node, "op REG in SLAVE" for a register node.
        /// </summary>
        private string[] command(object menuItem)
        {
            var op = m_ContextMenu.GetItemKey((ToolStripItem)menuItem).ToString().ToLowerInvariant();
            var register = m_ContextMenu.TreeNode.Tag as Register;
            // A slave node gives {op, slave name}; a register node gives {op, register name, "in",
            // slave name}.
            return register == null ? new[] { op, ((Slave)m_ContextMenu.TreeNode.Tag).Name } : new[] { op, register.Name, "in", register.Slave.Name };
        }

        private void onContextMenuPrompt(object sender, CancelEventArgs e)
        {
            // The menu opens only for a recorded node and only once the user confirms the command.
            e.Cancel = m_ContextMenu.TreeNode == null || !RegisterExplorerView.PromptToIO(FindForm(), command(sender));
        }

        private void onContextMenuItemClick(object sender, EventArgs e)
        {
            var register = m_ContextMenu.TreeNode.Tag as Register;
            // A slave node acts on a snapshot of all its registers; a register node acts on that
            // register alone.
            var targets = register == null ? ((Slave)m_ContextMenu.TreeNode.Tag).Registers.ToArray() : new[] { register };
            RegisterExplorerView.PerformIO(FindForm(), targets, command(sender));
            // Repaints every view under the top-level control so that the new values show.
            TopLevelControl.Refresh();
        }
    }
}
