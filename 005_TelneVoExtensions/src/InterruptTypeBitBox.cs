/*
 * A bit box that shows interrupts, where each entry pairs an interrupt bit with optional mask and
 * clear bits. Subclasses call ConnectBits once per entry and then InstallBitsPanel, which builds
 * one InterruptBitControl per entry in that order. UpdateBitsPanel reads the current bit values
 * into those controls. Clear and mask clicks write the entry's configured values to the device.
 * Errors are shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using AlraVio;

namespace TelneVo.Extensions
{
	public abstract class InterruptTypeBitBox : BitBox
	{
		protected class IntBitTuple : BitTuple
		{
			/// <summary>
			/// All three match values default to 1. Only the non-null bits are passed on to
			/// BitTuple, and it gets a null second argument.
			/// </summary>
			public IntBitTuple(string displayName, Bit intBit, Bit maskBit, Bit clrBit, int intVal = 1, int maskVal = 1, int clrVal = 1) 
				: base(displayName, null, interruptBitSet(intBit, maskBit, clrBit).ToArray())
			{
				IntBit = intBit;
				MaskBit = maskBit;
				ClrBit = clrBit;
				IntVal = intVal;
				MaskVal = maskVal;
				ClrVal = clrVal;
			}

			/// <summary>
			/// Null bits are skipped, so Bits can be shorter than three. IntBit, MaskBit and ClrBit
			/// each keep their own bit, so a null maskBit leaves MaskBit null.
			/// </summary>
			private static IEnumerable<Bit> interruptBitSet(Bit intBit, Bit maskBit, Bit clrBit)
			{
				if (intBit != null)
					yield return intBit;

				if (maskBit != null)
					yield return maskBit;

				if (clrBit != null)
					yield return clrBit;
			}

			/// <summary>
			/// The interrupt bit serves as the tuple's head bit, and it may be null.
			/// </summary>
			protected override Bit HeadBit
			{
				get { return IntBit; }
			}

			public Bit IntBit
			{
				get;
				private set;
			}

			public Bit MaskBit
			{
				get;
				private set;
			}

			public Bit ClrBit
			{
				get;
				private set;
			}

			public int IntVal
			{
                get;
                private set;
			}

			public int MaskVal
			{
				get;
                private set;
			}

			public int ClrVal
			{
				get;
                private set;
			}

			/// <summary>
			/// This and the other Name/Desc properties return null when their bit is absent, so
			/// callers need not check the bit first.
			/// </summary>
			public string IntBitName
			{
				get
				{
					if (IntBit == null)
						return null;
					else
						return IntBit.Name;
				}
			}

			public string IntBitDesc
			{
				get
				{
					if (IntBit == null)
						return null;
					else
						return IntBit.Description;
				}
			}

			public string MaskBitName
			{
				get
				{
					if (MaskBit == null)
						return null;
					else
						return MaskBit.Name;
				}
			}

			public string MaskBitDesc
			{
				get
				{
					if (MaskBit == null)
						return null;
					else
						return MaskBit.Description;
				}
			}

			public string ClrBitName
			{
				get
				{
					if (ClrBit == null)
						return null;
					else
						return ClrBit.Name;
				}
			}

			public string ClrBitDesc
			{
				get
				{
					if (ClrBit == null)
						return null;
					else
						return ClrBit.Description;
				}
			}
		}

		/// <summary>
		/// Starts empty, so updates, busy changes and mask-all do nothing until InstallBitsPanel
		/// has run.
		/// </summary>
		private InterruptBitControl[] m_BitControls = new InterruptBitControl[0];
		private GarmeRa m_ButtonMaskAll = new GarmeRa();
		private GarmeRa m_ButtonUnmaskAll = new GarmeRa();
		/// <summary>
		/// Filled by ConnectBits in call order; this order sets the order of the panel rows.
		/// </summary>
		private List<IntBitTuple> m_IntBitTuples = new List<IntBitTuple>();

		#region Initialization

		/// <summary>
		/// Read support is passed as null, and write and reset as false, so the box's own write and
		/// reset actions stay off.
		/// </summary>
		protected InterruptTypeBitBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems) : base(null, false, false, property, extUIDataItems)
		{
			SuspendLayout();

			ReadButtonText = "Refresh";

			// Counts Maskable controls to decide whether the Mask and Unmask buttons are added.
			if (m_BitControls.Count(_bitControl => _bitControl.Maskable) > 1)
			{
				m_ButtonMaskAll.Text = "Mask";
				m_ButtonMaskAll.Dock = DockStyle.Fill;
				m_ButtonMaskAll.Click += ButtonMaskAll_Click;
				ToolTip.SetToolTip(m_ButtonMaskAll, "Click to mask all " + Title.EncloseDoubleQutoes() + ".");
				AddUserButton(m_ButtonMaskAll);

				m_ButtonUnmaskAll.Text = "Unmask";
				m_ButtonUnmaskAll.Dock = DockStyle.Fill;
				m_ButtonUnmaskAll.Click += ButtonUnmaskAll_Click;
				ToolTip.SetToolTip(m_ButtonUnmaskAll, "Click to unmask all " + Title.EncloseDoubleQutoes() + ".");
				AddUserButton(m_ButtonUnmaskAll);
			}

			ResumeLayout(false);
			PerformLayout();
		}

		#endregion Initialization

		protected override void HandleButtonLockChanged()
		{
			base.HandleButtonLockChanged();
		}

		protected override void HandleBusyOrButtonLockChanged()
		{
			base.HandleBusyOrButtonLockChanged();

			// Busy is pushed to every control so their buttons follow the box state.
			m_BitControls.SetBusy(Busy);
		}

		protected override void UpdateBitsPanel()
		{
			foreach (var _bitControl in m_BitControls)
			{
				var _intBitTuple = (InterruptTypeBitBox.IntBitTuple)(_bitControl as IBitContained).Bit;
				// Override and dirty flags take only the interrupt and mask bits into account; the
				// clear bit is ignored.
				var _ovr = ((_intBitTuple.IntBit != null) && _intBitTuple.IntBit.IsValueOvr) || ((_intBitTuple.MaskBit != null) && _intBitTuple.MaskBit.IsValueOvr);
				var _dirty = ((_intBitTuple.IntBit != null) && _intBitTuple.IntBit.IsValueDirty) || ((_intBitTuple.MaskBit != null) && _intBitTuple.MaskBit.IsValueDirty);

				_bitControl.Ovr = _ovr;
				_bitControl.Dirty = _dirty;

				if (_intBitTuple.IntBit != null)
				{
					// For example, with IntVal 1 the control shows detected only while the
					// interrupt bit reads 1.
					_bitControl.Detected = (_intBitTuple.IntBit.IntValue == _intBitTuple.IntVal);

					var _intValDesc = _intBitTuple.IntBit.DecodedBitValueToHumanValueString(true);
					// With no meaningful value description the text is just the number, otherwise
					// something like "1 = <description>".
					if (_intValDesc.IsNotMeaningful())
						_bitControl.ValueText = _intBitTuple.IntBit.IntValue.ToString();
					else
						_bitControl.ValueText = _intBitTuple.IntBit.IntValue + " = " + _intValDesc;
				}

				if (_intBitTuple.MaskBit != null)
				{
					// Masked holds only when the mask bit reads exactly MaskVal. Controls with no
					// mask bit keep their previous Masked state.
					_bitControl.Masked = (_intBitTuple.MaskBit.IntValue == _intBitTuple.MaskVal);
				}
			}
		}

		#region Element Connection

		/// <summary>
		/// Deprecated.
		/// </summary>
		[Obsolete("Don't use this", true)]
		protected new BitTuple ConnectBits(IEnumerable<Bit> bits, string displayName = null, IEnumerable<ValueDescriptor> valueDescriptors = null)
		{
			// Marked Obsolete with error set to true and hiding the base member, so a subclass
			// that calls this overload fails to compile. It must use the interrupt overload
			// instead.
			throw Exceptions.Unreachable;
		}

		/// <summary>
		/// Deprecated.
		/// </summary>
		[Obsolete("Don't use this", true)]
		protected new BitTuple ConnectBit(Bit bit, string displayName = null, IEnumerable<ValueDescriptor> valueDescriptors = null)
		{
			throw Exceptions.Unreachable;
		}

		/// <summary>
		/// Deprecated.
		/// </summary>
		[Obsolete("Don't use this", true)]
		protected new OrderedBitTuple ConnectOrderedBits(IEnumerable<Bit> bits, OrderedBitTuple.Order order, string displayName = null, IEnumerable<ValueDescriptor> valueDescriptors = null)
		{
			throw Exceptions.Unreachable;
		}

		/// <summary>
		/// The IntBitTuple is kept locally for building the controls. The base class only gets its
		/// non-null bits, without a display name, and the returned tuple is the base one.
		/// </summary>
		protected BitTuple ConnectBits(string displayName, Bit intBit, Bit maskBit, Bit clrBit, int intVal = 1, int maskVal = 1, int clrVal = 1)
		{
			var _bitTuple = new IntBitTuple(displayName, intBit, maskBit, clrBit, intVal, maskVal, clrVal);
			m_IntBitTuples.Add(_bitTuple);
			return base.ConnectBits(_bitTuple.Bits, null, null);
		}

		protected void InstallBitsPanel()
		{
			// With no connected entries, no panel is installed and m_BitControls stays empty.
			if (m_IntBitTuples.NullOrEmpty())
				return;

			m_BitControls = m_IntBitTuples.Select(_bitTuple => createBitControl(_bitTuple)).ToArray();

			var _panel = new TelneVo.Library.GUI.TableLayoutPanel();
			_panel.SuspendLayout();

			_panel.ColumnCount = 1;
			_panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

			foreach (var _bitControl in m_BitControls)
			{
				_bitControl.SuspendLayout();

				_bitControl.Margin = new Padding(0);
				_bitControl.AutoSize = true;
				_bitControl.Dock = DockStyle.Fill;

				_panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				// The post-increment puts the control in the current last row and then grows the
				// row count.
				_panel.Controls.Add(_bitControl, 0, _panel.RowCount++);
				_bitControl.ResumeLayout(false);
				_bitControl.PerformLayout();
			}

			m_BitControls.DistributeNameColumns();

			// A final row at 100% takes up the leftover height, so the AutoSize rows stay packed
			// at the top.
			_panel.RowCount++;
			_panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));

			InstallBitsPanel(_panel);

			_panel.ResumeLayout(false);
			_panel.PerformLayout();
		}

		/// <summary>
		/// A missing or non-writeable bit is skipped without error; an offline bit throws instead
		/// of writing.
		/// </summary>
		protected internal static void WriteIntBit(Bit bit, int value)
		{
			if ((bit == null) || !bit.Writeable)
				return;

			if (!bit.Online)
				throw Exceptions.CMODNotConnException;

			bit.WriteDev(value);
		}

		#endregion

		#region Event Handling

		private InterruptBitControl createBitControl(IntBitTuple intBitTuple)
		{
			var _bitControl = new InterruptBitControl(intBitTuple);

			_bitControl.IndexVisible = false;
			_bitControl.NameVisible = true;
			_bitControl.Name = intBitTuple.DisplayName;
			// Clear-on-write needs a clear bit that is writeable, while Maskable needs only a mask
			// bit to exist.
			_bitControl.ClearOnWrite = (intBitTuple.ClrBit != null) && intBitTuple.ClrBit.Writeable;
			_bitControl.Maskable = (intBitTuple.MaskBit != null);

			_bitControl.ClearButtonClick += onBitControlClearButtonClick;
			_bitControl.MaskButtonClick += onBitControlMaskButtonClick;

			return _bitControl;
		}

		private void clearInt(InterruptBitControl bitControl)
		{
			var _intBitTuple = (IntBitTuple)(bitControl as IBitContained).Bit;

			// Entries without a writeable clear bit ignore the clear request.
			if (_intBitTuple.ClrBit == null)
				return;

			if (!_intBitTuple.ClrBit.Writeable)
				return;

			if (!_intBitTuple.ClrBit.Online)
				throw Exceptions.CMODNotConnException;

			WriteIntBit(_intBitTuple.ClrBit, _intBitTuple.ClrVal);
		}

		private void maskInt(InterruptBitControl bitControl, bool mask)
		{
			var _intBitTuple = (IntBitTuple)(bitControl as IBitContained).Bit;

			if (_intBitTuple.MaskBit == null)
				return;

			if (!_intBitTuple.MaskBit.Writeable)
				return;

			if (!_intBitTuple.MaskBit.Online)
				throw Exceptions.CMODNotConnException;

			// Masking writes MaskVal. Unmasking writes its bitwise complement; for example,
			// MaskVal 1 gives ~1 = -2.
			WriteIntBit(_intBitTuple.MaskBit, mask ? _intBitTuple.MaskVal : ~_intBitTuple.MaskVal);
		}

		private void maskAllInt(bool mask)
		{
			// The connection is checked once up front, so mask-all fails before any bit is
			// written. Controls without a writeable mask bit are then skipped.
			if (!IsCmodConnected)
				throw Exceptions.CMODNotConnException;

			m_BitControls.ForEach(_bitControl => maskInt(_bitControl, mask));
		}

		#region Bit Control

		private void onBitControlClearButtonClick(object sender, EventArgs e)
		{
			var _bitControl = (InterruptBitControl)sender;

			try
			{
				clearInt(_bitControl);
			}
			catch (Exception _e)
			{
				// Exceptions are shown to the user with the control name in the title, and none
				// escapes the handler.
				ErrMsgBox.Show(FindForm(), _e, "Clear " + _bitControl.Name, TelneVoFontType.Message);
			}
		}

		private void onBitControlMaskButtonClick(object sender, EventArgs e)
		{
			var _bitControl = (InterruptBitControl)sender;

			try
			{
				// The requested state is Masked.Toggle() of the clicked control, so a click asks
				// for the opposite of what is shown.
				maskInt(_bitControl, _bitControl.Masked.Toggle());
			}
			catch (Exception _e)
			{
				ErrMsgBox.Show(FindForm(), _e, "Mask/Unmask " + _bitControl.Name, TelneVoFontType.Message);
			}
		}

		#endregion Bit Control

		#region Buttons

		private void ButtonMaskAll_Click(object sender, EventArgs e)
		{
			try
			{
				maskAllInt(true);
			}
			catch (Exception _e)
			{
				// Failures of mask-all or unmask-all are reported under the box title and not
				// rethrown.
				ErrMsgBox.Show(FindForm(), _e, "Mask All " + Title.EncloseDoubleQutoes(), TelneVoFontType.Message);
			}
		}

		private void ButtonUnmaskAll_Click(object sender, EventArgs e)
		{
			try
			{
				maskAllInt(false);
			}
			catch (Exception _e)
			{
				ErrMsgBox.Show(FindForm(), _e, "Unmask All " + Title.EncloseDoubleQutoes(), TelneVoFontType.Message);
			}
		}

		#endregion Buttons

		#endregion Event Handling
	}
}
