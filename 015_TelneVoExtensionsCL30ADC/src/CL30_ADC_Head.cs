using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TelneVo.Extensions.ADC;


namespace TelneVo.Extensions.CL30_ADC
{
	/// <summary>
	/// The head of the CL30 ADC rows: the column titles over the ExtADCRow columns, and the
	/// battery-current sense range the current formulas read as IBATT_SNS_RNG.
	/// </summary>
	[ToolboxItem(false)]
	public class CL30_ADC_Head : ADCDataRowUI
	{
		private CheckBox m_CheckBoxIBattHighRange = new CheckBox() { Text = "IBATT high", Dock = DockStyle.Fill };

		[Browsable(false)] public bool IBattHighRange
		{
			get { return m_CheckBoxIBattHighRange.Checked; }
			set { m_CheckBoxIBattHighRange.Checked = value; }
		}

		public CL30_ADC_Head() : base(new[] { new KeyValuePair<string, object>("NAME", "Channel") })
		{
			foreach (string title in new[] { "Code", null, "Vin", null, "Converted", "Unit" })
				AddBodyColumn(title == null ? null : new Label() { Text = title, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
			AddBodyColumn(m_CheckBoxIBattHighRange);
		}
	}
}
