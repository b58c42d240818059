using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// A value text, its unit and a horizontal slider side by side. The slider runs over the raw
	/// values Minimum..Maximum; ConvBits and ConvTypes say how a raw value reads as a number:
	/// Signed takes it as a ConvBits-wide two's complement value (so Value may be negative and
	/// the slider runs from the most negative to the most positive value), and Reverse (also
	/// named Negative) turns the slider round so that it grows to the left, for values whose
	/// translation falls as the raw value rises.
	/// </summary>
	public class TextBoxHTrackBar : UserControl
	{
		#region Class values
		[Flags]
		public enum ConvType
		{
			None		= 0,
			Signed		= 1 << 0,
			Negative	= 1 << 1,
			Reverse		= Negative,
		}
		#endregion



		#region Properties
		public event EventHandler			ValueChanged;
		public event MouseEventHandler		HTrackBarMouseUp;
		public event KeyEventHandler		HTrackBarKeyDown;

		/// <summary>
		/// Gives the text for a value; without it the value is shown in decimal. A null result
		/// leaves the text as it is.
		/// </summary>
		[Browsable(false)]
		public Func<TextBoxHTrackBar, int, string> ValueToTextCallback { get; set; }

		protected TextBox	ValueTextBox { get { return this.m_TextBox; } }

		TextBox				m_TextBox		= new TextBox();
		Label				m_UnitLabel		= new Label();
		TrackBar			m_TrackBar		= new TrackBar();
		System.Windows.Forms.TableLayoutPanel m_Panel = new System.Windows.Forms.TableLayoutPanel();

		int					m_Value;
		int					m_Low, m_High;
		bool				m_TrackBarSetting;

		[DefaultValue(0)]
		public int Minimum
		{
			get { return this.m_Minimum; }
			set { this.m_Minimum = value; this.updateRange(); }
		} int m_Minimum;

		[DefaultValue(100)]
		public int Maximum
		{
			get { return this.m_Maximum; }
			set { this.m_Maximum = value; this.updateRange(); }
		} int m_Maximum = 100;

		[DefaultValue(0)]
		public int ConvBits
		{
			get { return this.m_ConvBits; }
			set { this.m_ConvBits = value; this.updateRange(); }
		} int m_ConvBits;

		[DefaultValue(ConvType.None)]
		public ConvType ConvTypes
		{
			get { return this.m_ConvTypes; }
			set { this.m_ConvTypes = value; this.updateRange(); }
		} ConvType m_ConvTypes;

		[DefaultValue(1)]
		public int SmallChange
		{
			get { return this.m_TrackBar.SmallChange; }
			set { this.m_TrackBar.SmallChange = value; }
		}

		[DefaultValue(5)]
		public int LargeChange
		{
			get { return this.m_TrackBar.LargeChange; }
			set { this.m_TrackBar.LargeChange = value; }
		}

		[DefaultValue(null)]
		public string Unit
		{
			get { return this.m_Unit; }
			set { this.m_Unit = value; this.m_UnitLabel.Text = value; }
		} string m_Unit;

		[DefaultValue(false)]
		public bool IsUnitHidden
		{
			get { return !this.m_UnitLabel.Visible; }
			set { this.m_UnitLabel.Visible = !value; }
		}

		/// <summary>
		/// The number the slider stands at: the raw value, or with Signed its signed reading.
		/// A value beyond the range is held at the nearest end.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get { return this.m_Value; }
			set { this.setValue(this.convert(value)); }
		}

		/// <summary>
		/// The text in the text box.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return this.m_TextBox.Text; }
			set { this.m_TextBox.Text = value; }
		}
		#endregion



		#region Constructor
		public TextBoxHTrackBar()
		{
			this.SuspendLayout();
			this.m_Panel.SuspendLayout();

			this.m_TextBox.Dock				= DockStyle.Fill;
			this.m_TextBox.Margin			= Padding.Empty;
			this.m_TextBox.ReadOnly			= true;

			this.m_UnitLabel.AutoSize		= true;
			this.m_UnitLabel.Dock			= DockStyle.Fill;
			this.m_UnitLabel.Margin			= new Padding(2, 0, 2, 0);
			this.m_UnitLabel.TextAlign		= ContentAlignment.MiddleLeft;

			this.m_TrackBar.AutoSize		= false;
			this.m_TrackBar.Dock			= DockStyle.Fill;
			this.m_TrackBar.Margin			= Padding.Empty;
			this.m_TrackBar.TickStyle		= TickStyle.None;
			this.m_TrackBar.SmallChange		= 1;
			this.m_TrackBar.LargeChange		= 5;
			this.m_TrackBar.ValueChanged	+= this.onTrackBarValueChanged;
			this.m_TrackBar.MouseUp			+= this.onTrackBarMouseUp;
			this.m_TrackBar.KeyDown			+= this.onTrackBarKeyDown;

			this.m_Panel.Dock				= DockStyle.Fill;
			this.m_Panel.Margin				= Padding.Empty;
			this.m_Panel.ColumnCount		= 3;
			this.m_Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
			this.m_Panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			this.m_Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
			this.m_Panel.RowCount			= 1;
			this.m_Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.m_Panel.Controls.Add(this.m_TextBox, 0, 0);
			this.m_Panel.Controls.Add(this.m_UnitLabel, 1, 0);
			this.m_Panel.Controls.Add(this.m_TrackBar, 2, 0);

			this.Controls.Add(this.m_Panel);

			this.updateRange();
			this.showValueText();

			this.m_Panel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		protected override Size DefaultSize
		{
			get { return new Size(200, 23); }
		}

		/// <summary>
		/// A text box's height, and room for the text and a usable slider.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(200, this.m_TextBox.PreferredHeight);
		}
		#endregion



		#region Protected methods
		protected virtual void OnValueChanged(EventArgs e)
		{
			this.ValueChanged.SafeInvoke(this, e);
		}

		/// <summary>
		/// Puts the text for the current value into the text box.
		/// </summary>
		protected void showValueText()
		{
			string text = (this.ValueToTextCallback != null) ? this.ValueToTextCallback(this, this.m_Value)
							: this.m_Value.ToString();
			if (text != null)
				this.m_TextBox.Text = text;
		}
		#endregion



		#region Private methods
		/// <summary>
		/// A raw or already signed value as the number it reads as (see ConvType.Signed).
		/// </summary>
		private int convert(int value)
		{
			return this.isSigned ? value.ForceToSigned(this.m_ConvBits) : value;
		}

		private bool isSigned
		{
			get { return this.m_ConvTypes.HasFlag(ConvType.Signed) && 2 <= this.m_ConvBits && this.m_ConvBits < 32; }
		}

		private int toTrackBarPosition(int value)
		{
			return this.m_ConvTypes.HasFlag(ConvType.Reverse) ? this.m_Low + this.m_High - value : value;
		}

		/// <summary>
		/// The slider spans the lowest to the highest reading of the raw values Minimum..Maximum;
		/// with Signed, raw values from the sign bit on read as negative numbers.
		/// </summary>
		private void updateRange()
		{
			int[] ends = { this.convert(this.m_Minimum), this.convert(this.m_Maximum) };
			if (this.isSigned)
			{
				int signBit = 1 << (this.m_ConvBits - 1);
				if (this.m_Minimum < signBit && signBit <= this.m_Maximum)
					ends = new[] { ends[0], ends[1], signBit - 1, -signBit };
			}
			this.m_Low	= ends.Min();
			this.m_High	= Math.Max(this.m_Low, ends.Max());

			this.m_TrackBarSetting = true;
			try
			{
				this.m_TrackBar.SetRange(this.m_Low, this.m_High);
			}
			finally
			{
				this.m_TrackBarSetting = false;
			}
			this.setValue(this.m_Value);
		}

		private void setValue(int value)
		{
			value = Math.Min(this.m_High, Math.Max(this.m_Low, value));

			this.m_TrackBarSetting = true;
			try
			{
				this.m_TrackBar.Value = this.toTrackBarPosition(value);
			}
			finally
			{
				this.m_TrackBarSetting = false;
			}

			if (this.m_Value == value)
				return;
			this.m_Value = value;
			this.showValueText();
			this.OnValueChanged(EventArgs.Empty);
		}
		#endregion



		#region Event handlers
		private void onTrackBarValueChanged(object sender, EventArgs e)
		{
			if (this.m_TrackBarSetting)
				return;

			int value = this.toTrackBarPosition(this.m_TrackBar.Value);
			if (this.m_Value == value)
				return;
			this.m_Value = value;
			this.showValueText();
			this.OnValueChanged(EventArgs.Empty);
		}

		private void onTrackBarMouseUp(object sender, MouseEventArgs e)
		{
			MouseEventHandler handler = this.HTrackBarMouseUp;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Raised after the slider has taken the key, so handlers see the value it moved to.
		/// </summary>
		private void onTrackBarKeyDown(object sender, KeyEventArgs e)
		{
			this.BeginInvoke((Action)(() =>
			{
				KeyEventHandler handler = this.HTrackBarKeyDown;
				if (handler != null)
					handler(this, e);
			}));
		}
		#endregion
	}



	/// <summary>
	/// A TextBoxHTrackBar whose text can be typed into: the text is turned into a value (by
	/// TextToValueCallback, or as a decimal number) when Enter is pressed or the box is left.
	/// </summary>
	public class TextBoxHTrackBarRW : TextBoxHTrackBar
	{
		public event EventHandler TextBoxValidated;
		public event EventHandler TextBoxEnter;
		public event EventHandler TextBoxLeave;

		[Browsable(false)]
		public Func<TextBoxHTrackBar, string, int> TextToValueCallback { get; set; }

		[DefaultValue(false)]
		public bool ReadOnlyText
		{
			get { return this.ValueTextBox.ReadOnly; }
			set { this.ValueTextBox.ReadOnly = value; }
		}

		public TextBoxHTrackBarRW()
		{
			this.ValueTextBox.ReadOnly		= false;
			this.ValueTextBox.Enter			+= (_sender, _e) => this.TextBoxEnter.SafeInvoke(this);
			this.ValueTextBox.Leave			+= (_sender, _e) => this.TextBoxLeave.SafeInvoke(this);
			this.ValueTextBox.Validated		+= (_sender, _e) => this.takeText();
			this.ValueTextBox.KeyDown		+= this.onTextBoxKeyDown;
		}

		private void onTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter)
				return;

			e.SuppressKeyPress = true;
			this.takeText();
			this.ValueTextBox.SelectAll();
		}

		private void takeText()
		{
			if (this.ReadOnlyText)
				return;

			int value;
			if (this.TextToValueCallback != null)
				value = this.TextToValueCallback(this, this.Text);
			else if (!int.TryParse(this.Text, out value))
				value = this.Value;

			this.Value = value;
			this.showValueText();
			this.TextBoxValidated.SafeInvoke(this);
		}
	}
}
