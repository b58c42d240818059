using System;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// A titled tip that pops up under a control (e.g. the input rules of a text box while it has
	/// the focus) and stays until Hide.
	/// </summary>
	public class ControlTipPopUp
	{
		ToolTip m_ToolTip = new ToolTip();
		Control m_ShownOn;

		public string TipTitle
		{
			get { return this.m_ToolTip.ToolTipTitle; }
			set { this.m_ToolTip.ToolTipTitle = value; }
		}

		public void Show(Control control, string format, params object[] args)
		{
			this.Hide();
			this.m_ShownOn = control;
			this.m_ToolTip.Show(string.Format(format, args), control, 0, control.Height);
		}

		public void Hide()
		{
			if (this.m_ShownOn == null)
				return;
			this.m_ToolTip.Hide(this.m_ShownOn);
			this.m_ShownOn = null;
		}
	}
}
