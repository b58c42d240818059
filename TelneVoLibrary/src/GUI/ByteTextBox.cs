using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// A text box holding a number of BitLength bits, shown in hex ("0x3F"). Typed text is taken
	/// when the box is left or Enter is pressed; text that does not convert gives the old number
	/// back.
	/// </summary>
	public class ByteTextBox : TextBox
	{
		public event EventHandler NumberChanged;

		[DefaultValue(8)]
		public int BitLength
		{
			get { return this.m_BitLength; }
			set { this.m_BitLength = value; this.showNumber(); }
		} int m_BitLength = 8;

		[DefaultValue(0)]
		public int Number
		{
			get { return this.m_Number; }
			set
			{
				bool changed = (this.m_Number != value);
				this.m_Number = value;
				this.showNumber();
				if (changed)
					this.OnNumberChanged(EventArgs.Empty);
			}
		} int m_Number;

		/// <summary>
		/// Text shown until the next edit is taken, without changing Number.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string DisplayingText
		{
			set { base.Text = value; }
		}

		public ByteTextBox()
		{
			this.showNumber();
		}

		protected virtual void OnNumberChanged(EventArgs e)
		{
			this.NumberChanged.SafeInvoke(this, e);
		}

		protected virtual string ConvertNumberToString(int number)
		{
			return number.HexStringPrefixed0x(this.m_BitLength);
		}

		/// <summary>
		/// Hex with or without "0x"; false for other text or a number wider than BitLength.
		/// </summary>
		protected virtual bool TryConvertTextToNumber(string text, out int number)
		{
			number = 0;
			if (text == null)
				return false;
			text = text.Trim();
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				text = text.Substring(2);

			long value;
			if (!long.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
				return false;
			if (this.m_BitLength < 32 && (value >> this.m_BitLength) != 0 || (value >> 32) != 0)
				return false;

			number = (int)value;
			return true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Enter)
			{
				this.takeText();
				this.SelectAll();
				e.SuppressKeyPress = true;
			}
		}

		protected override void OnValidated(EventArgs e)
		{
			this.takeText();
			base.OnValidated(e);
		}

		private void takeText()
		{
			int number;
			if (this.TryConvertTextToNumber(this.Text, out number))
				this.Number = number;
			else
				this.showNumber();
		}

		private void showNumber()
		{
			base.Text = this.ConvertNumberToString(this.m_Number);
		}
	}
}
