using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// The program's combo box (text alignment from AlraVio.MaximComboBox); with
	/// ReadOnlyTextField its text can only be chosen from the list, not typed.
	/// </summary>
	public class ComboBox : AlraVio.MaximComboBox
	{
		[DefaultValue(false)]
		public bool ReadOnlyTextField { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.ReadOnlyTextField)
				e.Handled = true;
			base.OnKeyPress(e);
		}
	}
}
