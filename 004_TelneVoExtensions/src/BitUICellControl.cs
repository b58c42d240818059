/*
 * Shows one bit field as a WinForms cell: a Panel whose single child, the body control, is picked
 * from the field's attributes, bit length and value descriptor, and is one of a read-only text
 * box, toggle button, text box with track bar, drop-down list or byte text box. Properties live in
 * an ObservableContainer whose change callback rebuilds the body when a shaping property changes,
 * or, when Value changes, pushes it into the body, refreshes the display text and raises
 * ValueChanged. Edits made in the body flow back by writing Value while m_BodyControlValueSetTap's
 * flag is held. Taps suspend layout during a rebuild and hold back ValueChanged, and a dirty flag
 * lets a held-back notice be raised when the tap resumes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using ComboBox = TelneVo.Library.GUI.ComboBox;
using TextBox = System.Windows.Forms.TextBox;



namespace TelneVo.Extensions
{
	[ToolboxItem(false)]
	public class BitUICellControl : Panel,
		INotifyValueChanged,
		IBitwiseOperable, IValueDescriptable, IValueDescriptName, IOpcodeOption
	{
		#region Class values
		/// <summary>
		/// Flags that can be combined. TextOnly also makes the ReadOnly property true, and it hides
		/// ValueDescriptor and ValueDescriptName.
		/// </summary>
		[Flags]
		public enum Attributes
		{
			None				= 0,
			ReadOnly			= 1 << 0, // 0x1
			TextOnly			= 1 << 1, // 0x2
			Hex					= 1 << 2, // 0x4
		}
		#endregion

		#region class ComboBoxItem
		/// <summary>
		/// Pairs a bit value with its display text, so the drop-down list can show text and still
		/// hand back the raw value when an item is selected.
		/// </summary>
		private class ComboBoxItem
		{
			#region Properties
			public int BitVal { get; private set; }
			public string DisplayString { get; private set; }
			#endregion

			#region Constructor, Destructor and etc.
			public ComboBoxItem(int bitVal, string displayString)
			{
				this.BitVal			= bitVal;
				this.DisplayString	= displayString;
			}

			/// <summary>
			/// The combo box shows items by their ToString, so this decides what appears in the
			/// list.
			/// </summary>
			public override string ToString()
			{
				return this.DisplayString;
			}
			#endregion
		}
		#endregion



		#region Properties
		[Browsable(false)]
		public object			Source { get; private set; }



		/// <summary>
		/// Has no owner or callbacks. Handlers write Value under this tap's flag, and the Value
		/// branch of handleObservablePropertiesChanged checks IsSuspended before pushing the value
		/// back into the body.
		/// </summary>
		private Tap				m_BodyControlValueSetTap		= new Tap(null, null, null);
		/// <summary>
		/// These three private events are reset in updateBodyControl and subscribed again in
		/// CreateBodyControl, so only the current body's handlers are attached.
		/// </summary>
		private event EventHandler m_BodyControlValueSet;
		private event EventHandler m_BodyControlValueTextCleared;
		private event EventHandler<SingleStringEventArgs> m_BodyControlUserValueTextSet;

		public event EventHandler	ValueChanged;

		/// <summary>
		/// Set by CreateBodyControl for each body kind and passed to GetBitValueDisplayString in
		/// updateValueText. It is false for text-only cells and for the track bar, which shows its
		/// own Unit.
		/// </summary>
		bool						m_HasValueTextUnit;

		ObservableContainer			m_ObservableProperties;

		/// <summary>
		/// Starts true. Cleared when ValueChanged is raised or discarded. If NotifyValueChanged
		/// returns early because the tap is suspended, it stays set, so the resume callback can
		/// still raise the pending notice.
		/// </summary>
		bool						m_IsValueDirty					= true;

		/// <summary>
		/// The body is always child 0 of the panel, and null when the panel has no children.
		/// </summary>
		Control BodyControl
		{
			get { return (0 < base.Controls.Count) ? base.Controls[0] : null; }
			set
			{
				if (object.ReferenceEquals(this.BodyControl, value))
					return;



				// Any previous body is removed and then disposed, so its handlers keyed by Tag can
				// no longer fire into this cell.
				Control oldBodyControl = this.BodyControl;
				if (oldBodyControl != null)
				{
					base.Controls.Clear();
					oldBodyControl.Dispose();
				}
				else
					base.Controls.Clear();



				if (value != null)
				{
					// Fills the whole panel and takes focus as the panel's first tab stop.
					value.Margin		= Padding.Empty;
					value.AutoSize		= true;
					value.Dock			= DockStyle.Fill;
					value.TabIndex		= 1;
					value.TabStop		= true;
					base.Controls.Add(value);
				}
			}
		}
		/// <summary>
		/// Hides the inherited Controls with a compile-time error so outside code cannot add
		/// children. Internal code goes through base.Controls, and the body is assumed to be child
		/// 0.
		/// </summary>
		[Browsable(false), Obsolete("Don't use", true)]
		public new Control.ControlCollection Controls
		{
			get { return null; }
		}



		[Browsable(false)]
		public Tap				UpdateTap { get { return this.m_UpdateTap; } } Tap m_UpdateTap;
		[Browsable(false)]
		public bool				IsValueDirty { get { return this.m_IsValueDirty; } }
		[Browsable(false)]
		public Tap				ValueChangedEventTap { get { return this.m_ValueChangedEventTap; } } Tap m_ValueChangedEventTap;

		[Browsable(false)]
		public bool				HasSignBit
		{
			get { return this.m_ObservableProperties.GetObservable<bool>(() => this.HasSignBit); }
			protected set { this.m_ObservableProperties.SetObservable<bool>(() => this.HasSignBit, value); }
		}

		[Browsable(false)]
		public virtual int		BitShift
		{
			get { return this.m_ObservableProperties.GetObservable<int>(() => this.BitShift); }
			protected set { this.m_ObservableProperties.SetObservable<int>(() => this.BitShift, value); }
		}

		[Browsable(false)]
		public virtual int		BitLength
		{
			get { return this.m_ObservableProperties.GetObservable<int>(() => this.BitLength); }
			protected set { this.m_ObservableProperties.SetObservable<int>(() => this.BitLength, value); }
		}

		[Browsable(false)]
		public virtual string	BitName
		{
			get { return this.m_ObservableProperties.GetObservable<string>(() => this.BitName); }
			protected set { this.m_ObservableProperties.SetObservable<string>(() => this.BitName, value); }
		}



		[Browsable(false)]
		public virtual ValueDescriptor ValueDescriptor
		{
			// Returns null for text-only cells even when a descriptor was given.
			get { return (!TextOnly) ? this.m_ValueDescriptor : null; }
			protected set { this.m_ValueDescriptor = value; this.m_ObservableProperties.NotifyPropertyChanged<ValueDescriptor>(() => this.ValueDescriptor); }
		} ValueDescriptor m_ValueDescriptor;

		[Browsable(false)]
		public virtual string	ValueDescriptName
		{
			get { return (!TextOnly) ? this.m_ValueDescriptName : null; }
			protected set { this.m_ValueDescriptName = value; this.m_ObservableProperties.NotifyPropertyChanged<string>(() => this.ValueDescriptName); }
		} string m_ValueDescriptName;



		[Browsable(false)]
		public virtual int		OpcodeOption
		{
			get { return this.m_OpcodeOption; }
			// Stored twice: the getter reads the field, while the observable copy is what raises
			// the change notice.
			protected set { this.m_OpcodeOption = value; this.m_ObservableProperties.SetObservable<int>(() => this.OpcodeOption, value); }
		} int m_OpcodeOption;



		[Browsable(false)]
		public Attributes		Attrs
		{
			get { return this.m_ObservableProperties.GetObservable<Attributes>(() => this.Attrs); }
			private set { this.m_ObservableProperties.SetObservable<Attributes>(() => this.Attrs, value); }
		}
		[Browsable(false)]
		public bool				ReadOnly
		{
			// TextOnly counts as read-only even without the ReadOnly flag.
			get { return TextOnly || Attrs.HasFlag(Attributes.ReadOnly); }
		}
		[Browsable(false)]
		public bool				TextOnly
		{
			get { return Attrs.HasFlag(Attributes.TextOnly); }
		}



		[Browsable(false)]
		public string			ValueText
		{
			// Reads and writes the body's Text, so it needs a body to exist.
			get { return this.BodyControl.Text; }
			private set { this.BodyControl.Text = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int				Value
		{
			get { return this.m_ObservableProperties.GetObservable<int>(() => this.Value); }
			set { this.m_ObservableProperties.SetObservable<int>(() => this.Value, value); }
		}
		#endregion



		#region Constructor, Destructor and etc.
		/// <summary>
		/// Builds the container and taps that every property accessor relies on. Both public
		/// constructors chain here before setting anything.
		/// </summary>
		private BitUICellControl()
		{
			this.m_ObservableProperties	= new ObservableContainer(this, onObservablePropertiesChanged, true, false);
			this.m_ValueChangedEventTap	= new Tap(this, onValueChangedEventTapSuspended, onValueChangedEventTapResumed);
			this.m_UpdateTap			= new Tap(this, onUpdateTapSuspended, onUpdateTapResumed);
		}

		public BitUICellControl(object source,
			bool hasSignBit, int bitShift, int bitLength, ValueDescriptor valueDescriptor, Attributes attrs,
			string BitName, int opt)
			: this()
		{
			this.Source		= source;

			// Holding both flags covers the whole group of assignments. The body is built only by
			// updateBodyControl, which runs from the property-change handler when ValueDescriptor,
			// BitLength, HasSignBit or Attrs is reported as changed.
			using (this.m_ObservableProperties.PropertyChangedEventTap.GetOneTimeFlag())
			using (this.m_ValueChangedEventTap.GetOneTimeFlag())
			{
				this.HasSignBit				= hasSignBit;
				this.BitShift				= bitShift;
				this.BitLength				= bitLength;
				this.ValueDescriptor		= valueDescriptor;
				this.Attrs					= attrs;
				this.ValueDescriptName		= BitName;
				this.OpcodeOption			= opt;
			}
		}

		/// <summary>
		/// Without a source, name or option, the PDO suffix in updateValueText can never appear for
		/// this cell.
		/// </summary>
		public BitUICellControl(bool hasSignBit, int bitShift, int bitLength, ValueDescriptor valueDescriptor, Attributes attrs)
			: this(null, hasSignBit, bitShift, bitLength, valueDescriptor, attrs, null, 0)
		{
		}

		static int s_PreferredHeight = 23;

		/// <summary>
		/// Keeps the width the panel computes but fixes the height at 23 pixels.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			int width = base.GetPreferredSize(proposedSize).Width;
			int height = BitUICellControl.s_PreferredHeight;

			return new Size(width, height);
		}
		#endregion
		


		#region Public methods
		/// <summary>
		/// Raises only the clear handler the current body subscribed. The drop-down list and text
		/// boxes clear, and other bodies do nothing.
		/// </summary>
		public void ClearValueText()
		{
			ThreadTool.SafeInvoke(this.m_BodyControlValueTextCleared, this);
		}

		/// <summary>
		/// Only text-only cells subscribe to this event, so for other body kinds the text is not
		/// set.
		/// </summary>
		public void UserValueText(string text)
		{
			ThreadTool.SafeInvoke(this.m_BodyControlUserValueTextSet, this, new SingleStringEventArgs(text));
		}

		/// <summary>
		/// Drops a pending notice, so a later resume of m_ValueChangedEventTap will not raise
		/// ValueChanged for it.
		/// </summary>
		public void DiscardPendingValueChanged()
		{
			this.m_IsValueDirty = false;
		}

		public void NotifyValueChanged()
		{
			// Returns without clearing the dirty flag, which leaves the notice pending for
			// onValueChangedEventTapResumed.
			if (this.m_ValueChangedEventTap.IsSuspended)
				return;

			// Text-only cells never raise ValueChanged, but they still count the change as
			// handled.
			if (!TextOnly)
				ThreadTool.SafeInvoke(this.ValueChanged, this);

			this.m_IsValueDirty = false;
		}
		#endregion



		#region Protected-virtual Methods
		protected override void OnClientSizeChanged(EventArgs e)
		{
			base.OnClientSizeChanged(e);

			this.SuspendLayout();
			if (this.BodyControl != null)
			{
				this.BodyControl.SuspendLayout();
				// Sizes the body to the panel's client area so the body follows resizes even
				// outside docking.
				this.BodyControl.ClientSize = this.ClientSize;
				this.BodyControl.ResumeLayout(false);
				this.BodyControl.PerformLayout();
			}
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Picks the body by checking in order: text only, read-only, one bit, a value formula with
		/// at least four bits, a value description, and otherwise a byte text box. A 1-bit field
		/// that also has a formula gets a toggle button, because the 1-bit check comes first. A
		/// 3-bit field with a formula falls through to the drop-down list or the byte text box.
		/// </summary>
		protected virtual Control CreateBodyControl()
		{
			// Only this kind accepts text set from outside through UserValueText.
			if (TextOnly)
			{
				this.m_BodyControlValueTextCleared		+= onTextBoxCleared;
				this.m_BodyControlUserValueTextSet		+= onTextBoxUserValueTextSet;
				this.m_HasValueTextUnit = false;

				return new TextBox()
				{
					Tag			= this,
					ReadOnly	= true,
				};
			}
			else if (ReadOnly)
			{
				// A read-only cell can be cleared but not given free text. Its value is shown
				// through updateValueText with the unit.
				this.m_BodyControlValueTextCleared		+= onTextBoxCleared;
				this.m_HasValueTextUnit = true;

				return new TextBox()
				{
					Tag			= this,
					ReadOnly	= true,
				};
			}
			else
			{
				// Unchecked shows the display string for 0 and checked shows it for 1, and the
				// Value written back is Checked converted to 0 or 1.
				if (this.BitLength == 1)
				{
					this.m_BodyControlValueSet			+= onToggleButtonValueSet;
					this.m_HasValueTextUnit = true;

					ToggleButton ret = new ToggleButton()
					{
						Tag				= this,
						AutoCheck		= true,
						TextOnUnchecked	= this.GetBitValueDisplayString(0, true),
						TextOnChecked	= this.GetBitValueDisplayString(1, true),
					};
					ret.CheckedChanged	+= onToggleButtonCheckedChanged;

					return ret;
				}
				else if (this.ValueFormulaAvailable() && 4 <= this.BitLength) // enable only if the bit length is greater than or equal to 4.
				{
					// The range comes from the descriptable bit limits, and the text conversion
					// goes through the callbacks below, so typing and the track bar share one
					// mapping.
					this.m_BodyControlValueSet			+= onTextBoxHTrackBarValueSet;

					this.m_HasValueTextUnit = false;

					TextBoxHTrackBarRW ret = new TextBoxHTrackBarRW()
					{
						Tag					= this,
						ReadOnlyText		= false,
						SmallChange			= 1,
						LargeChange			= 10,
						Unit				= this.ValueFormulaUnit(),
						Minimum				= this.MinBitValueDescriptable(),
						Maximum				= this.MaxBitValueDescriptable(),
						ConvBits			= this.BitLength,
						ConvTypes			= TextBoxHTrackBar.ConvType.None,
					};
					// A 1-bit field is never marked signed.
					if (this.HasSignBit && 1 < this.BitLength)
					   ret.ConvTypes								|= TextBoxHTrackBar.ConvType.Signed;
					// Marks a decreasing formula, where the largest bit value maps to a smaller
					// human value than the smallest one.
					if (1.0 * this.MaxBitValueToHumanValue() < 1.0 * this.MinBitValueToHumanValue())
					   ret.ConvTypes								|= TextBoxHTrackBar.ConvType.Negative;

					ret.ValueChanged								+= onTextBoxHTrackBarValueChanged;
					ret.HTrackBarMouseUp							+= onTextBoxHTrackBarHTrackBarMouseUp;
					ret.HTrackBarKeyDown							+= onTextBoxHTrackBarHTrackBarKeyDown;

					ret.ValueToTextCallback							= cbTextBoxHTrackBarValueToTextCallback;
					ret.TextToValueCallback							= cbTextBoxHTrackBarTextToValueCallback;

					ret.TextBoxValidated							+= onTextBoxHTrackBarTextBoxValidated;
					ret.TextBoxEnter								+= onTextBoxHTrackBarTextBoxEnter;
					ret.TextBoxLeave								+= this.onTextBoxHTrackBarTextBoxLeave;

					return ret;
				}
				else if (this.ValueDescriptionAvailable())
				{
					this.m_BodyControlValueSet			+= onComboBoxValueSet;
					this.m_BodyControlValueTextCleared	+= onComboBoxCleared;
					this.m_HasValueTextUnit = true;

					ComboBox ret	= new ComboBox();
					// Filling the list can change the selection, so the ValueChanged tap is held
					// while items are added.
					using (this.m_ValueChangedEventTap.GetOneTimeFlag())
					{
						ret.Tag					= this;
						ret.DropDownStyle		= ComboBoxStyle.DropDownList;
						ret.FormattingEnabled	= true;
						ret.BackColor			= Color.White;

						ret.ReadOnlyTextField	= true;
						ret.TextAlign			= HorizontalAlignment.Left;
						ret.TextAlignDropDownList
												= HorizontalAlignment.Left;

						ret.BeginUpdate();
						// When the descriptor has no meaningful default, only its own keys are
						// listed. Otherwise every integer from the minimum to the maximum
						// descriptable value is listed, for example 0 to 7 giving eight items.
						if (this.ValueDescriptor.Default.IsNotMeaningful())
						{
							foreach (int key in this.ValueDescriptor.Keys)
							{
								ComboBoxItem item = new ComboBoxItem(key, this.GetBitValueDisplayString(key, true));
								ret.Items.Add(item);
							}
						}
						else
						{
							for (int key = this.MinBitValueDescriptable(); key <= this.MaxBitValueDescriptable(); ++key)
							{
								ComboBoxItem item = new ComboBoxItem(key, this.GetBitValueDisplayString(key, true));
								ret.Items.Add(item);
							}
						}
						ret.EndUpdate();
					}

					ret.SelectedIndexChanged					+= onComboBoxSelectedIndexChanged;

					return ret;
				}
				else
				{
					// Fallback editor for a number with BitLength bits, used when no formula or
					// description applies.
					this.m_BodyControlValueSet			+= onByteTextBoxValueSet;
					this.m_HasValueTextUnit = true;

					ByteTextBox ret = new ByteTextBox()
					{
						Tag				= this,
						BitLength		= this.BitLength,
					};
					ret.NumberChanged   += onByteTextBoxNumberChanged;

					return ret;
				}
			}
		}
		#endregion



		#region Private methods
		/// <summary>
		/// Layout stays suspended through the update tap while the body is swapped.
		/// </summary>
		private void updateBodyControl()
		{
			using (this.m_UpdateTap.GetOneTimeFlag())
			{
				// Clears the handlers of the previous body kind before CreateBodyControl
				// subscribes new ones. Without this, the handlers from each rebuild would pile up.
				this.m_BodyControlValueSet				= null;
				this.m_BodyControlValueTextCleared		= null;
				this.m_BodyControlUserValueTextSet		= null;

				Control bodyControl = this.CreateBodyControl();
				bodyControl.SuspendLayout();
				this.BodyControl						= bodyControl;
				bodyControl.ResumeLayout(false);
				bodyControl.PerformLayout();
			}
		}

		/// <summary>
		/// Writes the display string into the body, then for PDO1 to PDO9 with OpcodeOption 1 and a
		/// nonzero Value, appends a decoded supply description. Any other pattern in the top two
		/// bits gets no suffix.
		/// </summary>
		private void updateValueText()
		{
			if (!TextOnly)
			{
				this.ValueText	= this.GetBitValueDisplayString(this.Value, m_HasValueTextUnit);

                // ValueDescriptName can be null, so it is replaced with an empty string before
                // comparing.
                string desc = this.ValueDescriptName ?? string.Empty;
                int opt = this.OpcodeOption;
                if (desc.Equals("PDO1") || desc.Equals("PDO2") || desc.Equals("PDO3")
                    || desc.Equals("PDO4") || desc.Equals("PDO5") || desc.Equals("PDO6")
                    || desc.Equals("PDO7") || desc.Equals("PDO8") || desc.Equals("PDO9"))
                {
                    if (opt == 1)
                    {
                        if (this.Value != 0)
                        {
                            // Fixed supply PDO
                            if ((this.Value & 0xC0000000L) == 0)
                            {
                                // Voltage is bits 10 to 19 in 50 mV steps and current is bits 0 to
                                // 9 in 10 mA steps. For example, 0x0001912C gives 100 × 50 = 5000
                                // mV and 300 × 10 = 3000 mA, so " (5V, Max 3A)" is appended. The
                                // "##.##" format drops leading zeros, so 0.5 A prints as ".5".
                                int vol = ((this.Value & 0x000FFC00) >> 10) * 50;
                                int cur = (this.Value & 0x000003FF) * 10;
                                double volD = (double)vol / 1000;
                                double curD = (double)cur / 1000;
                                string curStr = curD.ToString("##.##");
                                string volStr = volD.ToString("##.##");
                                this.ValueText += "     (" + volStr + "V, Max " + curStr + "A)";
                            }
                            // Augmented (programmable) supply PDO
                            else if ((this.Value & 0xC0000000L) == 0xC0000000L)
                            {
                                // Current is bits 0 to 6 in 50 mA steps, maximum voltage is bits
                                // 17 to 24 and minimum voltage is bits 8 to 15, both in 100 mV
                                // steps. For example, fields of 60, 59 and 33 print " (3.3V ~
                                // 5.9V, Max 3A)".
                                int max_curr = (this.Value & 0x0000007F) * 50;
                                int max_vol = ((this.Value & 0x01FF0000) >> 17) * 100;
                                int min_vol = ((this.Value & 0x0000FF00) >> 8) * 100;

                                double max_vol_D = (double)max_vol / 1000;
                                double min_vol_D = (double)min_vol / 1000;
                                double max_curr_D = (double)max_curr / 1000;

                                string curStr = max_curr_D.ToString("##.##");
                                string maxvolStr = max_vol_D.ToString("##.##");
                                string minvolStr = min_vol_D.ToString("##.##");
                                this.ValueText += "     (" + minvolStr + "V ~ " + maxvolStr + "V, Max " + curStr + "A)";
                            }
                        }
                    }
                }
            }
		}

		/// <summary>
		/// Called when the ValueChanged tap resumes. It raises the notice only if a change is still
		/// pending.
		/// </summary>
		private void notifyValueChanged()
		{
			if (!this.m_IsValueDirty)
				return;

			this.NotifyValueChanged();
		}


		#region ObservableProperties event handler
		/// <summary>
		/// Structural properties take priority. If one of them changed in the same batch as Value,
		/// the body is rebuilt and the text refreshed, but the Value branch does not run.
		/// </summary>
		private void handleObservablePropertiesChanged(string[] propertyNames)
		{
			if (this.m_ObservableProperties.CheckNullPropertyChanged(propertyNames))
				return;

			// These four decide which body is built. Other properties, such as BitShift, BitName
			// or OpcodeOption, do not trigger a rebuild.
			if (this.m_ObservableProperties.CheckPropertyChanged<ValueDescriptor>(propertyNames, () => this.ValueDescriptor)
			 || this.m_ObservableProperties.CheckPropertyChanged<int>(propertyNames, () => this.BitLength)
			 || this.m_ObservableProperties.CheckPropertyChanged<bool>(propertyNames, () => this.HasSignBit)
			 || this.m_ObservableProperties.CheckPropertyChanged<Attributes>(propertyNames, () => this.Attrs))
			{
				this.updateBodyControl();
				this.updateValueText();
			}
			else
			if (this.m_ObservableProperties.CheckPropertyChanged<int>(propertyNames, () => this.Value))
			{
				// Marked dirty first, so that if NotifyValueChanged is held back by the tap, the
				// notice is still raised on resume.
				this.m_IsValueDirty		= true;

				// Skipped when the change came from the body itself, because its handler holds
				// this tap's flag. Pushing the value back would echo into the same control.
				if (!this.m_BodyControlValueSetTap.IsSuspended)
					ThreadTool.SafeInvoke(this.m_BodyControlValueSet, this);

				this.updateValueText();

				this.NotifyValueChanged();
			}
		}
		#endregion


		#region m_UpdateTap handler
		private void handleUpdateTapSuspended()
		{
			this.SuspendLayout();
		}

		private void handleUpdateTapResumed()
		{
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion



		#region Event delegate method
		/// <summary>
		/// The handlers are static, so the instance is recovered from the container's Owner and the
		/// work is passed through BestInvokeSync.
		/// </summary>
		static void onObservablePropertiesChanged(object sender, PropertyChangedEventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)((ObservableContainer)sender).Owner;
			_this.BestInvokeSync(_this.handleObservablePropertiesChanged, e.PropertyNames());
		}

		static void onValueChangedEventTapSuspended(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The Tap's Owner is this cell, as set in the private constructor.
		/// </summary>
		static void onValueChangedEventTapResumed(object sender, EventArgs e)
		{
			Tap tap = (Tap)sender;
			BitUICellControl _this = (BitUICellControl)tap.Owner;
			_this.notifyValueChanged();
		}


		/// <summary>
		/// Suspend and resume wrap updateBodyControl, so the panel lays out once after the body is
		/// swapped.
		/// </summary>
		static void onUpdateTapSuspended(object sender, EventArgs e)
		{
			Tap tap = (Tap)sender;
			BitUICellControl _this = (BitUICellControl)tap.Owner;
			_this.BestInvokeSync(_this.handleUpdateTapSuspended);
		}

		static void onUpdateTapResumed(object sender, EventArgs e)
		{
			Tap tap = (Tap)sender;
			BitUICellControl _this = (BitUICellControl)tap.Owner;
			_this.BestInvokeSync(_this.handleUpdateTapResumed);
		}
		#endregion



		#region Delegate methods
		#region Textbox delegates
		/// <summary>
		/// Removes the stored Value before clearing the text, so the cell holds no value until a
		/// new one is set.
		/// </summary>
		static void onTextBoxCleared(object sender, EventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)sender;
			TextBox textBox = _this.BodyControl as TextBox;
			if (textBox == null)
				return;

			_this.m_ObservableProperties.RemoveKey<int>(() => _this.Value);
			textBox.BestInvokeSync(() => textBox.Text = null);
		}

		/// <summary>
		/// Sets the text of a text-only cell directly, without touching Value.
		/// </summary>
		static void onTextBoxUserValueTextSet(object sender, SingleStringEventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)sender;
			TextBox textBox = _this.BodyControl as TextBox;
			if (textBox == null)
				return;

			textBox.BestInvokeSync(() => textBox.Text = e.StringArg);
		}
		#endregion



		#region ToggleButton delegates
		/// <summary>
		/// Any nonzero Value shows as checked.
		/// </summary>
		static void onToggleButtonValueSet(object sender, EventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)sender;
			ToggleButton toggleButton = _this.BodyControl as ToggleButton;
			if (toggleButton == null)
				return;

			toggleButton.Checked = (_this.Value != 0);
		}

		static void onToggleButtonCheckedChanged(object sender, EventArgs e)
		{
			ToggleButton toggleButton = (ToggleButton)sender;
			BitUICellControl _this = (BitUICellControl)toggleButton.Tag;
			// Ignores events from a body that has since been replaced. This same guard is repeated
			// in every body handler.
			if (!object.ReferenceEquals(_this.BodyControl, toggleButton))
				return;

			// The flag keeps the new Value from being pushed back into the toggle button by
			// handleObservablePropertiesChanged.
			using (_this.m_BodyControlValueSetTap.GetOneTimeFlag())
				_this.Value = toggleButton.Checked.ToInt();
		}
		#endregion



		#region TextBoxHTrackBar delegates
		static void onTextBoxHTrackBarValueSet(object sender, EventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)sender;
			TextBoxHTrackBarRW textBoxHTrackBar = _this.BodyControl as TextBoxHTrackBarRW;
			if (textBoxHTrackBar == null)
				return;

			textBoxHTrackBar.Value = _this.Value;
		}

		/// <summary>
		/// Track bar and text edits become Value here, with the echo back into the control
		/// suppressed.
		/// </summary>
		static void onTextBoxHTrackBarValueChanged(object sender, EventArgs e)
		{
			TextBoxHTrackBarRW textBoxHTrackBar
										= (TextBoxHTrackBarRW)sender;
			BitUICellControl _this		= (BitUICellControl)textBoxHTrackBar.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, textBoxHTrackBar))
				return;

			using (_this.m_BodyControlValueSetTap.GetOneTimeFlag())
				_this.Value				= textBoxHTrackBar.Value;
		}

		static void onTextBoxHTrackBarHTrackBarMouseUp(object sender, MouseEventArgs e)
		{
		}

		static void onTextBoxHTrackBarHTrackBarKeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Track bar values are shown without the unit, because the control shows Unit itself. A
		/// stale caller gets null.
		/// </summary>
		static string cbTextBoxHTrackBarValueToTextCallback
			(TextBoxHTrackBar caller, int value)
		{
			BitUICellControl _this		= (BitUICellControl)caller.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, caller))
				return null;

			return _this.GetBitValueDisplayString(value, false);
		}

		/// <summary>
		/// Turns typed text into a bit value. If the text cannot be parsed, the control's current
		/// value is returned, so bad input leaves the value unchanged.
		/// </summary>
		static int cbTextBoxHTrackBarTextToValueCallback
			(TextBoxHTrackBar caller, string text)
		{
			BitUICellControl _this		= (BitUICellControl)caller.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, caller))
				throw Exceptions.Unreachable;

			int retVal;
			if (_this.TryStringToBitValue(text, out retVal))
				return retVal;

			return caller.Value;
		}

		/// <summary>
		/// Unlike the other handlers, this writes Value without the flag, so the value is pushed
		/// back through onTextBoxHTrackBarValueSet and the control shows the normalized text.
		/// </summary>
		static void onTextBoxHTrackBarTextBoxValidated(object sender, EventArgs e)
		{
			TextBoxHTrackBarRW textBoxHTrackBar
										= (TextBoxHTrackBarRW)sender;
			BitUICellControl _this		= (BitUICellControl)textBoxHTrackBar.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, textBoxHTrackBar))
				return;

			_this.Value					= textBoxHTrackBar.Value;
		}

		/// <summary>
		/// On focus, shows the allowed bit range in hex and the human-value range, then switches
		/// the text to the hex form of Value for editing. Cells without a value description show no
		/// tip and keep their text.
		/// </summary>
		static void onTextBoxHTrackBarTextBoxEnter(object sender, EventArgs e)
		{
			TextBoxHTrackBarRW textBoxHTrackBar
										= (TextBoxHTrackBarRW)sender;
			BitUICellControl _this		= (BitUICellControl)textBoxHTrackBar.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, textBoxHTrackBar))
				return;

			if (!_this.ValueDescriptionAvailable())
				return;

			string minHexString = _this.GetBitValueHexString(_this.MinBitValueDescriptable());
			string maxHexString = _this.GetBitValueHexString(_this.MaxBitValueDescriptable());
			string bitTip = MyString.Format("Values for bits      {0} ~ {1}", minHexString, maxHexString);

			double[] humanValueLimits = _this.FindHumanValueLimits();
			string minHumanValueString = SyntaxTool.DoubleToString(humanValueLimits.Min());
			string maxHumanValueString = SyntaxTool.DoubleToString(humanValueLimits.Max());
			string translatedTip = MyString.Format("Translated values    {0} ~ {1}", minHumanValueString, maxHumanValueString);

			// The title says an "=" prefix enters a translated value. Parsing that form is left to
			// TryStringToBitValue.
			_this.m_TextBoxHTrackBarTipPopUp.TipTitle	= "Allowed input: (prefix \"=\" for the translated)";
			_this.m_TextBoxHTrackBarTipPopUp.Show(textBoxHTrackBar, "{0}\r\n{1}", bitTip, translatedTip);

			textBoxHTrackBar.IsUnitHidden				= true;
			// The unit is hidden here so the raw hex text can be edited. The Leave handler shows
			// it again.
			textBoxHTrackBar.Text						= _this.GetBitValueHexString(_this.Value);
		} private ControlTipPopUp m_TextBoxHTrackBarTipPopUp	= new ControlTipPopUp();

		/// <summary>
		/// Undoes the Enter handler: shows the unit again and hides the tip.
		/// </summary>
		private void onTextBoxHTrackBarTextBoxLeave(object sender, EventArgs e)
		{
			TextBoxHTrackBarRW textBoxHTrackBar
										= (TextBoxHTrackBarRW)sender;
			BitUICellControl _this		= (BitUICellControl)textBoxHTrackBar.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, textBoxHTrackBar))
				return;

			textBoxHTrackBar.IsUnitHidden	= false;
			_this.m_TextBoxHTrackBarTipPopUp.Hide();
		}
		#endregion



		#region ComboBox delegates
		static void onComboBoxValueSet(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Removes the stored Value, then clears the selection. The selection handler ignores a
		/// null item, so clearing does not write a new value.
		/// </summary>
		static void onComboBoxCleared(object sender, EventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)sender;
			ComboBox comboBox = _this.BodyControl as ComboBox;
			if (comboBox == null)
				return;

			_this.m_ObservableProperties.RemoveKey<int>(() => _this.Value);
			comboBox.BestInvokeSync(() => comboBox.SelectedItem = null);
		}

		/// <summary>
		/// Only a real selection updates Value. A cleared selection leaves Value as it is.
		/// </summary>
		static void onComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox comboBox			= (ComboBox)sender;
			BitUICellControl _this		= (BitUICellControl)comboBox.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, comboBox))
				return;

			using (_this.m_BodyControlValueSetTap.GetOneTimeFlag())
			{
				int? bitVal				= (comboBox.SelectedItem != null) ? ((ComboBoxItem)comboBox.SelectedItem).BitVal
													: (int?)null;
				if (bitVal != null)
					_this.Value			= bitVal.Value;
			}
		}
		#endregion



		#region ByteTextBox delegates
		/// <summary>
		/// Shows the current Value in the byte text box. Edits come back through
		/// onByteTextBoxNumberChanged.
		/// </summary>
		static void onByteTextBoxValueSet(object sender, EventArgs e)
		{
			BitUICellControl _this = (BitUICellControl)sender;
			ByteTextBox byteTextBox = _this.BodyControl as ByteTextBox;
			if (byteTextBox == null)
				return;

			byteTextBox.Number = _this.Value;
		}

		/// <summary>
		/// Writes the edited number to Value under the flag, so it is not pushed back into the same
		/// text box.
		/// </summary>
		static void onByteTextBoxNumberChanged(object sender, EventArgs e)
		{
			ByteTextBox byteTextBox
										= (ByteTextBox)sender;
			BitUICellControl _this		= (BitUICellControl)byteTextBox.Tag;
			if (!object.ReferenceEquals(_this.BodyControl, byteTextBox))
				return;

			using (_this.m_BodyControlValueSetTap.GetOneTimeFlag())
				_this.Value				= byteTextBox.Number;
		}
		#endregion
		#endregion
	}
}
