using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// Table layout of the program's panels; double-buffered so rows of cells redraw without
	/// flicker.
	/// </summary>
	public class TableLayoutPanel : System.Windows.Forms.TableLayoutPanel
	{
		public TableLayoutPanel()
		{
			this.DoubleBuffered = true;
		}
	}

	public class GroupBox : System.Windows.Forms.GroupBox
	{
	}

	/// <summary>
	/// Base of the program's forms.
	/// </summary>
	public class TelneVoFormBase : Form
	{
	}

	/// <summary>
	/// Base of the program's pages and panels.
	/// </summary>
	public class TelneVoUserControlBase : UserControl
	{
	}

	/// <summary>
	/// A page the host window shows and navigates; sub-pages are picked by key.
	/// </summary>
	public interface IPage
	{
		event EventHandler SelectedSubPageChanged;

		Control PageControl { get; }
		string PageTitle { get; }
		IEnumerable<string> SubPageKeys { get; }
		string SelectedSubPageKey { get; }

		void SelectSubPage(string key);
	}

	public class MaximToolTip : ToolTip
	{
		/// <summary>
		/// Shows the text beside the mouse cursor over the control, until RemoveAll or the next
		/// call.
		/// </summary>
		public void ShowOnCursor(Control control, string text)
		{
			Point point = control.PointToClient(Cursor.Position);
			point.Offset(0, SystemInformation.CursorSize.Height / 2);
			this.Show(text, control, point);
		}
	}
}
