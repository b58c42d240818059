using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using static TelneVo.Data.ProgramData;
using TableLayoutPanel = TelneVo.Library.GUI.TableLayoutPanel;

namespace TelneVo.Extensions
{
	/// <summary>
	/// A titled box of bits with Read, Write and Reset buttons, built from the items of one EXT
	/// table entry. The constructor calls Initialize, where a subclass connects its bits and
	/// installs the panel that shows them; UpdateBitsPanel then shows their values. A null
	/// supportsXxx means "when any connected bit tuple allows it".
	/// </summary>
	[ToolboxItem(false)]
	public abstract class BitBox : ExtUserControlBase, IAccessRightCapable
	{
		private readonly bool? m_SupportsRead;
		private readonly bool? m_SupportsWrite;
		private readonly bool? m_SupportsReset;
		private readonly List<BitTuple> m_BitTuples = new List<BitTuple>();
		private readonly BoolCounter m_BusyCounter;
		private readonly TelneVo.Library.GUI.GroupBox m_GroupBox = new TelneVo.Library.GUI.GroupBox();
		private readonly TableLayoutPanel m_RootPanel = new TableLayoutPanel();
		private readonly Panel m_BitsPanel = new Panel();
		private readonly TableLayoutPanel m_ButtonsPanel = new TableLayoutPanel();
		private readonly AlraVio.MaximButton m_ReadButton = new AlraVio.MaximButton() { Text = "Read" };
		private readonly AlraVio.MaximButton m_WriteButton = new AlraVio.MaximButton() { Text = "Write" };
		private readonly AlraVio.MaximButton m_ResetButton = new AlraVio.MaximButton() { Text = "Reset" };
		private readonly ToggleButton m_AutoReadButton = new ToggleButton() { TextOnChecked = "Auto", TextOnUnchecked = "Auto" };
		private readonly Timer m_AutoReadTimer = new Timer();
		private readonly List<Control> m_UserButtons = new List<Control>();
		private bool m_ButtonLock;

		public UIBoxProperty Property { get; private set; }

		public string Title { get { return Property.Name; } }

		public ToolTip ToolTip { get; private set; }

		public string ReadButtonText
		{
			get { return m_ReadButton.Text; }
			set { m_ReadButton.Text = value; }
		}

		public bool Busy { get { return m_BusyCounter.BoolValue; } }

		/// <summary>
		/// Locks the Read, Write and Reset buttons, e.g. while no bit is shown and enabled.
		/// </summary>
		public bool ButtonLock
		{
			get { return m_ButtonLock; }
			set
			{
				if (m_ButtonLock == value)
					return;

				m_ButtonLock = value;
				HandleButtonLockChanged();
			}
		}

		public bool Readable { get { return m_SupportsRead ?? m_BitTuples.Any(_bitTuple => _bitTuple.Readable); } }

		public bool Writeable { get { return m_SupportsWrite ?? m_BitTuples.Any(_bitTuple => _bitTuple.Writeable); } }

		public bool Resetable { get { return m_SupportsReset ?? m_BitTuples.Any(_bitTuple => _bitTuple.Resetable); } }

		bool IAccessRightCapable.Clearable { get { return false; } }

		public int BitCount { get { return m_BitTuples.Count; } }

		public IEnumerable<BitTuple> BitTuples { get { return m_BitTuples; } }

		protected Dictionary<BitTuple, string> VisibleIfDictionary { get; private set; }

		protected Dictionary<BitTuple, string> EnableIfDictionary { get; private set; }

		protected BitBox(bool? supportsRead, bool? supportsWrite, bool? supportsReset, UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems)
		{
			m_SupportsRead = supportsRead;
			m_SupportsWrite = supportsWrite;
			m_SupportsReset = supportsReset;
			m_BusyCounter = new BoolCounter(this, onBusyCounterStatusChanged);
			Property = property;
			ToolTip = new ToolTip();
			VisibleIfDictionary = new Dictionary<BitTuple, string>();
			EnableIfDictionary = new Dictionary<BitTuple, string>();

			SuspendLayout();
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			// A box marked INVISIBLE shows in engineer mode only.
			Visible = !property.Invisible || UserConfigs.ExecParams.EngMode;

			m_BitsPanel.Dock = DockStyle.Fill;
			m_BitsPanel.Margin = Padding.Empty;

			m_ButtonsPanel.Dock = DockStyle.Fill;
			m_ButtonsPanel.Margin = Padding.Empty;
			m_ButtonsPanel.ColumnCount = 1;
			m_ButtonsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

			m_RootPanel.Dock = DockStyle.Fill;
			m_RootPanel.ColumnCount = 2;
			m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 81));
			m_RootPanel.RowCount = 1;
			m_RootPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
			m_RootPanel.Controls.Add(m_BitsPanel, 0, 0);
			m_RootPanel.Controls.Add(m_ButtonsPanel, 1, 0);

			m_GroupBox.Dock = DockStyle.Fill;
			m_GroupBox.Text = Title;
			m_GroupBox.Controls.Add(m_RootPanel);
			Controls.Add(m_GroupBox);

			m_ReadButton.Click += onReadButtonClick;
			m_WriteButton.Click += onWriteButtonClick;
			m_ResetButton.Click += onResetButtonClick;
			m_AutoReadButton.CheckedChanged += onAutoReadButtonCheckedChanged;
			m_AutoReadTimer.Tick += onAutoReadTimerTick;

			Initialize(extUIDataItems);

			if (Readable)
				addButton(m_ReadButton);
			if (Writeable)
				addButton(m_WriteButton);
			if (Resetable)
				addButton(m_ResetButton);
			// AUTOREAD is the period in milliseconds of the reads that the Auto button turns on.
			if (Readable && property.AutoRead > 0)
			{
				m_AutoReadTimer.Interval = property.AutoRead;
				addButton(m_AutoReadButton);
			}
			HandleBusyOrButtonLockChanged();

			ResumeLayout(false);
			PerformLayout();
		}

		protected abstract void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems);

		/// <summary>
		/// Shows the values the connected bits hold now; runs on the box's thread.
		/// </summary>
		protected abstract void UpdateBitsPanel();

		protected virtual void HandleButtonLockChanged()
		{
			HandleBusyOrButtonLockChanged();
		}

		protected virtual void HandleBusyOrButtonLockChanged()
		{
			foreach (var _button in new[] { m_ReadButton, m_WriteButton, m_ResetButton })
				_button.Enabled = !Busy && !ButtonLock;

			foreach (var _button in m_UserButtons)
				_button.Enabled = !Busy;
		}

		protected BitTuple ConnectBits(IEnumerable<Bit> bits, string displayName = null, IEnumerable<ValueDescriptor> valueDescriptors = null)
		{
			return connect(new BitTuple(displayName, valueDescriptors, bits.ToArray()));
		}

		protected BitTuple ConnectBit(Bit bit, string displayName = null, IEnumerable<ValueDescriptor> valueDescriptors = null)
		{
			return ConnectBits(new[] { bit }, displayName, valueDescriptors);
		}

		protected OrderedBitTuple ConnectOrderedBits(IEnumerable<Bit> bits, OrderedBitTuple.Order order, string displayName = null, IEnumerable<ValueDescriptor> valueDescriptors = null)
		{
			return connect(new OrderedBitTuple(displayName, valueDescriptors, order, bits.ToArray()));
		}

		protected void InstallBitsPanel(Control panel)
		{
			panel.Dock = DockStyle.Fill;
			m_BitsPanel.Controls.Add(panel);
		}

		/// <summary>
		/// Adds a button below the Read, Write and Reset buttons; it is disabled while the box is
		/// busy.
		/// </summary>
		protected void AddUserButton(Control button)
		{
			m_UserButtons.Add(button);
			addButton(button);
			button.Enabled = !Busy;
		}

		/// <summary>
		/// The bits panel's preferred size beside the buttons, in the group box's frame.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			var _bits = (m_BitsPanel.Controls.Count > 0) ? m_BitsPanel.Controls[0].GetPreferredSize(Size.Empty) : Size.Empty;
			var _frame = m_GroupBox.Size - m_GroupBox.DisplayRectangle.Size;
			var _buttons = m_ButtonsPanel.RowStyles.Cast<RowStyle>().Where(_style => _style.SizeType == SizeType.Absolute).Sum(_style => (int)_style.Height);
			return new Size(_bits.Width + 81 + _frame.Width, Math.Max(_bits.Height, _buttons) + _frame.Height + m_RootPanel.Padding.Vertical);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			UpdateBitsPanel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_AutoReadTimer.Dispose();

			base.Dispose(disposing);
		}

		private T connect<T>(T bitTuple) where T : BitTuple
		{
			m_BitTuples.Add(bitTuple);
			bitTuple.ValueChanged += onBitTupleValueChanged;
			return bitTuple;
		}

		private void addButton(Control button)
		{
			button.Dock = DockStyle.Fill;
			button.Margin = new Padding(3, 1, 3, 1);
			// The last row takes the spare height, so the buttons stay together at the top.
			if (m_ButtonsPanel.RowCount == 0)
				m_ButtonsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			else
				m_ButtonsPanel.RowCount--;
			m_ButtonsPanel.RowStyles.Insert(m_ButtonsPanel.RowCount, new RowStyle(SizeType.Absolute, 29));
			m_ButtonsPanel.Controls.Add(button, 0, m_ButtonsPanel.RowCount);
			m_ButtonsPanel.RowCount += 2;
		}

		/// <summary>
		/// Runs io on the tuples that pass the filter, then drops the user's overrides: the values
		/// shown are the device's again. A read drops them first, so that a field read with its
		/// register keeps no other field's unwritten edit. Errors are shown, not thrown.
		/// </summary>
		private void runIO(string caption, Func<BitTuple, bool> filter, Action<BitTuple> io, bool read = false)
		{
			try
			{
				if (!IsCmodConnected)
					throw Exceptions.CMODNotConnException;

				var _bitTuples = m_BitTuples.Where(filter).ToArray();
				using (GetServerBusyOneTimeFlag())
				using (m_BusyCounter.GetOneTimeFlag())
				{
					var _bits = _bitTuples.SelectMany(_bitTuple => _bitTuple.Bits).ToArray();
					if (read)
						_bits.SetValueOvr(false);
					_bitTuples.ForEach(io);
					_bits.SetValueOvr(false);
				}
				UpdateBitsPanel();
			}
			catch (Exception _e)
			{
				m_AutoReadButton.Checked = false;
				ErrMsgBox.Show(FindForm(), _e, caption + " " + Title.EncloseDoubleQutoes(), TelneVoFontType.Message);
			}
		}

		private void onReadButtonClick(object sender, EventArgs e)
		{
			runIO(ReadButtonText, _bitTuple => _bitTuple.Readable, _bitTuple => _bitTuple.ReadDev(), true);
		}

		private void onWriteButtonClick(object sender, EventArgs e)
		{
			runIO(m_WriteButton.Text, _bitTuple => _bitTuple.Writeable, _bitTuple => _bitTuple.WriteDev());
		}

		private void onResetButtonClick(object sender, EventArgs e)
		{
			runIO(m_ResetButton.Text, _bitTuple => _bitTuple.Resetable, _bitTuple => _bitTuple.ResetDev());
		}

		private void onAutoReadButtonCheckedChanged(object sender, EventArgs e)
		{
			m_AutoReadTimer.Enabled = m_AutoReadButton.Checked;
		}

		private void onAutoReadTimerTick(object sender, EventArgs e)
		{
			if (!Busy)
				runIO(ReadButtonText, _bitTuple => _bitTuple.Readable, _bitTuple => _bitTuple.ReadDev(), true);
		}

		private void onBitTupleValueChanged(object sender, EventArgs e)
		{
			this.BestInvokeAsync(UpdateBitsPanel);
		}

		private void onBusyCounterStatusChanged(object sender, EventArgs e)
		{
			this.BestInvokeAsync(HandleBusyOrButtonLockChanged);
		}
	}

	public static class IfExpressionExtension
	{
		/// <summary>
		/// The bits an if-expression (see InlineIf) reads; none for an empty one.
		/// </summary>
		public static Bit[] SelectIfBits(this string ifExpr, Slave slave)
		{
			return InlineIf.SelectIfBits(ifExpr, slave);
		}
	}
}
