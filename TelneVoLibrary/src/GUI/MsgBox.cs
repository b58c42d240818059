/*
 * Shows modal message dialogs that are built in code on each call. The three public classes pick
 * an icon and a button set and pass them to MsgBoxForm.Show, which lays out the icon, text and
 * buttons, runs the dialog and disposes it. IconOf turns an icon name into a system icon. Only the
 * Yes/No box uses the returned result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelneVo.Resources;

namespace TelneVo.Library.GUI
{
	/// <summary>
	/// Shows an error's message.
	/// </summary>
	public static class ErrMsgBox
	{
		public static void Show(IWin32Window owner, Exception ex, string caption, TelneVoFontType fontType = TelneVoFontType.Message)
		{
			// Only ex.Message is shown, and ex must not be null.
			MsgBoxForm.Show(owner, ex.Message, caption, SystemIcons.Error, fontType, false);
		}
	}

	/// <summary>
	/// Asks a yes/no question; true for Yes.
	/// </summary>
	public static class YesNoMsgBox
	{
		/// <summary>
		/// iconName names a MessageBoxIcon ("Question", "Warning", ...); null gives the question
		/// icon.
		/// </summary>
		public static bool Show(Form owner, string text, string caption, string iconName)
		{
			return MsgBoxForm.Show(owner, text, caption, MsgBoxForm.IconOf(iconName, SystemIcons.Question), TelneVoFontType.Message, true);
		}
	}

	/// <summary>
	/// Shows a piece of information.
	/// </summary>
	public static class InfoMsgBox
	{
		/// <summary>
		/// iconName names a MessageBoxIcon ("Information", "Warning", ...); null gives the
		/// information icon.
		/// </summary>
		public static void Show(Form owner, string text, string caption, string iconName, TelneVoFontType fontType)
		{
			MsgBoxForm.Show(owner, text, caption, MsgBoxForm.IconOf(iconName, SystemIcons.Information), fontType, false);
		}
	}

	/// <summary>
	/// The modal box behind the message boxes: an icon, the text in the font of its type, and OK
	/// or Yes/No buttons.
	/// </summary>
	internal static class MsgBoxForm
	{
		public static Icon IconOf(string iconName, Icon fallback)
		{
			MessageBoxIcon icon;
			// Parsing ignores case and surrounding spaces, so " warning " gives the warning icon;
			// null or an unknown name gives fallback.
			if (iconName == null || !Enum.TryParse(iconName.Trim(), true, out icon))
				return fallback;

			switch (icon)
			{
				// Aliases share values, so "Stop" or "Hand" gives the error icon, "Exclamation"
				// the warning icon and "Asterisk" the default. None returns null, which leaves out
				// the picture box.
				case MessageBoxIcon.None:			return null;
				case MessageBoxIcon.Error:			return SystemIcons.Error;
				case MessageBoxIcon.Question:		return SystemIcons.Question;
				case MessageBoxIcon.Warning:		return SystemIcons.Warning;
				default:							return SystemIcons.Information;
			}
		}

		public static bool Show(IWin32Window owner, string text, string caption, Icon icon, TelneVoFontType fontType, bool yesNo)
		{
			using (Form form = new Form())
			using (Font font = FontManager.InheritFont(fontType, 1f, FontStyle.Regular))
			{
				form.Text				= caption;
				form.FormBorderStyle	= FormBorderStyle.FixedDialog;
				form.MinimizeBox		= false;
				form.MaximizeBox		= false;
				form.ShowInTaskbar		= false;
				form.StartPosition		= (owner != null) ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
				form.AutoSize			= true;
				form.AutoSizeMode		= AutoSizeMode.GrowAndShrink;
				form.Padding			= new Padding(12);

				System.Windows.Forms.TableLayoutPanel panel = new System.Windows.Forms.TableLayoutPanel()
				{
					AutoSize	= true,
					ColumnCount	= 2,
					RowCount	= 2,
				};
				if (icon != null)
					panel.Controls.Add(new PictureBox() { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 12, 0) }, 0, 0);
				// A maximum width of 600 with height 0 wraps long text instead of widening the
				// box.
				panel.Controls.Add(new Label() { Text = text, Font = font, AutoSize = true, MaximumSize = new Size(600, 0), Anchor = AnchorStyles.Left }, 1, 0);

				FlowLayoutPanel buttons = new FlowLayoutPanel()
				{
					AutoSize		= true,
					FlowDirection	= FlowDirection.RightToLeft,
					Anchor			= AnchorStyles.Right,
					Margin			= new Padding(0, 12, 0, 0),
				};
				if (yesNo)
				{
					Button yes = new Button() { Text = "&Yes", DialogResult = DialogResult.Yes, TabIndex = 0 };
					Button no = new Button() { Text = "&No", DialogResult = DialogResult.No, TabIndex = 1 };
					// Right-to-left flow puts the first added button rightmost, so No is added
					// first to land to the right of Yes.
					buttons.Controls.Add(no);
					buttons.Controls.Add(yes);
					// Enter presses Yes and Esc presses No; in the OK box both press OK.
					form.AcceptButton = yes;
					form.CancelButton = no;
				}
				else
				{
					Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK };
					buttons.Controls.Add(ok);
					form.AcceptButton = ok;
					form.CancelButton = ok;
				}
				panel.Controls.Add(buttons, 1, 1);
				form.Controls.Add(panel);

				// Closing with the title bar button gives Cancel, and the OK box never gives Yes,
				// so both return false.
				return form.ShowDialog(owner) == DialogResult.Yes;
			}
		}
	}
}
