using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TelneVo.Resources
{
	/// <summary>
	/// The uses the program picks fonts for.
	/// </summary>
	public enum TelneVoFontType
	{
		Message,
		Icon,
		LucidaConsole08,
		RegisterGridViewContextMenu,
	}

	/// <summary>
	/// Texts of the program's user interface.
	/// </summary>
	public static class MultiLanguageText
	{
	}

	/// <summary>
	/// Gives the program's fonts. It ships no private (embedded) font files, so the system fonts
	/// serve and there are no private font notices.
	/// </summary>
	public static class FontManager
	{
		public static string DefaultPrivateFontCopyright { get { return null; } }
		public static string MonospacePrivateFontCopyright { get { return null; } }

		/// <summary>
		/// Lucida Console where it is installed, else the system's monospace family.
		/// </summary>
		public static FontFamily MonospaceFontFamily
		{
			get
			{
				FontFamily lucida = FontFamily.Families.FirstOrDefault(_family => _family.Name == "Lucida Console");
				return lucida ?? FontFamily.GenericMonospace;
			}
		}

		/// <summary>
		/// The font of the given use, its size scaled, in the given style.
		/// </summary>
		public static Font InheritFont(TelneVoFontType fontType, float scale, FontStyle style)
		{
			Font basis;
			switch (fontType)
			{
				case TelneVoFontType.Icon:							basis = SystemFonts.IconTitleFont; break;
				case TelneVoFontType.RegisterGridViewContextMenu:	basis = SystemFonts.MenuFont; break;
				case TelneVoFontType.LucidaConsole08:				return new Font(MonospaceFontFamily, 8f * scale, style, GraphicsUnit.Point);
				default:											basis = SystemFonts.MessageBoxFont; break;
			}
			basis = basis ?? SystemFonts.DefaultFont;
			return new Font(basis.FontFamily, basis.SizeInPoints * scale, style, GraphicsUnit.Point);
		}
	}

	public static class FontManagerExtension
	{
		/// <summary>
		/// Gives the control the monospace font at its font's size times scale.
		/// </summary>
		public static void SetPrivateMonospaceFont(this Control control, float scale)
		{
			control.Font = new Font(FontManager.MonospaceFontFamily, control.Font.SizeInPoints * scale, control.Font.Style, GraphicsUnit.Point);
		}

		public static void SetMaximMonospaceFont(this Control control, float scale)
		{
			control.SetPrivateMonospaceFont(scale);
		}
	}
}
