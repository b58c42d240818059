/*
 * Wraps a bit table in a two-column layout: the left column holds a scrolling panel with one
 * NakedBitTableLayoutPanel, and the right column holds a stack of buttons built from a bit mask of
 * IOButtons values. Busy, TableName, BitUICells and GetBusyOneTimeFlag are forwarded to the inner
 * panel. Its BusyChanged and TableNameChanged events are re-raised with this control as sender. A
 * button click either runs a built-in device read or write over the cells' bits or raises
 * IOButtonClick with the button's key, depending on Attrs. Construction runs inside the layout
 * tap's one-time flag, whose suspended and resumed handlers bracket layout of the three
 * containers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using IOProgressCallbackType = TelneVo.Data.ProgramData.IOProgressCallbackType;

namespace TelneVo.Extensions
{
    [ToolboxItem(false)]
    public class IOAbleBitTableLayoutPanel : BitTableLayoutPanel, Library.IBusyFlagContainer
    {
        /// <summary>
        /// Each value is a single bit and doubles as its button's key in m_IOButtons, so a bit
        /// position in the constructor's option mask maps directly onto these values.
        /// </summary>
        [System.Flags]
        public enum IOButtons
        {
            None = 0,
            Read = 0x01,
            Write = 0x02,
            UserDefined = 0x04,
        }

        [System.Flags]
        public enum Attributes
        {
            None = 0,
            UserHandleIOButtonClick = 0x01,
        }

        // Private Fields
        private Library.GUI.TableLayoutPanel m_TableLayoutPanelButtons = new Library.GUI.TableLayoutPanel();
        private Panel m_PanelBits = new System.Windows.Forms.Panel();
        /// <summary>
        /// Keyed by a single-bit value (1 shifted by the bit's position in the option mask): 0x01
        /// for Read, 0x02 for Write and 0x04 for the user-defined button.
        /// </summary>
        private Dictionary<int, AlraVio.MaximButton> m_IOButtons = new Dictionary<int, AlraVio.MaximButton>();
        private Attributes m_Attrs = Attributes.None;
        private Tap m_LayoutTap;

        // Private Properties
        private TableLayoutControlCollection Controls { get { return base.Controls; } }
        /// <summary>
        /// The inner panel is taken as the first child of m_PanelBits and is null when the
        /// constructor received none, which is why most forwarding members below check for null.
        /// </summary>
        private NakedBitTableLayoutPanel BitTableLayoutPanel { get { return m_PanelBits.Controls.Count > 0 ? (NakedBitTableLayoutPanel)m_PanelBits.Controls[0] : null; } }

        // Public Events
        public override event System.EventHandler TableNameChanged;
        public override event System.EventHandler BusyChanged;
        public event System.EventHandler<SingleInt32EventArgs> IOButtonClick;

        // Public Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool Busy
        {
            get { return BitTableLayoutPanel != null ? BitTableLayoutPanel.Busy : false; }
            set { BitTableLayoutPanel.Busy = value; }
        }
        [DefaultValue(null)]
        public override string TableName { get { return BitTableLayoutPanel?.TableName; } set { if (BitTableLayoutPanel != null) BitTableLayoutPanel.TableName = value; } }
        [Browsable(false)]
        public override IEnumerable<BitUICell> BitUICells { get { return BitTableLayoutPanel?.BitUICells ?? new BitUICell[0]; } }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Attributes Attrs { get => m_Attrs; set => m_Attrs = value; }


        // Constructors
        private IOAbleBitTableLayoutPanel()
        {
            m_LayoutTap = new Tap(this, onLayoutTapSuspended, onLayoutTapResumed);
        }
        /// <summary>
        /// The button column is 81 pixels wide when any option bit is set and collapses to 0
        /// otherwise, leaving the bit panel the full width.
        /// </summary>
        private IOAbleBitTableLayoutPanel(NakedBitTableLayoutPanel bitTableLayoutPanel, int ioButtonOpts)
            : this()
        {
            using (m_LayoutTap.GetOneTimeFlag())
            {
                ColumnCount = 2;
                ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, (ioButtonOpts != 0) ? 81 : 0));
                Controls.Add(m_PanelBits, 0, 0);
                Controls.Add(m_TableLayoutPanelButtons, 1, 0);
                RowCount = 1;
                RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                //
                // m_TableLayoutPanelButtons
                // 
                m_TableLayoutPanelButtons.AutoSize = true;
                m_TableLayoutPanelButtons.Dock = DockStyle.Fill;
                m_TableLayoutPanelButtons.Margin = Padding.Empty;
                m_TableLayoutPanelButtons.ColumnCount = 1;
                m_TableLayoutPanelButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
                m_TableLayoutPanelButtons.RowCount = 0;
                m_TableLayoutPanelButtons.RowStyles.Clear();
                //
                // m_IOButtons
                //
                int ioBtnIdx = 0;
                // Scans the mask one bit per pass: bit 0 is tested, then the mask shifts right and
                // the index advances. With 0x05, pass 0 adds key 1 "Read", pass 1 skips, pass 2
                // adds key 4 "(User-Defined)", then the mask is 0 and the loop ends.
                while (ioButtonOpts != 0)
                {
                    if ((ioButtonOpts & (int)IOButtons.Read) != 0)  // if necessary
                    {
                        int key = 1 << ioBtnIdx;    // Only one bit is used as key, which is same as each bit of IOButtons enum type
                        // Any key above Write gets the generic title.
                        string ttl = (key == (int)IOButtons.Read) ? "Read" : (key == (int)IOButtons.Write) ? "Write" : "(User-Defined)";
                        var ioButton = new AlraVio.MaximButton()
                        {
                            AutoSize = true,
                            Dock = DockStyle.Fill,
                            Text = ttl,
                            UseVisualStyleBackColor = true,
                        };
                        ioButton.Click += onIOButtonClick;
                        //
                        int ioButtonRowIdx = m_TableLayoutPanelButtons.RowCount++;
                        m_TableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 29));
                        m_TableLayoutPanelButtons.Controls.Add(ioButton, 0, ioButtonRowIdx);
                        //
                        m_IOButtons[key] = ioButton;
                    }

                    ioButtonOpts >>= 1;
                    ioBtnIdx++;
                }//while
                //
                // Add a dummy row to compensate down the button rows.
                m_TableLayoutPanelButtons.RowCount++;
                m_TableLayoutPanelButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                //
                // m_PanelBits
                //
                m_PanelBits.AutoScroll = true;
                m_PanelBits.AutoSize = true;
                m_PanelBits.Dock = DockStyle.Fill;
                m_PanelBits.Margin = Padding.Empty;
                if (bitTableLayoutPanel != null)
                {
                    bitTableLayoutPanel.SuspendLayout();
                    m_PanelBits.Controls.Add(bitTableLayoutPanel);
                    bitTableLayoutPanel.AutoSize = true;
                    bitTableLayoutPanel.Dock = DockStyle.Top;
                    // These subscriptions are what make this wrapper's BusyChanged and
                    // TableNameChanged follow the inner panel.
                    bitTableLayoutPanel.BusyChanged += onBitTableLayoutPanelBusyCounterStatusChanged;
                    bitTableLayoutPanel.TableNameChanged += onBitTableLayoutPanelTableNameChanged;
                    bitTableLayoutPanel.ResumeLayout(false);
                    bitTableLayoutPanel.PerformLayout();
                }
            }//using
        }
        public IOAbleBitTableLayoutPanel(IEnumerable<Data.ProgramData.Bit> bits, int ioButtonOpts)
            : this(new NakedBitTableLayoutPanel(bits), ioButtonOpts)
        {
        }
        /// <summary>
        /// Derives the buttons from the bits themselves, so a table with no readable or writeable
        /// bits gets no buttons and a zero-width button column.
        /// </summary>
        public IOAbleBitTableLayoutPanel(IEnumerable<Data.ProgramData.Bit> bits)
            : this(bits, getDefaultIOButtonOpts(bits))
        {
        }

        // Private Static Methods
        private static int getDefaultIOButtonOpts(IEnumerable<Data.IBit> bits)
        {
            // For example, readable bits alone give 0x01 and a single Read button, and both kinds
            // give 0x03 and two buttons.
            int ret = (int)IOButtons.None;

            if (bits.Readable().NotEmpty())
                ret |= (int)IOButtons.Read;

            if (bits.Writeable().NotEmpty())
                ret |= (int)IOButtons.Write;

            return ret;
        }

        // Public Methods
        public override DisposableFlag GetBusyOneTimeFlag()
        {
            return BitTableLayoutPanel?.GetBusyOneTimeFlag() ?? DisposableFlag.Empty;
        }

        // Public Methods
        public AlraVio.MaximButton IOButton(int key) { return m_IOButtons[key]; }

        // Private Methods
        private void ioButtonDefaultHandler(IOButtons ioButton)
        {
            // Bits are gathered from the cells' sources; with no inner panel BitUICells is empty
            // and the handler returns without touching the device.
            var targets = BitUICells.Sources<Data.ProgramData.Bit>().ToArray();
            if (targets.NullOrEmpty())
                return;

            // Device access runs while the bits' value-changed event tap flag is held; any
            // IOButtons value other than Read or Write falls through both branches and does
            // nothing.
            using (targets.ValueChangedEventTap().GetOneTimeFlag())
            {
                if (ioButton == IOButtons.Read)
                {
                    targets.NonBurstReadDev((IOProgressCallbackType)null);
                    // Runs only after the transfer returns; an exception from the transfer skips
                    // it and propagates to the error box in onIOButtonClick.
                    targets.SetValueOvr(false);
                    return;
                }

                if (ioButton == IOButtons.Write)
                {
                    targets.NonBurstWriteDev((IOProgressCallbackType)null);
                    targets.SetValueOvr(false);
                    return;
                }
            }//using
        }

        // Private Event Handlers
        private void onLayoutTapSuspended(object sender, System.EventArgs e)
        {
            SuspendLayout();
            m_PanelBits.SuspendLayout();
            m_TableLayoutPanelButtons.SuspendLayout();
        }
        /// <summary>
        /// Resumes in reverse of the suspend order, buttons first and then the bit panel, so the
        /// outer table is laid out last.
        /// </summary>
        private void onLayoutTapResumed(object sender, System.EventArgs e)
        {
            m_TableLayoutPanelButtons.ResumeLayout(false);
            m_TableLayoutPanelButtons.PerformLayout();
            m_PanelBits.ResumeLayout(false);
            m_PanelBits.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        private void onBitTableLayoutPanelBusyCounterStatusChanged(object sender, System.EventArgs e)
        {
            // Disables the whole wrapper, buttons included, while the inner panel reports busy.
            Enabled = !((BitTableLayoutPanel)sender).Busy;
            BusyChanged.SafeInvoke(this);
        }
        private void onBitTableLayoutPanelTableNameChanged(object sender, System.EventArgs e)
        {
            TableNameChanged.SafeInvoke(this);
        }
        private void onIOButtonClick(object sender, System.EventArgs e)
        {
            var btn = (AlraVio.MaximButton)sender;
            // Clicks from buttons not held in m_IOButtons are ignored.
            if (!m_IOButtons.ContainsValue(btn)) return;

            try
            {
                // The connection check sits inside the try so its exception reaches the same error
                // box as transfer failures.
                if (!Setup.AppData.IsCmodConnected)
                    throw Library.Exceptions.CMODNotConnException;

                int key = m_IOButtons.KeyOf(btn);

                // Read and Write use the built-in transfer unless Attrs includes
                // UserHandleIOButtonClick; the user-defined key always goes to IOButtonClick
                // subscribers with the key as the argument.
                if (!m_Attrs.HasFlag(Attributes.UserHandleIOButtonClick) && (key == (int)IOButtons.Read || key == (int)IOButtons.Write))
                    ioButtonDefaultHandler((IOButtons)key);
                else
                    IOButtonClick.SafeInvoke(this, new SingleInt32EventArgs(key));
            }
            catch (System.Exception ex)
            {
                // The caption joins the button text and the table name, so a failed write shows
                // "Write" followed by the table name.
                Library.GUI.ErrMsgBox.Show(FindForm(), ex, $"{btn.Text} {TableName}", Resources.TelneVoFontType.LucidaConsole08);
            }
        }
    }
}
