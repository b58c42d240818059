using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Library;


namespace TelneVo.Extensions.ADC
{
	/// <summary>
	/// One row of an ADC page, set up by its configs (name=value pairs of the extension data): a
	/// name cell from NAME, then the body columns a derived row adds. Convert reads the code of the
	/// channel PHY through ConvertCode and works out Result from the RESULT formula. Formulas are
	/// inline expressions whose custom arguments "{name:attr...}" go to HandleFormulaCustomArg.
	/// </summary>
	[ToolboxItem(false)]
	public class ADCDataRowUI : ExtUserControlBase
	{
		private const int NameColumnWidth = 120;
		private const int BodyColumnWidth = 100;
		private const int SpacerColumnWidth = 20;

		private TableLayoutPanel m_Table = new TableLayoutPanel();

		[Browsable(false)] public PublicStringIndexedDictionaryType<object> Configs
		{
			get;
			private set;
		}
		[Browsable(false)] public int? Code
		{
			get;
			private set;
		}
		[Browsable(false)] public double? Result
		{
			get;
			private set;
		}
		[Browsable(false)] public int Phy
		{
			get { return Configs["PHY"].ToString().ConvertSigned(); }
		}

		public ADCDataRowUI(IEnumerable<KeyValuePair<string, object>> configs)
		{
			Configs = new PublicStringIndexedDictionaryType<object>(true, null, configs);

			m_Table.Dock = DockStyle.Fill;
			m_Table.RowCount = 1;
			m_Table.RowStyles.Add(new RowStyle(SizeType.Absolute, 24));
			m_Table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, NameColumnWidth));
			m_Table.Controls.Add(new Label() { Text = (Configs["NAME"] ?? "").ToString(), Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft }, 0, 0);
			Controls.Add(m_Table);
			Height = 24;
			Width = NameColumnWidth;
		}

		/// <summary>
		/// Adds a column right of the others; a null control adds a narrow empty column.
		/// </summary>
		public void AddBodyColumn(Control control)
		{
			int width = control == null ? SpacerColumnWidth : BodyColumnWidth;
			m_Table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, width));
			m_Table.ColumnCount = m_Table.ColumnStyles.Count;
			if (control != null)
				m_Table.Controls.Add(control, m_Table.ColumnCount - 1, 0);
			Width += width;
		}

		public virtual void Clear()
		{
		}

		public virtual void UploadDataToUI()
		{
		}

		/// <summary>
		/// Reads Code and works out Result, then shows them. A failed read, or a RESULT formula that
		/// gives no number (its error text), throws; what was not worked out stays empty.
		/// </summary>
		public void Convert()
		{
			Code = null;
			Result = null;
			try
			{
				Code = ConvertCode(0);
				if (Configs.ContainsKey("RESULT"))
				{
					object result = FormulaHandler(Configs["RESULT"].ToString());
					Result = InlineFunction.ConvertResultToDouble(result);
					if (!Result.HasValue)
						throw Exceptions.New<FormatException>(result.ToString());
				}
			}
			finally
			{
				UploadDataToUI();
			}
		}

		public object FormulaHandler(string expr)
		{
			return InlineFunction.Translate(expr, true, onFormulaCustomArg, null);
		}

		/// <summary>
		/// The code read by the converter of the given index.
		/// </summary>
		protected virtual int ConvertCode(int index)
		{
			throw Exceptions.New<NotSupportedException>();
		}

		/// <summary>
		/// CODE is the code read last; a config name gives that config's formula result.
		/// </summary>
		protected virtual bool HandleFormulaCustomArg(string name, NameableValue[] attrs, out object result)
		{
			if (name.InsensitivelyEquals("CODE") && Code.HasValue)
			{
				result = Code.Value;
				return true;
			}
			if (Configs.ContainsKey(name))
			{
				result = FormulaHandler(Configs[name].ToString());
				return true;
			}
			result = null;
			return false;
		}

		private object onFormulaCustomArg(string arg, object cbdata)
		{
			string name;
			NameableValue[] attrs;
			InlineFunction.ParseCustomArg(arg, out name, out attrs);

			object result;
			if (!HandleFormulaCustomArg(name, attrs, out result))
				throw Exceptions.New<KeyNotFoundException>("\"{0}\" has no value.", name);
			return result;
		}
	}
}
