/*
 * Shows one slave's registers in a virtual-mode grid: setting Slave takes a snapshot of its
 * registers, and each cell's text is built from the register at that row index whenever the grid
 * asks for it. A typed entry in the Value column is parsed and written to that register's
 * IntValue. A right click selects rows for the context menu; its Prompt asks the user to confirm
 * the command words, and a click on an item then runs that command on the selected registers and
 * refreshes the top-level control.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Library;
using static TelneVo.Data.ProgramData;

namespace TelneVo.Extensions
{
    /// <summary>
    /// Grid of registers in the register explorer: address, name, value and bits of each register
    /// of one slave, read from the registers as they are drawn. Its context menu reads, writes or
    /// resets the selected registers.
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
            /// <summary>
            /// Each menu item uses exactly one flag.
            /// </summary>
            Read = 0x01,
            Write = 0x02,
            Reset = 0x04,
        }

        private readonly Container m_Components = new Container();
        private readonly RegisterExplorerView.RegisterGridViewContextMenu m_ContextMenu;
        private Slave m_Slave;
        /// <summary>
        /// Starts as an empty array rather than null, so row count and indexing work before any
        /// Slave is set.
        /// </summary>
        private Register[] m_Registers = new Register[0];

        public Slave Slave
        {
            get { return m_Slave; }
            set
            {
                m_Slave = value;
                // A snapshot: registers that are added to the slave later do not show until Slave
                // is set again.
                m_Registers = value == null ? new Register[0] : value.Registers.ToArray();
                // Going through 0 makes the grid drop every row and request every value again,
                // even when the new count equals the old one.
                RowCount = 0;
                RowCount = m_Registers.Length;
                Invalidate();
            }
        }

        public Register[] SelectedRegisters
        {
            // Ordered by row index, so selecting row 5 and then row 2 still gives the registers of
            // rows 2 and 5, in that order.
            get { return SelectedRows.Cast<DataGridViewRow>().OrderBy(_row => _row.Index).Select(_row => m_Registers[_row.Index]).ToArray(); }
        }

        public RegisterGridView()
        {
            // No cell values are stored; OnCellValueNeeded supplies them each time a cell is
            // drawn.
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (var name in new[] { "Address", "Name", "Value", "Bits" })
                Columns[Columns.Add(name, name)].ReadOnly = name != "Value";
            // Against the default weight of 100, Bits gets three times the width of each other
            // column, i.e. half of the fill width.
            Columns[3].FillWeight = 300;

            m_ContextMenu = new RegisterExplorerView.RegisterGridViewContextMenu(m_Components) { RegisterGridView = this };
            foreach (var key in new[] { ContextMenuKey.Read, ContextMenuKey.Write, ContextMenuKey.Reset })
                m_ContextMenu.AddItem(m_ContextMenu.Items.Add(key.ToString()), key, onContextMenuItemClick);
            m_ContextMenu.Prompt += onContextMenuPrompt;
            ContextMenuStrip = m_ContextMenu;
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            var register = m_Registers[e.RowIndex];
            switch (e.ColumnIndex)
            {
                // Rows exist only while a slave is set, so m_Slave is not null here.
                case 0: e.Value = register.Address.HexStringPrefixed0x(m_Slave.RegisterAddressBitWidth); break;
                case 1: e.Value = register.Name; break;
                case 2: e.Value = register.IntValue.HexStringPrefixed0x(register.BitLength); break;
                // Bits are listed highest shift first as NAME=value pairs separated by spaces.
                case 3: e.Value = String.Join(" ", register.Bits.OrderByDescending(_bit => _bit.BitShift).Select(_bit => _bit.Name + "=" + _bit.IntValue)); break;
            }
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            int value;
            // Text that does not convert is ignored and the register keeps its value.
            if (e.Value != null && e.Value.ToString().TryConvertSigned(out value))
                m_Registers[e.RowIndex].IntValue = value;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var rowIndex = HitTest(e.X, e.Y).RowIndex;
            // Anything other than a right click on a row goes through normal handling; the right
            // click itself skips the base handler.
            if (e.Button != MouseButtons.Right || rowIndex < 0)
            {
                base.OnMouseDown(e);
                return;
            }
            // A right click keeps the selection when it falls on it, else selects its row alone.
            if (!Rows[rowIndex].Selected)
            {
                ClearSelection();
                Rows[rowIndex].Selected = true;
            }
            // Records the clicked row for the context menu.
            m_ContextMenu.DataGridViewRow = Rows[rowIndex];
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the context menu through the container it was created in.
            if (disposing) m_Components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// "op REG in SLAVE"; several registers are one target, their names joined by commas.
        /// </summary>
        private string[] command(object menuItem)
        {
            var op = m_ContextMenu.GetItemKey((ToolStripItem)menuItem).ToString().ToLowerInvariant();
            // Spaces are removed from the joined names, so registers CTRL and STAT under a Write
            // item give {"write", "CTRL,STAT", "in", slave name}.
            return new[] { op, SelectedRegisters.Select(_register => _register.Name).JoinWithComma().Replace(" ", ""), "in", m_Slave.Name };
        }

        private void onContextMenuPrompt(object sender, CancelEventArgs e)
        {
            // The sender is used as the menu item to build the command; the item is cancelled when
            // no row is selected or when the user declines.
            e.Cancel = SelectedRows.Count == 0 || !RegisterExplorerView.PromptToIO(FindForm(), command(sender));
        }

        private void onContextMenuItemClick(object sender, EventArgs e)
        {
            RegisterExplorerView.PerformIO(FindForm(), SelectedRegisters, command(sender));
            // Refreshing the whole top-level control repaints this grid, which asks for fresh
            // values, along with the other views.
            TopLevelControl.Refresh();
        }
    }
}
