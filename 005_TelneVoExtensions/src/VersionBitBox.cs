/*
 * Shows a version text in a label, built from a TITLE template, a FORMAT template and user
 * arguments taken from the other named UI data items, whose children may also connect bits to the
 * box. Initialize must run first to read the items and install the label. On each update both
 * templates get global and user substitutions and are translated. The format part is shown only
 * once every connected register has changed since connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using TelneVo;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Resources;

namespace TelneVo.Extensions
{
	public class VersionBitBox : BitBox
	{
		private string m_VersionTextTitle;
		private string m_VersionTextFormat;
		private PublicStringIndexedDictionaryType<object> m_VersionTextUserArgs = new PublicStringIndexedDictionaryType<object>(true);
		private Label m_VersionLabel = new Label();

		public VersionBitBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems): base(null, false, false, property, extUIDataItems)
		{
			this.ReadButtonText = "Refresh";
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_VersionLabel.SetPrivateMonospaceFont(1.3f);
		}

		protected override void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems)
		{
			// Errors from single items are collected so every item is still tried, then thrown
			// together after the loop.
			List<Exception> exceptions = new List<Exception>();
			foreach (ExtUIDataItem item in extUIDataItems.Named())
			try
			{
				switch (item.Name.ToUpperInvariant())
				{
				case "TITLE":
					m_VersionTextTitle = item.Value;
					break;
				case "FORMAT":
					m_VersionTextFormat = item.Value;
					break;
				default:
					// Any name other than TITLE or FORMAT becomes a substitution argument holding
					// its own value. Its children, if they give bits, are connected to this box.
					m_VersionTextUserArgs.SetValue(item.Name, item.Value, true);
					ProgramData.Bit[] bits = item.Children.ValueToBit().ToArray();
					if (bits.NotEmpty())
						ConnectBits(bits, null, null);
					break;
				}
			}
			catch (Exception e)
			{
				exceptions.Add(e);
			}
			exceptions.ThrowIfNotEmpty();

			m_VersionLabel.SuspendLayout();
			m_VersionLabel.TextAlign = ContentAlignment.TopLeft;
			m_VersionLabel.Padding = new Padding(6);
			m_VersionLabel.Enabled = false;
			// Placeholder until the first update enables the label and replaces the text.
			m_VersionLabel.Text = "(Not Available)";
			InstallBitsPanel(m_VersionLabel);
			m_VersionLabel.ResumeLayout(false);
			m_VersionLabel.PerformLayout();
		}

		protected override void UpdateBitsPanel()
		{
			StringBuilder text = new StringBuilder();

			// Title String
			if (m_VersionTextTitle.IsMeaningful())
			{
				// A title that fails to translate is dropped silently, so the format part still
				// shows.
				try
				{
					string format = m_VersionTextTitle;
					InlineFunction.SubstituteGEnvs(ref format);
					InlineFunction.Substitute(ref format, m_VersionTextUserArgs);
					object result = InlineFunction.Translate(format);
					text.Append(result);
				}
				catch {}
			}

			// Derived String
			if (m_VersionTextFormat.IsNotMeaningful())
				text.Append("(Empty)");
			else if (!BitTuples.CollectBits().Registers().AllChangedAfterConnection())
			{
				// Until every register of the connected bits has changed after connection, this
				// marker stands in for the formatted text.
				text.Append("(Not Yet Read)");
			}
			else try
			{
				string format = m_VersionTextFormat;
				// Global environment values are substituted first, then user arguments, and only
				// then is the result translated.
				InlineFunction.SubstituteGEnvs(ref format);
				InlineFunction.Substitute(ref format, m_VersionTextUserArgs);
				object result = InlineFunction.Translate(format);
				text.Append(result);
			}
			catch
			{
				text.Append("(Not Available)");
			}

			m_VersionLabel.Enabled = true;
			m_VersionLabel.Text = text.ToString();
			m_VersionLabel.Refresh();
		}
	}
}
