using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// A check box drawn as a push button that stays down while checked; its text follows the
	/// state (TextOnChecked / TextOnUnchecked).
	/// </summary>
	public class ToggleButton : CheckBox
	{
		[DefaultValue(null)]
		public string TextOnChecked
		{
			get { return this.m_TextOnChecked; }
			set { this.m_TextOnChecked = value; this.updateText(); }
		} string m_TextOnChecked;

		[DefaultValue(null)]
		public string TextOnUnchecked
		{
			get { return this.m_TextOnUnchecked; }
			set { this.m_TextOnUnchecked = value; this.updateText(); }
		} string m_TextOnUnchecked;

		public ToggleButton()
		{
			this.Appearance	= Appearance.Button;
			this.TextAlign	= ContentAlignment.MiddleCenter;
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			this.updateText();
			base.OnCheckedChanged(e);
		}

		private void updateText()
		{
			string text = this.Checked ? this.m_TextOnChecked : this.m_TextOnUnchecked;
			if (text != null)
				this.Text = text;
		}
	}
}
