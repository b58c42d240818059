using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

[assembly: TelneVo.Extensions.ExtensionAssemblyAttributes("PRODUCT=MAX17260")]

namespace TelneVo.Extensions.CL30_ADC
{
	/// <summary>
	/// The CL30 ADC page: the head row, then one ExtADCRow for each ADC_ROW_# entry of its EXT
	/// table (the entry's items are the row's configs); Convert reads and converts every row.
	/// </summary>
	public class CL30_ADC : ExtClientExtUIDataBased
	{
		/// <summary>
		/// Analog mux positions a row selects with its MUXSEL_BIT; the data names none.
		/// </summary>
		public enum AMUX
		{
		}

		private const string RowKeyPattern = "^ADC_ROW_";

		private FlowLayoutPanel m_Panel = new FlowLayoutPanel() { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
		private Button m_ButtonConvert = new Button() { Text = "Convert", AutoSize = true };
		private Label m_LabelStatus = new Label() { AutoSize = true };
		private CL30_ADC_Head m_Head;
		private List<ExtADCRow> m_Rows = new List<ExtADCRow>();

		public CL30_ADC()
		{
			m_ButtonConvert.Click += (_sender, _e) => ConvertAll();
			m_Panel.Controls.Add(m_ButtonConvert);
			Controls.Add(m_Panel);
		}

		public override bool Prereq(string id)
		{
			return base.Prereq(id) && ExtUIData.SearchKeys(RowKeyPattern).Any();
		}

		public override void Initialize()
		{
			base.Initialize();
			m_Head = new CL30_ADC_Head();
			m_Panel.Controls.Add(m_Head);
			foreach (string key in ExtUIData.SearchKeys(RowKeyPattern))
			{
				ExtADCRow row = new ExtADCRow(m_Head, ExtUIData[key].Select(_item => new KeyValuePair<string, object>(_item.Name, _item.Value)));
				m_Rows.Add(row);
				m_Panel.Controls.Add(row);
			}
			m_Panel.Controls.Add(m_LabelStatus);
		}

		/// <summary>
		/// Sets up each row's ADC and converts the row; the error of a row that fails is shown under
		/// the rows.
		/// </summary>
		public void ConvertAll()
		{
			List<string> errors = new List<string>();
			foreach (ExtADCRow row in m_Rows)
			{
				row.Clear();
				try
				{
					row.SetupDev();
					row.Convert();
				}
				catch (Exception ex)
				{
					errors.Add(row.Configs["NAME"] + ": " + ex.Message);
				}
			}
			m_LabelStatus.Text = string.Join(Environment.NewLine, errors);
		}

		protected override void HandleCmodCommConnected()
		{
			m_ButtonConvert.Enabled = true;
			m_Rows.ForEach(_row => _row.Clear());
		}

		protected override void HandleCmodCommDisconnected()
		{
			m_ButtonConvert.Enabled = false;
			m_Rows.ForEach(_row => _row.Clear());
		}
	}
}
