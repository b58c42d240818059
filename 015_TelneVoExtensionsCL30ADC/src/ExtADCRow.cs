/*
 * Shows one row of readings from an external ADC, opened by device name from the row's
 * configuration, and pulls gain and offset error words from an EEPROM for use in formulas. The
 * constructor builds the controls, fills the unit selector according to the UNIT setting, opens
 * both drivers and caches the ADC's resolution, reference voltage, input resistance and derived
 * LSB voltage. ConvertCode selects the channel and reads one code. The three display properties
 * turn Code, the VIN formula, Result and the selected unit into text, and UploadDataToUI writes
 * that text into the text boxes. Only a driver matching MAX11615 is handled: any other ADC name
 * throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Devices;
using TelneVo.Extensions.ADC;
using TelneVo.Library;
using TelneVo.Library.GUI;


namespace TelneVo.Extensions.CL30_ADC
{
	/// <summary>
	/// A derived class of ADCDataRowUI. Because the ADC embedded in CL30 has
	/// some behaviors different to regular ADC ICs, we separate it as an independent class.
	/// </summary>
	public class ExtADCRow : ADCDataRowUI, IDriverContainer
	{
		/// <summary>
		/// Each factor multiplies a value in mV. With 1500 mV and "V" selected, ConvertedUIText
		/// shows 1500 × 10^-3 = "1.500".
		/// </summary>
		private static readonly KeyValuePair<string, double>[] VoltageUnits = {
			new KeyValuePair<string, double>("V", Math.Pow(10, -3)),
			new KeyValuePair<string, double>("mV", Math.Pow(10, 0)),
		};

		private static readonly KeyValuePair<string, double>[] CurrentUnits = {
			new KeyValuePair<string, double>("A", Math.Pow(10, -3)),
			new KeyValuePair<string, double>("mA", Math.Pow(10, 0)),
		};

		/// <summary>
		/// The "%" factor is 1, so the value from the PERCENTAGE formula is shown as it is.
		/// </summary>
		private static readonly KeyValuePair<string, double>[] IMonUnits = {
			new KeyValuePair<string, double>("%", 1),
			new KeyValuePair<string, double>("A", Math.Pow(10, -3)),
			new KeyValuePair<string, double>("mA", Math.Pow(10, 0)),
		};

		private Driver m_EEPROMDevDriver;
		private Driver m_ExtADCDevDriver;
		/// <summary>
		/// Holds RESOLUTION_BITS, VREF, RIN, RESOLUTION and VLSB, which formulas read through the
		/// EXTERNAL_ADC argument.
		/// </summary>
		private PublicStringIndexedDictionaryType<object> m_ExtADCProperties = new PublicStringIndexedDictionaryType<object>(true, null, null);
		private TextBox m_TextBoxCode;
		private TextBox m_TextBoxVin;
		private TextBox m_TextBoxConverted;
		private ADCUnitButton m_ADCUnitButton;

		private string EEPROMDevName
		{
			get { return this.Configs["EEPROM"].ToString(); }
		}

		private string ExtADCDevName
		{
			get { return this.Configs["EXTERNAL_ADC"].ToString(); }
		}


		[Browsable(false)] public CL30_ADC_Head HeadRow
		{
			get;
			private set;
		}
		/// <summary>
		/// The bit expression is parsed again from the configuration on each access.
		/// </summary>
		protected ProgramData.Bit MuxSelBit	// MuxSel. bit
		{
			get
			{
				return ProgramData.ParseBitExpression(this.Configs["MUXSEL_BIT"].ToString(), null);
			}
		}
		protected int ExtADCResolutionBits
		{
			get { return (int)m_ExtADCProperties["RESOLUTION_BITS"]; }
			private set { m_ExtADCProperties.SetValue("RESOLUTION_BITS", value, true); }
		}
		[Browsable(false)] public string VinFormula
		{
			get { return this.Configs["VIN"].ToString(); }
		}
		protected double ExtADCVref_V
		{
			get { return (double)m_ExtADCProperties["VREF"]; }
			private set { m_ExtADCProperties.SetValue("VREF", value, true); }
		}
		protected double ExtADCRin_ohm
		{
			get { return (double)m_ExtADCProperties["RIN"]; }
			private set { m_ExtADCProperties.SetValue("RIN", value, true); }
		}
		protected int IBattSnsRng
		{
			// Exposed to formulas as IBATT_SNS_RNG: 1 when the head row is in the high range,
			// otherwise 0.
			get { return HeadRow.IBattHighRange ? 1 : 0; }
		}
		protected virtual string CodeUIText
		{
			get
			{
				// The hex width comes from the ADC's resolution bits, so this needs
				// ExtADC_InitializeProperties to have run.
				if (!IsCmodConnected || !Code.HasValue)
					return "";
				else
					return Code.Value.HexStringPrefixed0x(ExtADCResolutionBits);
			}
		}
		protected virtual string VinUIText
		{
			get
			{
				if (!IsCmodConnected)
					return "";
				else
					return MyString.Format("{0:F0} mV", this.FormulaHandler(VinFormula));
			}
		}
		protected virtual string ConvertedUIText
		{
			get
			{
				if (!IsCmodConnected)
					return "";
				else
				{
					double value;
					// The percentage path is used only when PERCENTAGE is configured and "%" is
					// selected. If the formula's text does not parse as a number, that text is
					// shown unchanged.
					if (this.Configs.ContainsKey("PERCENTAGE") && ADCUnitButton.SelectedMemberName.Equals("%"))
					{
						var expr = this.Configs["PERCENTAGE"].ToString();
						var text = this.FormulaHandler(expr).ToString();
						if (!text.TryConvertSignedOrDouble(out value))
							return text;
					}
					else if (Result.HasValue)
						value = Result.Value;
					else
						return "";
					return MyString.Format("{0:F3}", value * ADCUnitButton.SelectedMemberValue);
				}
			}
		}

		public Driver Driver
		{
			get { return m_ExtADCDevDriver; }
		}

		public ADCUnitButton ADCUnitButton
		{
			get { return m_ADCUnitButton; }
		}

		/// <summary>
		/// InitializeComponent must run before AddBodyColumn because the controls are created
		/// there. An unrecognised UNIT adds no members to the unit button.
		/// </summary>
		public ExtADCRow(CL30_ADC_Head headRow, IEnumerable<KeyValuePair<string, object>> configs) : base(configs)
		{
			this.InitializeComponent();

			this.AddBodyColumn(m_TextBoxCode);
			this.AddBodyColumn(null);
			this.AddBodyColumn(m_TextBoxVin);
			this.AddBodyColumn(null);
			this.AddBodyColumn(m_TextBoxConverted);
			this.AddBodyColumn(m_ADCUnitButton);

			HeadRow = headRow;

			switch (Configs["UNIT"].ToString().ToUpperInvariant())
			{
				case "VOLTAGE":
					ADCUnitButton.AddMembers(VoltageUnits);
					ADCUnitButton.DefaultMemberName = "V";
					break;

				case "CURRENT":
					ADCUnitButton.AddMembers(CurrentUnits);
					ADCUnitButton.DefaultMemberName = "A";
					break;

				case "IMONITOR":
					ADCUnitButton.AddMembers(IMonUnits);
					ADCUnitButton.DefaultMemberName = "A";
					break;
			}

			m_EEPROMDevDriver = Device.Open(CmodComm, EEPROMDevName);
			m_ExtADCDevDriver = Device.Open(CmodComm, ExtADCDevName);

			// Throws when the driver is not loaded or is not a MAX11615, so a bad device name
			// fails at construction.
			ExtADC_InitializeProperties();
		}

		public override void Clear()
		{
			m_TextBoxCode.Clear();
			m_TextBoxVin.Clear();
			m_TextBoxConverted.Clear();
		}

		/// <summary>
		/// Each text is computed inside its lambda, so it reflects the state at the time the lambda
		/// runs.
		/// </summary>
		public override void UploadDataToUI()
		{
			GUIThreading.BestInvokeAsync(m_TextBoxCode, () => { m_TextBoxCode.Text = CodeUIText; });
			GUIThreading.BestInvokeAsync(m_TextBoxVin, () => { m_TextBoxVin.Text = VinUIText; });
			GUIThreading.BestInvokeAsync(m_TextBoxConverted, () => { m_TextBoxConverted.Text = ConvertedUIText; });
		}

		public void SetupDev()
		{
			Driver.AssertConnected(m_ExtADCDevDriver, "ADC", null);

			if (m_ExtADCDevDriver.MatchName("MAX11615"))
				m_ExtADCDevDriver.IOControl(MAX11615.CMD_SETUP);
			else
				throw Exceptions.New<NotImplementedException>("\"{0}\" is unknown ADC.", m_ExtADCDevDriver.Name);
		}

		/// <summary>
		/// Only index 0 exists. The channel is configured from Phy before the single read, so the
		/// code comes from that channel.
		/// </summary>
		protected override int ConvertCode(int index)
		{
			switch (index)
			{
				case 0: // ADC
					ExtADC_Config(this.Phy);
					return ExtADC_ReadCode();
				default:
					throw Exceptions.New<ArgumentOutOfRangeException>();
			}
		}

		protected override bool HandleFormulaCustomArg(string name, NameableValue[] attrs, out object result)
		{
			if (name.InsensitivelyEquals("GAINERR") || name.InsensitivelyEquals("OFSTERR"))
			{
				// The EEPROM address is itself a formula, stored under the key GAINERR_ROMADDR or
				// OFSTERR_ROMADDR and converted to a signed integer.
				string addrstr = this.Configs[name + "_ROMADDR"].ToString();
				var romaddr = this.FormulaHandler(addrstr).ToString().ConvertSigned();
				result = EEPROM_LoadErrorCode(romaddr);
				return true;
			}
			if (name.InsensitivelyEquals("EXTERNAL_ADC"))
			{
				// attrs[0].Value names the property, for example VLSB.
				result = m_ExtADCProperties[attrs[0].Value];
				return true;
			}
			if (name.InsensitivelyEquals("IBATT_SNS_RNG"))
			{
				result = IBattSnsRng;
				return true;
			}

			return base.HandleFormulaCustomArg(name, attrs, out result);
		}

		protected void SelectAMux(CL30_ADC.AMUX amux)
		{
			if (!IsCmodConnected)
				return;

			// Skips the device write when the bit already holds the requested multiplexer value.
			if (MuxSelBit.IntValue == (int)amux)
				return;

			MuxSelBit.WriteDev((int)amux);
		}

		protected int EEPROM_LoadErrorCode(int addr)
		{
			Driver.AssertConnected(m_EEPROMDevDriver, "EEPROM", null);
			// The address must be set before ReadWord, because the read uses it.
			m_EEPROMDevDriver.CommandAddress = addr;
			return m_EEPROMDevDriver.ReadWord();
		}

		private void ExtADC_InitializeProperties()
		{
			Driver.AssertLoaded(m_ExtADCDevDriver, "ADC", null);

			if (m_ExtADCDevDriver.MatchName("MAX11615"))
			{
				ExtADCResolutionBits = ((MAX11615)m_ExtADCDevDriver).ResolutionBits;
				ExtADCVref_V = ((MAX11615)m_ExtADCDevDriver).Vref;
				ExtADCRin_ohm = ((MAX11615)m_ExtADCDevDriver).Rin;

				// VLSB is Vref divided by the code count. With a count of 4096 and a Vref of
				// 2.048, VLSB is 0.0005.
				int resolution = (int)BitTool.NumberOfRepresentable(ExtADCResolutionBits);
				double vlsb = ExtADCVref_V / resolution;

				m_ExtADCProperties.SetValue("RESOLUTION", resolution, true);
				m_ExtADCProperties.SetValue("VLSB", vlsb, true);
			}
			else
				throw Exceptions.New<NotImplementedException>("\"{0}\" is unknown ADC.", m_ExtADCDevDriver.Name);
		}

		protected void ExtADC_Config(int channel)
		{
			Driver.AssertConnected(m_ExtADCDevDriver, "ADC", null);

			if (m_ExtADCDevDriver.MatchName("MAX11615"))
				m_ExtADCDevDriver.IOControl(MAX11615.CMD_CONFIG, channel);
			else
				throw Exceptions.New<NotImplementedException>("\"{0}\" is unknown ADC.", m_ExtADCDevDriver.Name);
		}

		protected int ExtADC_ReadCode()
		{
			Driver.AssertConnected(m_ExtADCDevDriver, "ADC", null);

			if (m_ExtADCDevDriver.MatchName("MAX11615"))
				return (int)m_ExtADCDevDriver.IOControl(MAX11615.CMD_READ_SINGLE);
			else
				throw Exceptions.New<NotImplementedException>("\"{0}\" is unknown ADC.", m_ExtADCDevDriver.Name);
		}

		/// <summary>
		/// Changing the unit redraws all three texts so that the converted value uses the new
		/// factor.
		/// </summary>
		private void ADCUnitButton_SelectedMemberChanged(object sender, EventArgs e)
		{
			this.UploadDataToUI();
		}

		/// <summary>
		/// Builds the read-only, right-aligned text boxes and the unit button, and hooks the
		/// button's change event.
		/// </summary>
		private void InitializeComponent()
		{
		    this.m_TextBoxCode = new System.Windows.Forms.TextBox();
		    this.m_TextBoxVin = new System.Windows.Forms.TextBox();
		    this.m_TextBoxConverted = new System.Windows.Forms.TextBox();
		    this.m_ADCUnitButton = new TelneVo.Extensions.ADC.ADCUnitButton();
		    this.SuspendLayout();
		    // 
		    // m_TextBoxCode
		    // 
		    this.m_TextBoxCode.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.m_TextBoxCode.Location = new System.Drawing.Point(0, 0);
		    this.m_TextBoxCode.Margin = new System.Windows.Forms.Padding(0);
		    this.m_TextBoxCode.Name = "m_TextBoxCode";
		    this.m_TextBoxCode.ReadOnly = true;
		    this.m_TextBoxCode.Size = new System.Drawing.Size(100, 20);
		    this.m_TextBoxCode.TabIndex = 0;
		    this.m_TextBoxCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    // 
		    // m_TextBoxVin
		    // 
		    this.m_TextBoxVin.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.m_TextBoxVin.Location = new System.Drawing.Point(0, 0);
		    this.m_TextBoxVin.Margin = new System.Windows.Forms.Padding(0);
		    this.m_TextBoxVin.Name = "m_TextBoxVin";
		    this.m_TextBoxVin.ReadOnly = true;
		    this.m_TextBoxVin.Size = new System.Drawing.Size(100, 20);
		    this.m_TextBoxVin.TabIndex = 0;
		    this.m_TextBoxVin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    // 
		    // m_TextBoxConverted
		    // 
		    this.m_TextBoxConverted.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.m_TextBoxConverted.Location = new System.Drawing.Point(0, 0);
		    this.m_TextBoxConverted.Margin = new System.Windows.Forms.Padding(0);
		    this.m_TextBoxConverted.Name = "m_TextBoxConverted";
		    this.m_TextBoxConverted.ReadOnly = true;
		    this.m_TextBoxConverted.Size = new System.Drawing.Size(100, 20);
		    this.m_TextBoxConverted.TabIndex = 0;
		    this.m_TextBoxConverted.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    // 
		    // m_ADCUnitButton
		    // 
		    this.m_ADCUnitButton.AutoSize = true;
		    this.m_ADCUnitButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		    this.m_ADCUnitButton.BackColor = System.Drawing.Color.White;
		    this.m_ADCUnitButton.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.m_ADCUnitButton.Location = new System.Drawing.Point(0, 0);
		    this.m_ADCUnitButton.Margin = new System.Windows.Forms.Padding(0);
		    this.m_ADCUnitButton.Name = "m_ADCUnitButton";
		    this.m_ADCUnitButton.Size = new System.Drawing.Size(150, 150);
		    this.m_ADCUnitButton.TabIndex = 1;
		    this.m_ADCUnitButton.SelectedMemberChanged += new System.EventHandler(this.ADCUnitButton_SelectedMemberChanged);
		    // 
		    // ExtADCDataRow
		    // 
		    this.Name = "ExtADCDataRow";
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}
	}
}
