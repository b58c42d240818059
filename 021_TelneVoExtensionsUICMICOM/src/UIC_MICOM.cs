/*
 * Builds the UIC page: Initialize sets up UICProcessor with the default slave, then stacks a group
 * box per opcode IO and a last one for the custom command on the OpCodes tab. Every Send button is
 * registered in m_SendButtons, and send runs each click's work and reports any exception. The
 * BusyChanged handler disables all those buttons while UICProcessor is busy, and Deinitialize
 * removes that handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlraVio;
using TelneVo.Library;
using TelneVo.Library.GUI;
using GroupBox = System.Windows.Forms.GroupBox;

namespace TelneVo.Extensions.UIC_MICOM
{
    /// <summary>
    /// The UIC page: on its "OpCodes" tab one box per opcode of the UIC slave (the page's
    /// DEFAULT_SLAVE), with the request and response fields and a Send button, and the custom
    /// command, which sends raw register values. Derived pages add their tabs to ExTabPages.
    /// </summary>
    [ToolboxItem(false)]
    public class UIC_MICOM : ExtClientExtUIDataBased
    {
        //-- Definitions
        public const int IOControlWidth = 480;

        //-- Classes
        public class ExTabControl : MaximTabControl
        {
            public void Add(TabPage tabPage) { TabPages.Add(tabPage); }
        }

        //-- Properties
        protected ExTabControl ExTabPages { get; private set; }
        /// <summary>
        /// Gives the base class ExTabPages as the tab control that holds the sub-pages.
        /// </summary>
        protected override MaximTabControl TabControlOfSubPages { get { return ExTabPages; } }

        //-- Objects
        private TabPage m_TabPageOpCodes = new TabPage("OpCodes") { AutoScroll = true };
        /// <summary>
        /// Every Send button, kept so the Busy handler can enable or disable them together.
        /// </summary>
        private List<Button> m_SendButtons = new List<Button>();

        //-- Constructors
        public UIC_MICOM()
        {
            ExTabPages = new ExTabControl() { Dock = DockStyle.Fill };
            // Added first, so the OpCodes tab comes before any tab a derived page adds.
            ExTabPages.Add(m_TabPageOpCodes);
            Controls.Add(ExTabPages);
            AddSelectedSubPageChangedListener(ExTabPages);
        }

        //-- Client Functions
        public override void Initialize()
        {
            // Has to run before UICProcessor.IOs is read below.
            UICProcessor.Initialize(ExtUIData.DefaultSlave);

            var panOpCodes = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Dock = DockStyle.Top };
            // Layout stays suspended while the boxes are added; AutoSize with top docking lets the
            // tab's AutoScroll scroll a tall list.
            panOpCodes.SuspendLayout();
            foreach (var io in UICProcessor.IOs)
            {
                panOpCodes.Controls.Add(createIOBox(io));
            }
            panOpCodes.Controls.Add(createCustomBox(UICProcessor.IOs.Custom));
            panOpCodes.ResumeLayout(false);
            m_TabPageOpCodes.Controls.Add(panOpCodes);

            // Subscribed after every Send button exists in m_SendButtons.
            UICProcessor.BusyChanged += onUICProcessorBusyChanged;
        }

        public override void Deinitialize()
        {
            UICProcessor.BusyChanged -= onUICProcessorBusyChanged;
        }

        //-- Functions
        private GroupBox createIOBox(UICProcessor.IO io)
        {
            var ctlIO = io.CreateControl();
            var btnSend = createSendButton();
            btnSend.Click += delegate
            {
                send(io.Name, () =>
                {
                    // The reply fills the IO's response buffer and then redraws ctlIO; if the send
                    // throws, the refresh is skipped.
                    io.UpdateRespArgBuffer(UICProcessor.SendReqSync(null, io.OpCode, io.ReqArgValues), true);
                    io.RefreshControl(ctlIO, false);
                });
            };
            return createBox(MyString.Format("{0} ({1})", io.Name, io.OpCode.HexStringPrefixed0x(8)), ctlIO, btnSend);
        }

        /// <summary>
        /// The request is the opcode and its arguments as hex bytes; the response shows the
        /// response registers, opcode first.
        /// </summary>
        private GroupBox createCustomBox(UICProcessor.IO custom)
        {
            var txtReq = new TextBox() { Width = IOControlWidth };
            var txtResp = new TextBox() { Width = IOControlWidth, ReadOnly = true };
            var panIO = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, WrapContents = false };
            panIO.Controls.Add(new Label() { Text = "Request: opcode, arguments (hex bytes)", AutoSize = true });
            panIO.Controls.Add(txtReq);
            panIO.Controls.Add(new Label() { Text = "Response: opcode, arguments", AutoSize = true });
            panIO.Controls.Add(txtResp);

            var btnSend = createSendButton();
            btnSend.Click += delegate
            {
                send(custom.Name, () =>
                {
                    int opCode;
                    int[] reqArgVals;
                    // Tokens split on spaces or commas are parsed as hex and masked to one byte,
                    // e.g. "1A, 2 1ff" gives 0x1A, 0x02, 0xFF; non-hex text throws
                    // FormatException, which send reports, and nothing is sent.
                    custom.UpdateReqArgBuffer(txtReq.Text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(_byte => Convert.ToInt32(_byte, 16) & 0xFF), false);
                    // Splits the parsed buffer back into the opcode and the argument values that
                    // SendReqSync takes.
                    UICProcessor.SplitReq(custom.ReqArgValues, out opCode, out reqArgVals);
                    custom.UpdateRespArgBuffer(UICProcessor.SendReqSync(null, opCode, reqArgVals), false);
                    // Two-digit uppercase hex, e.g. 10 and 255 show as "0A FF".
                    txtResp.Text = string.Join(" ", custom.RespArgValues.Select(_val => _val.ToString("X2")));
                });
            };
            return createBox(custom.Name, panIO, btnSend);
        }

        private Button createSendButton()
        {
            var btnSend = new Button() { Text = "Send" };
            m_SendButtons.Add(btnSend);
            return btnSend;
        }

        /// <summary>
        /// The fields on the left, the Send button on their right.
        /// </summary>
        private static GroupBox createBox(string title, Control ctlIO, Button btnSend)
        {
            // The button starts at x = 6 + 480 + 6 = 492; the box ends 6 pixels past the button
            // and 6 below the fields.
            ctlIO.Bounds = new Rectangle(6, 18, IOControlWidth, ctlIO.GetPreferredSize(Size.Empty).Height);
            btnSend.Location = new Point(ctlIO.Right + 6, 18);
            var grpBox = new GroupBox() { Text = title, Size = new Size(btnSend.Right + 6, ctlIO.Bottom + 6) };
            grpBox.Controls.Add(ctlIO);
            grpBox.Controls.Add(btnSend);
            return grpBox;
        }

        /// <summary>
        /// An error is shown; the page stays as it was.
        /// </summary>
        private void send(string caption, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // The error box is owned by this page's form and titled "Send " plus the IO's
                // name.
                ErrMsgBox.Show(FindForm(), e, "Send " + caption);
            }
        }

        //-- Event Handling Functions
        private void onUICProcessorBusyChanged(object sender, EventArgs e)
        {
            // Queued onto this control's thread when raised from another one; Busy is read when
            // the action runs.
            this.BestInvokeAsync(() => m_SendButtons.ForEach(_btnSend => _btnSend.Enabled = !UICProcessor.Busy));
        }
    }
}
