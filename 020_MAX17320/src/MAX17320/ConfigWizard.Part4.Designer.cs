using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace MAX17320
{
    public partial class ConfigWizard : Form
    {
        /// <summary>
        /// Sizes and tab indexes reuse register address constants, so changing those constants
        /// moves controls.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponentPart4()
        {
            this.pnlEmpty1.Location = new Point(0, 0);
            this.pnlEmpty1.Margin = new Padding(0);
            this.pnlEmpty1.Name = "pnlEmpty1";
            this.pnlEmpty1.Size = new Size(nThermCfgAddress, 204);
            this.pnlEmpty1.TabIndex = 5;
            // 
            // label164
            // 
            this.label164.Dock = DockStyle.Bottom;
            this.label164.Location = new Point(0, 188);
            this.label164.Name = "label164";
            this.label164.Size = new Size(nThermCfgAddress, 16);
            this.label164.TabIndex = 23;
            this.label164.Text = " Too Cold";
            this.label164.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlEmpty2
            // 
            this.pnlEmpty2.BackColor = Color.White;
            this.pnlEmpty2.Controls.Add(this.label165);
            this.pnlEmpty2.Dock = DockStyle.Fill;
            this.pnlEmpty2.Location = new Point(454, 0);
            this.pnlEmpty2.Margin = new Padding(0);
            this.pnlEmpty2.Name = "pnlEmpty2";
            this.pnlEmpty2.Size = new Size(91, 204);
            this.pnlEmpty2.TabIndex = 6;
            // 
            // label165
            // 
            this.label165.Dock = DockStyle.Bottom;
            this.label165.Location = new Point(0, 188);
            this.label165.Name = "label165";
            this.label165.Size = new Size(91, 16);
            this.label165.TabIndex = 24;
            this.label165.Text = "Too Hot";
            this.label165.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Location = new Point(522, 339);
            this.label2.Name = "label2";
            this.label2.Size = new Size(nDeviceName2Address, 38);
            this.label2.TabIndex = 96;
            this.label2.Text = "Temp Timer / TempTrans Timer";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // maximButton3
            // 
            this.maximButton3.Location = new Point(nSAlrtThAddress, 760);
            this.maximButton3.Name = "maximButton3";
            this.maximButton3.Size = new Size(nTOffAddress, 23);
            this.maximButton3.TabIndex = nIAlrtThAddress;
            this.maximButton3.Text = "Previous";
            this.maximButton3.UseVisualStyleBackColor = true;
            this.maximButton3.Click += new EventHandler(ConfigurePreviousBtn_Click);
            // 
            // maximButton2
            // 
            this.maximButton2.Location = new Point(787, 760);
            this.maximButton2.Name = "maximButton2";
            this.maximButton2.Size = new Size(nTOffAddress, 23);
            this.maximButton2.TabIndex = nTAlrtThAddress;
            this.maximButton2.Text = "Next";
            this.maximButton2.UseVisualStyleBackColor = true;
            this.maximButton2.Click += new EventHandler(ConfigureNextBtn_Click);
            // 
            // TabPage4
            // 
            this.TabPage4.AutoScroll = true;
            this.TabPage4.Controls.Add(this.maximGroupBox24);
            this.TabPage4.Controls.Add(this.maximButton5);
            this.TabPage4.Controls.Add(this.maximButton4);
            this.TabPage4.Controls.Add(this.maximGroupBox4);
            this.TabPage4.Location = new Point(4, 25);
            this.TabPage4.Name = "TabPage4";
            this.TabPage4.Size = new Size(877, 797);
            this.TabPage4.TabIndex = nIAlrtThAddress;
            this.TabPage4.Text = "TabPage4";
            this.TabPage4.UseVisualStyleBackColor = true;
            // 
            // maximGroupBox24
            // 
            this.maximGroupBox24.BackgroundColor = Color.White;
            this.maximGroupBox24.Controls.Add(this.cboLeakCurrThr);
            this.maximGroupBox24.Controls.Add(this.cboLeakFaultCfg);
            this.maximGroupBox24.Controls.Add(this.label27);
            this.maximGroupBox24.Controls.Add(this.label193);
            this.maximGroupBox24.Controls.Add(this.cbEnIntSelfDischDetCfg);
            this.maximGroupBox24.Location = new Point(nSAlrtThAddress, 529);
            this.maximGroupBox24.Name = "maximGroupBox24";
            this.maximGroupBox24.Size = new Size(855, 157);
            this.maximGroupBox24.TabIndex = 24;
            this.maximGroupBox24.TabStop = false;
            this.maximGroupBox24.Text = "Step 7 / 20: Battery Internal Self-Discharge Detection Configuration";
            // 
            // cboLeakCurrThr
            // 
            this.cboLeakCurrThr.BackColor = Color.White;
            this.cboLeakCurrThr.DropDownHeight = 200;
            this.cboLeakCurrThr.DropDownWidth = 281;
            this.cboLeakCurrThr.Location = new Point(233, nDeviceName0Address);
            this.cboLeakCurrThr.Name = "cboLeakCurrThr";
            this.cboLeakCurrThr.Size = new Size(281, 21);
            this.cboLeakCurrThr.TabIndex = 4;
            this.cboLeakCurrThr.TextAlign = HorizontalAlignment.Center;
            this.cboLeakCurrThr.TextAlignDropDownList = HorizontalAlignment.Left;
            // 
            // cboLeakFaultCfg
            // 
            this.cboLeakFaultCfg.BackColor = Color.White;
            this.cboLeakFaultCfg.DropDownHeight = 200;
            this.cboLeakFaultCfg.DropDownWidth = 281;
            this.cboLeakFaultCfg.Location = new Point(233, 71);
            this.cboLeakFaultCfg.Name = "cboLeakFaultCfg";
            this.cboLeakFaultCfg.Size = new Size(281, 21);
            this.cboLeakFaultCfg.TabIndex = 3;
            this.cboLeakFaultCfg.TextAlign = HorizontalAlignment.Center;
            this.cboLeakFaultCfg.TextAlignDropDownList = HorizontalAlignment.Left;
            this.cboLeakFaultCfg.SelectedIndexChanged += new EventHandler(cboLeakFaultCfg_SelectedIndexChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new Point(20, nDeviceName3Address);
            this.label27.Name = "label27";
            this.label27.Size = new Size(117, nSAlrtThAddress);
            this.label27.TabIndex = 2;
            this.label27.Text = "LeakCurr Threshold";
            // 
            // label193
            // 
            this.label193.AutoSize = true;
            this.label193.Location = new Point(20, nThermCfgAddress);
            this.label193.Name = "label193";
            this.label193.Size = new Size(138, nSAlrtThAddress);
            this.label193.TabIndex = 1;
            this.label193.Text = "LeakFault Configuration";
            // 
            // cbEnIntSelfDischDetCfg
            // 
            this.cbEnIntSelfDischDetCfg.AutoSize = true;
            this.cbEnIntSelfDischDetCfg.Location = new Point(23, nQRTable30Address);
            this.cbEnIntSelfDischDetCfg.Name = "cbEnIntSelfDischDetCfg";
            this.cbEnIntSelfDischDetCfg.Size = new Size(249, 19);
            this.cbEnIntSelfDischDetCfg.TabIndex = 0;
            this.cbEnIntSelfDischDetCfg.Text = "Enable Internal Self-Discharge Detection";
            this.cbEnIntSelfDischDetCfg.UseVisualStyleBackColor = true;
            // 
            // maximButton5
            // 
            this.maximButton5.Location = new Point(nSAlrtThAddress, 760);
            this.maximButton5.Name = "maximButton5";
            this.maximButton5.Size = new Size(nTOffAddress, 23);
            this.maximButton5.TabIndex = nSAlrtThAddress;
            this.maximButton5.Text = "Previous";
            this.maximButton5.UseVisualStyleBackColor = true;
            this.maximButton5.Click += new EventHandler(ConfigurePreviousBtn_Click);
            // 
            // maximButton4
            // 
            this.maximButton4.Location = new Point(787, 760);
            this.maximButton4.Name = "maximButton4";
            this.maximButton4.Size = new Size(nTOffAddress, 23);
            this.maximButton4.TabIndex = 22;
            this.maximButton4.Text = "Next";
            this.maximButton4.UseVisualStyleBackColor = true;
            this.maximButton4.Click += new EventHandler(ConfigureNextBtn_Click);
            // 
            // maximGroupBox4
            // 
            this.maximGroupBox4.BackgroundColor = Color.White;
            this.maximGroupBox4.Controls.Add(this.tableLayoutPanel1);
            this.maximGroupBox4.Location = new Point(nSAlrtThAddress, 21);
            this.maximGroupBox4.Name = "maximGroupBox4";
            this.maximGroupBox4.Size = new Size(855, 502);
            this.maximGroupBox4.TabIndex = 21;
            this.maximGroupBox4.TabStop = false;
            this.maximGroupBox4.Text = "Step 6 / 20: Discharging Configuration";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 29.0f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.0f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.0f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.0f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 17.0f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.0f));
            this.tableLayoutPanel1.Controls.Add(this.nudPreQualVoltage, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.nudUnderVoltageProtection, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label17, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label86, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label16, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label20, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label21, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label26, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label37, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label136, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.cbLoadRemovalDetection, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.tbMinimumOperatingVoltage, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label138, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbUVReadyBit, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.label145, 3, 6);
            this.tableLayoutPanel1.Controls.Add(this.label146, 3, 7);
            this.tableLayoutPanel1.Controls.Add(this.label147, 3, 8);
            this.tableLayoutPanel1.Controls.Add(this.cboUVPTimer, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.cboOverCurrTimer, 4, 6);
            this.tableLayoutPanel1.Controls.Add(this.nudOverDishargeTimer, 4, 7);
            this.tableLayoutPanel1.Controls.Add(this.nudShortCircuitTimer, 4, 8);
            this.tableLayoutPanel1.Controls.Add(this.nudFaultReleaseCurrent, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.nudShortCircuitCurrent, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.nudOverdischargeCurrFast, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.nudOverdischargeCurrSlow, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.nudUnderVoltageShutdown, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.nudUnderOCVProtection, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tbEmptyVoltage, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbEnDP, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label185, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cbEnPreQual, 3, 3);
            this.tableLayoutPanel1.Location = new Point(17, nQRTable20Address);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = ConfigAddress;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09091f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.090104f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.09101f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 9.090919f));
            this.tableLayoutPanel1.Size = new Size(737, 459);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // nudPreQualVoltage
            // 
            this.nudPreQualVoltage.DecimalPlaces = 3;
            this.nudPreQualVoltage.Dock = DockStyle.Top;
            this.nudPreQualVoltage.EnforceMultiple = false;
            this.nudPreQualVoltage.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudPreQualVoltage.Increment = 1L;
            this.nudPreQualVoltage.IncrementFloat = 0.02d;
            this.nudPreQualVoltage.Location = new Point(216, 128);
            this.nudPreQualVoltage.Margin = new Padding(3, 5, 3, 3);
            this.nudPreQualVoltage.Maximum = 100L;
            this.nudPreQualVoltage.MaximumFloat = 3.46d;
            this.nudPreQualVoltage.Minimum = 0L;
            this.nudPreQualVoltage.MinimumFloat = 2.2d;
            this.nudPreQualVoltage.Name = "nudPreQualVoltage";
            this.nudPreQualVoltage.Size = new Size(119, 23);
            this.nudPreQualVoltage.TabIndex = 2;
            this.nudPreQualVoltage.Text = "maximNumericUpDown1";
            this.nudPreQualVoltage.Thousands = false;
            this.nudPreQualVoltage.Value = 0L;
            this.nudPreQualVoltage.ValueFloat = 0.0d;
            this.nudPreQualVoltage.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudPreQualVoltage.ValueChanged += new EventHandler(CheckNudPreQualVoltage);
            // 
            // nudUnderVoltageProtection
            // 
            this.nudUnderVoltageProtection.DecimalPlaces = 3;
            this.nudUnderVoltageProtection.Dock = DockStyle.Top;
            this.nudUnderVoltageProtection.EnforceMultiple = false;
            this.nudUnderVoltageProtection.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudUnderVoltageProtection.Increment = 1L;
            this.nudUnderVoltageProtection.IncrementFloat = 0.02d;
            this.nudUnderVoltageProtection.Location = new Point(216, nProtCfgAddress);
            this.nudUnderVoltageProtection.Margin = new Padding(3, 5, 3, 3);
            this.nudUnderVoltageProtection.Maximum = 100L;
            this.nudUnderVoltageProtection.MaximumFloat = 3.46d;
            this.nudUnderVoltageProtection.Minimum = 0L;
            this.nudUnderVoltageProtection.MinimumFloat = 2.2d;
            this.nudUnderVoltageProtection.Name = "nudUnderVoltageProtection";
            this.nudUnderVoltageProtection.Size = new Size(119, 23);
            this.nudUnderVoltageProtection.TabIndex = 1;
            this.nudUnderVoltageProtection.Text = "maximNumericUpDown1";
            this.nudUnderVoltageProtection.Thousands = false;
            this.nudUnderVoltageProtection.Value = 0L;
            this.nudUnderVoltageProtection.ValueFloat = 0.0d;
            this.nudUnderVoltageProtection.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudUnderVoltageProtection.ValueChanged += new EventHandler(CheckNudUnderVoltageProtection);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(3, 5);
            this.label17.Margin = new Padding(3, 5, 3, 0);
            this.label17.Name = "label17";
            this.label17.Size = new Size(nManfctrDateAddress, nSAlrtThAddress);
            this.label17.TabIndex = 4;
            this.label17.Text = "Empty Voltage (V)";
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new Point(3, 46);
            this.label86.Margin = new Padding(3, 5, 3, 0);
            this.label86.Name = "label86";
            this.label86.Size = new Size(145, nSAlrtThAddress);
            this.label86.TabIndex = 20;
            this.label86.Text = "Under OCV Protection (V)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, nProtCfgAddress);
            this.label4.Margin = new Padding(3, 5, 3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(160, nSAlrtThAddress);
            this.label4.TabIndex = 1;
            this.label4.Text = "Under Voltage Protection (V)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(3, 169);
            this.label16.Margin = new Padding(3, 5, 3, 0);
            this.label16.Name = "label16";
            this.label16.Size = new Size(160, nSAlrtThAddress);
            this.label16.TabIndex = 3;
            this.label16.Text = "Under Voltage Shutdown (V)";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(3, 210);
            this.label20.Margin = new Padding(3, 5, 3, 0);
            this.label20.Name = "label20";
            this.label20.Size = new Size(147, nSAlrtThAddress);
            this.label20.TabIndex = 5;
            this.label20.Text = "Min. Operating Voltage (V)";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(3, 251);
            this.label21.Margin = new Padding(3, 5, 3, 0);
            this.label21.Name = "label21";
            this.label21.Size = new Size(198, nSAlrtThAddress);
            this.label21.TabIndex = 6;
            this.label21.Text = "Overdischarge Current (Slow) (mA)";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(3, 292);
            this.label26.Margin = new Padding(3, 5, 3, 0);
            this.label26.Name = "label26";
            this.label26.Size = new Size(195, nSAlrtThAddress);
            this.label26.TabIndex = 10;
            this.label26.Text = "Overdischarge Current (Fast) (mA)";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new Point(3, 333);
            this.label37.Margin = new Padding(3, 5, 3, 0);
            this.label37.Name = "label37";
            this.label37.Size = new Size(147, nSAlrtThAddress);
            this.label37.TabIndex = 8;
            this.label37.Text = "Short Circuit Current (mA)";
            // 
            // label136
            // 
            this.label136.AutoSize = true;
            this.label136.Location = new Point(3, 374);
            this.label136.Margin = new Padding(3, 5, 3, 0);
            this.label136.Name = "label136";
            this.label136.Size = new Size(185, nVEmptyAddress);
            this.label136.TabIndex = 21;
            this.label136.Text = "Fault Release Current (CurrDet) (mA)";
            // 
            // cbLoadRemovalDetection
            // 
            this.cbLoadRemovalDetection.AutoSize = true;
            this.cbLoadRemovalDetection.Location = new Point(3, 415);
            this.cbLoadRemovalDetection.Margin = new Padding(3, 5, 3, 0);
            this.cbLoadRemovalDetection.Name = "cbLoadRemovalDetection";
            this.cbLoadRemovalDetection.Size = new Size(161, 19);
            this.cbLoadRemovalDetection.TabIndex = nQRTable20Address;
            this.cbLoadRemovalDetection.Text = "Load Removal Detection";
            this.cbLoadRemovalDetection.UseVisualStyleBackColor = true;
            // 
            // tbMinimumOperatingVoltage
            // 
            this.tbMinimumOperatingVoltage.Dock = DockStyle.Top;
            this.tbMinimumOperatingVoltage.Enabled = false;
            this.tbMinimumOperatingVoltage.Location = new Point(216, 208);
            this.tbMinimumOperatingVoltage.Name = "tbMinimumOperatingVoltage";
            this.tbMinimumOperatingVoltage.Size = new Size(119, 21);
            this.tbMinimumOperatingVoltage.TabIndex = 16;
            this.tbMinimumOperatingVoltage.Text = "2.3";
            this.tbMinimumOperatingVoltage.TextAlign = HorizontalAlignment.Center;
            // 
            // label138
            // 
            this.label138.AutoSize = true;
            this.label138.Location = new Point(399, nProtCfgAddress);
            this.label138.Margin = new Padding(3, 5, 3, 0);
            this.label138.Name = "label138";
            this.label138.Size = new Size(39, nSAlrtThAddress);
            this.label138.TabIndex = 26;
            this.label138.Text = "Timer";
            // 
            // cbUVReadyBit
            // 
            this.cbUVReadyBit.AutoSize = true;
            this.cbUVReadyBit.Location = new Point(641, nProtCfgAddress);
            this.cbUVReadyBit.Margin = new Padding(3, 5, 3, 0);
            this.cbUVReadyBit.Name = "cbUVReadyBit";
            this.cbUVReadyBit.Size = new Size(nManfctrName1Address, 19);
            this.cbUVReadyBit.TabIndex = 33;
            this.cbUVReadyBit.Text = "UVReady";
            this.cbUVReadyBit.UseVisualStyleBackColor = true;
            // 
            // label145
            // 
            this.label145.AutoSize = true;
            this.label145.Location = new Point(399, 251);
            this.label145.Margin = new Padding(3, 5, 3, 0);
            this.label145.Name = "label145";
            this.label145.Size = new Size(39, nSAlrtThAddress);
            this.label145.TabIndex = 27;
            this.label145.Text = "Timer";
            // 
            // label146
            // 
            this.label146.AutoSize = true;
            this.label146.Location = new Point(399, 292);
            this.label146.Margin = new Padding(3, 5, 3, 0);
            this.label146.Name = "label146";
            this.label146.Size = new Size(68, nSAlrtThAddress);
            this.label146.TabIndex = nIChgTermAddress;
            this.label146.Text = "Timer (ms)";
            // 
            // label147
            // 
            this.label147.AutoSize = true;
            this.label147.Location = new Point(399, 333);
            this.label147.Margin = new Padding(3, 5, 3, 0);
            this.label147.Name = "label147";
            this.label147.Size = new Size(64, nSAlrtThAddress);
            this.label147.TabIndex = nFilterCfgAddress;
            this.label147.Text = "Timer (µs)";
            // 
            // cboUVPTimer
            // 
            this.cboUVPTimer.BackColor = Color.White;
            this.cboUVPTimer.Dock = DockStyle.Top;
            this.cboUVPTimer.DropDownHeight = 200;
            this.cboUVPTimer.DropDownWidth = 119;
            this.cboUVPTimer.Items.AddRange(new object[] {
            "0-351ms",
            "1.4s-2.8s",
            "2.8s to 5.625s",
            "5.625s to 11.25s"});
            this.cboUVPTimer.Location = new Point(516, nProtCfgAddress);
            this.cboUVPTimer.Margin = new Padding(3, 5, 3, 0);
            this.cboUVPTimer.Name = "cboUVPTimer";
            this.cboUVPTimer.Size = new Size(119, 21);
            this.cboUVPTimer.TabIndex = nConfigAddress;
            this.cboUVPTimer.TextAlign = HorizontalAlignment.Center;
            this.cboUVPTimer.TextAlignDropDownList = HorizontalAlignment.Left;
            // 
            // cboOverCurrTimer
            // 
            this.cboOverCurrTimer.BackColor = Color.White;
            this.cboOverCurrTimer.Dock = DockStyle.Top;
            this.cboOverCurrTimer.DropDownHeight = 200;
            this.cboOverCurrTimer.DropDownWidth = 119;
            this.cboOverCurrTimer.Items.AddRange(new object[] {
            "0-351ms",
            "0.351s to 0.7s",
            "0.7s-1.4s",
            "1.4s-2.8s",
            "2.8s-5.6s",
            "5.6s-11.25s",
            "11.25s-22.5s",
            "22.5s-45s"});
            this.cboOverCurrTimer.Location = new Point(516, 251);
            this.cboOverCurrTimer.Margin = new Padding(3, 5, 3, 0);
            this.cboOverCurrTimer.Name = "cboOverCurrTimer";
            this.cboOverCurrTimer.Size = new Size(119, 21);
            this.cboOverCurrTimer.TabIndex = 47;
            this.cboOverCurrTimer.TextAlign = HorizontalAlignment.Center;
            this.cboOverCurrTimer.TextAlignDropDownList = HorizontalAlignment.Left;
            // 
            // nudOverDishargeTimer
            // 
            this.nudOverDishargeTimer.DecimalPlaces = 3;
            this.nudOverDishargeTimer.Dock = DockStyle.Top;
            this.nudOverDishargeTimer.EnforceMultiple = false;
            this.nudOverDishargeTimer.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudOverDishargeTimer.Increment = 1L;
            this.nudOverDishargeTimer.IncrementFloat = 0.977d;
            this.nudOverDishargeTimer.Location = new Point(516, 292);
            this.nudOverDishargeTimer.Margin = new Padding(3, 5, 3, 0);
            this.nudOverDishargeTimer.Maximum = 0L;
            this.nudOverDishargeTimer.MaximumFloat = 14.725d;
            this.nudOverDishargeTimer.Minimum = 0L;
            this.nudOverDishargeTimer.MinimumFloat = 0.07d;
            this.nudOverDishargeTimer.Name = "nudOverDishargeTimer";
            this.nudOverDishargeTimer.Size = new Size(119, 23);
            this.nudOverDishargeTimer.TabIndex = 45;
            this.nudOverDishargeTimer.Thousands = false;
            this.nudOverDishargeTimer.Value = 0L;
            this.nudOverDishargeTimer.ValueFloat = 1.047d;
            this.nudOverDishargeTimer.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            // 
            // nudShortCircuitTimer
            // 
            this.nudShortCircuitTimer.DecimalPlaces = 3;
            this.nudShortCircuitTimer.Dock = DockStyle.Top;
            this.nudShortCircuitTimer.EnforceMultiple = false;
            this.nudShortCircuitTimer.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudShortCircuitTimer.Increment = 61L;
            this.nudShortCircuitTimer.IncrementFloat = 0d;
            this.nudShortCircuitTimer.Location = new Point(516, 333);
            this.nudShortCircuitTimer.Margin = new Padding(3, 5, 3, 0);
            this.nudShortCircuitTimer.Maximum = 985L;
            this.nudShortCircuitTimer.MaximumFloat = 0d;
            this.nudShortCircuitTimer.Minimum = nFullSOCThrAddress;
            this.nudShortCircuitTimer.MinimumFloat = 0d;
            this.nudShortCircuitTimer.Name = "nudShortCircuitTimer";
            this.nudShortCircuitTimer.Size = new Size(119, 23);
            this.nudShortCircuitTimer.TabIndex = 46;
            this.nudShortCircuitTimer.Thousands = false;
            this.nudShortCircuitTimer.Value = 131L;
            this.nudShortCircuitTimer.ValueFloat = 0d;
            // 
            // nudFaultReleaseCurrent
            // 
            this.nudFaultReleaseCurrent.DecimalPlaces = 3;
            this.nudFaultReleaseCurrent.Dock = DockStyle.Top;
            this.nudFaultReleaseCurrent.EnforceMultiple = false;
            this.nudFaultReleaseCurrent.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudFaultReleaseCurrent.Increment = 1L;
            this.nudFaultReleaseCurrent.IncrementFloat = 2.5d;
            this.nudFaultReleaseCurrent.Location = new Point(216, 374);
            this.nudFaultReleaseCurrent.Margin = new Padding(3, 5, 3, 3);
            this.nudFaultReleaseCurrent.Maximum = 100L;
            this.nudFaultReleaseCurrent.MaximumFloat = 40d;
            this.nudFaultReleaseCurrent.Minimum = 0L;
            this.nudFaultReleaseCurrent.MinimumFloat = 2.5d;
            this.nudFaultReleaseCurrent.Name = "nudFaultReleaseCurrent";
            this.nudFaultReleaseCurrent.Size = new Size(119, 23);
            this.nudFaultReleaseCurrent.TabIndex = 49;
            this.nudFaultReleaseCurrent.Text = "maximNumericUpDown1";
            this.nudFaultReleaseCurrent.Thousands = false;
            this.nudFaultReleaseCurrent.Value = 0L;
            this.nudFaultReleaseCurrent.ValueFloat = 0.0d;
            this.nudFaultReleaseCurrent.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudFaultReleaseCurrent.ValueChanged += new EventHandler(CheckNudFaultReleaseCurrent);
            // 
            // nudShortCircuitCurrent
            // 
            this.nudShortCircuitCurrent.DecimalPlaces = 3;
            this.nudShortCircuitCurrent.Dock = DockStyle.Top;
            this.nudShortCircuitCurrent.EnforceMultiple = false;
            this.nudShortCircuitCurrent.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudShortCircuitCurrent.Increment = 5L;
            this.nudShortCircuitCurrent.IncrementFloat = 5d;
            this.nudShortCircuitCurrent.Location = new Point(216, 333);
            this.nudShortCircuitCurrent.Margin = new Padding(3, 5, 3, 3);
            this.nudShortCircuitCurrent.Maximum = 0L;
            this.nudShortCircuitCurrent.MaximumFloat = 0d;
            this.nudShortCircuitCurrent.Minimum = -155L;
            this.nudShortCircuitCurrent.MinimumFloat = -155d;
            this.nudShortCircuitCurrent.Name = "nudShortCircuitCurrent";
            this.nudShortCircuitCurrent.Size = new Size(119, 23);
            this.nudShortCircuitCurrent.TabIndex = nMiscCfgAddress;
            this.nudShortCircuitCurrent.Text = "maximNumericUpDown1";
            this.nudShortCircuitCurrent.Thousands = false;
            this.nudShortCircuitCurrent.Value = 0L;
            this.nudShortCircuitCurrent.ValueFloat = 0.0d;
            this.nudShortCircuitCurrent.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudShortCircuitCurrent.ValueChanged += new EventHandler(CheckNudShortCircuitCurrent);
            // 
            // nudOverdischargeCurrFast
            // 
            this.nudOverdischargeCurrFast.DecimalPlaces = 3;
            this.nudOverdischargeCurrFast.Dock = DockStyle.Top;
            this.nudOverdischargeCurrFast.EnforceMultiple = false;
            this.nudOverdischargeCurrFast.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudOverdischargeCurrFast.Increment = 1L;
            this.nudOverdischargeCurrFast.IncrementFloat = 2.5d;
            this.nudOverdischargeCurrFast.Location = new Point(216, 292);
            this.nudOverdischargeCurrFast.Margin = new Padding(3, 5, 3, 3);
            this.nudOverdischargeCurrFast.Maximum = 100L;
            this.nudOverdischargeCurrFast.MaximumFloat = 0d;
            this.nudOverdischargeCurrFast.Minimum = 0L;
            this.nudOverdischargeCurrFast.MinimumFloat = -77.5d;
            this.nudOverdischargeCurrFast.Name = "nudOverdischargeCurrFast";
            this.nudOverdischargeCurrFast.Size = new Size(119, 23);
            this.nudOverdischargeCurrFast.TabIndex = nDesignCapAddress;
            this.nudOverdischargeCurrFast.Text = "maximNumericUpDown1";
            this.nudOverdischargeCurrFast.Thousands = false;
            this.nudOverdischargeCurrFast.Value = 0L;
            this.nudOverdischargeCurrFast.ValueFloat = 0.0d;
            this.nudOverdischargeCurrFast.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudOverdischargeCurrFast.ValueChanged += new EventHandler(CheckNudOverdischargeCurrFast);
            // 
            // nudOverdischargeCurrSlow
            // 
            this.nudOverdischargeCurrSlow.DecimalPlaces = 3;
            this.nudOverdischargeCurrSlow.Dock = DockStyle.Top;
            this.nudOverdischargeCurrSlow.EnforceMultiple = false;
            this.nudOverdischargeCurrSlow.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudOverdischargeCurrSlow.Increment = 1L;
            this.nudOverdischargeCurrSlow.IncrementFloat = 0.4d;
            this.nudOverdischargeCurrSlow.Location = new Point(216, 251);
            this.nudOverdischargeCurrSlow.Margin = new Padding(3, 5, 3, 3);
            this.nudOverdischargeCurrSlow.Maximum = 100L;
            this.nudOverdischargeCurrSlow.MaximumFloat = 50.8d;
            this.nudOverdischargeCurrSlow.Minimum = 0L;
            this.nudOverdischargeCurrSlow.MinimumFloat = -51.2d;
            this.nudOverdischargeCurrSlow.Name = "nudOverdischargeCurrSlow";
            this.nudOverdischargeCurrSlow.Size = new Size(119, 23);
            this.nudOverdischargeCurrSlow.TabIndex = nSBSCfgAddress;
            this.nudOverdischargeCurrSlow.Text = "maximNumericUpDown1";
            this.nudOverdischargeCurrSlow.Thousands = false;
            this.nudOverdischargeCurrSlow.Value = 0L;
            this.nudOverdischargeCurrSlow.ValueFloat = 0.0d;
            this.nudOverdischargeCurrSlow.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudOverdischargeCurrSlow.ValueChanged += new EventHandler(CheckNudOverdischargeCurrSlow);
            // 
            // nudUnderVoltageShutdown
            // 
            this.nudUnderVoltageShutdown.DecimalPlaces = 3;
            this.nudUnderVoltageShutdown.Dock = DockStyle.Top;
            this.nudUnderVoltageShutdown.EnforceMultiple = false;
            this.nudUnderVoltageShutdown.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudUnderVoltageShutdown.Increment = 1L;
            this.nudUnderVoltageShutdown.IncrementFloat = 0.04d;
            this.nudUnderVoltageShutdown.Location = new Point(216, 169);
            this.nudUnderVoltageShutdown.Margin = new Padding(3, 5, 3, 3);
            this.nudUnderVoltageShutdown.Maximum = 100L;
            this.nudUnderVoltageShutdown.MaximumFloat = 5d;
            this.nudUnderVoltageShutdown.Minimum = 0L;
            this.nudUnderVoltageShutdown.MinimumFloat = 0d;
            this.nudUnderVoltageShutdown.Name = "nudUnderVoltageShutdown";
            this.nudUnderVoltageShutdown.Size = new Size(119, 23);
            this.nudUnderVoltageShutdown.TabIndex = nPackCfgAddress;
            this.nudUnderVoltageShutdown.Text = "maximNumericUpDown1";
            this.nudUnderVoltageShutdown.Thousands = false;
            this.nudUnderVoltageShutdown.Value = 0L;
            this.nudUnderVoltageShutdown.ValueFloat = 0.0d;
            this.nudUnderVoltageShutdown.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudUnderVoltageShutdown.ValueChanged += new EventHandler(CheckNudUnderVoltageShutdown);
            //
            //nudUnderOCVProtection
            //
            this.nudUnderOCVProtection.DecimalPlaces = 3;
            this.nudUnderOCVProtection.Dock = DockStyle.Top;
            this.nudUnderOCVProtection.EnforceMultiple = false;
            this.nudUnderOCVProtection.Font = new Font("Arial", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.nudUnderOCVProtection.Increment = 1L;
            this.nudUnderOCVProtection.IncrementFloat = 0.04d;
            this.nudUnderOCVProtection.Location = new Point(216, 46);
            this.nudUnderOCVProtection.Margin = new Padding(3, 5, 3, 3);
            this.nudUnderOCVProtection.Maximum = 100L;
            this.nudUnderOCVProtection.MaximumFloat = 5d;
            this.nudUnderOCVProtection.Minimum = 0L;
            this.nudUnderOCVProtection.MinimumFloat = 0d;
            this.nudUnderOCVProtection.Name = "nudUnderOCVProtection";
            this.nudUnderOCVProtection.Size = new Size(119, 23);
            this.nudUnderOCVProtection.TabIndex = nRelaxCfgAddress;
            this.nudUnderOCVProtection.Text = "maximNumericUpDown1";
            this.nudUnderOCVProtection.Thousands = false;
            this.nudUnderOCVProtection.Value = 0L;
            this.nudUnderOCVProtection.ValueFloat = 0.0d;
            this.nudUnderOCVProtection.ValueType = AlraVio.Common.Helpers.eValueType.VoltageProt4888_Max;
            this.nudUnderOCVProtection.ValueChanged += new EventHandler(CheckNudUnderOCVProtection);
            // 
            // tbEmptyVoltage
            // 
            this.tbEmptyVoltage.Dock = DockStyle.Top;
            this.tbEmptyVoltage.Enabled = false;
            this.tbEmptyVoltage.Location = new Point(216, 3);
            this.tbEmptyVoltage.Name = "tbEmptyVoltage";
            this.tbEmptyVoltage.Size = new Size(119, 21);
            this.tbEmptyVoltage.TabIndex = nNVCfg0Address;
            this.tbEmptyVoltage.TextAlign = HorizontalAlignment.Center;
            // 
            // cbEnDP
            // 
            this.cbEnDP.AutoSize = true;
            this.cbEnDP.Dock = DockStyle.Top;
            this.cbEnDP.Location = new Point(399, 5);
            this.cbEnDP.Margin = new Padding(3, 5, 3, 3);
            this.cbEnDP.Name = "cbEnDP";
            this.cbEnDP.Size = new Size(nDeviceName4Address, 19);
            this.cbEnDP.TabIndex = nNVCfg1Address;
            this.cbEnDP.Text = "Dynamic Power";
            this.cbEnDP.UseVisualStyleBackColor = true;
            // 
            // label185
            // 
            this.label185.Location = new Point(3, 128);
            this.label185.Margin = new Padding(3, 5, 3, 0);
            this.label185.Name = "label185";
            this.label185.Size = new Size(138, 20);
            this.label185.TabIndex = 100;
            this.label185.Text = "Prequal Voltage (V)";
            // 
            // cbEnPreQual
            // 
            this.cbEnPreQual.AutoSize = true;
            this.cbEnPreQual.Dock = DockStyle.Top;
            this.cbEnPreQual.Location = new Point(399, 128);
            this.cbEnPreQual.Margin = new Padding(3, 5, 3, 3);
            this.cbEnPreQual.Name = "cbEnPreQual";
            this.cbEnPreQual.Size = new Size(nDeviceName4Address, 19);
            this.cbEnPreQual.TabIndex = nRFastVShdnAddress;
            this.cbEnPreQual.Text = "PreQual Enable";
            this.cbEnPreQual.UseVisualStyleBackColor = true;
            // 
            // TabPage5
            // 
            this.TabPage5.AutoScroll = true;
            this.TabPage5.Controls.Add(this.btnSkipOptionalConfiguration);
            this.TabPage5.Controls.Add(this.maximButton7);
            this.TabPage5.Controls.Add(this.maximButton6);
            this.TabPage5.Controls.Add(this.maximGroupBox23);
            this.TabPage5.Controls.Add(this.maximGroupBox22);
            this.TabPage5.Controls.Add(this.maximGroupBox6);
            this.TabPage5.Location = new Point(4, 25);
            this.TabPage5.Name = "TabPage5";
            this.TabPage5.Size = new Size(877, 797);
            this.TabPage5.TabIndex = nSAlrtThAddress;
            this.TabPage5.Text = "TabPage5";
            this.TabPage5.UseVisualStyleBackColor = true;
            // 
            // btnSkipOptionalConfiguration
            // 
            this.btnSkipOptionalConfiguration.Location = new Point(617, 760);
            this.btnSkipOptionalConfiguration.Name = "btnSkipOptionalConfiguration";
            this.btnSkipOptionalConfiguration.Size = new Size(164, 23);
            this.btnSkipOptionalConfiguration.TabIndex = nConvCfgAddress;
            this.btnSkipOptionalConfiguration.Text = "Skip Optional Configuration";
            this.btnSkipOptionalConfiguration.UseVisualStyleBackColor = true;
            this.btnSkipOptionalConfiguration.Click += new EventHandler(this.btnSkipOptionalConfiguration_Click);
            // 
            // maximButton7
            // 
            this.maximButton7.Location = new Point(787, 760);
            this.maximButton7.Name = "maximButton7";
            this.maximButton7.Size = new Size(nTOffAddress, 23);
            this.maximButton7.TabIndex = 23;
            this.maximButton7.Text = "Next";
            this.maximButton7.UseVisualStyleBackColor = true;
            this.maximButton7.Click += new EventHandler(ConfigureNextBtn_Click);
            // 
            // maximButton6
            // 
            this.maximButton6.Location = new Point(nSAlrtThAddress, 760);
            this.maximButton6.Name = "maximButton6";
            this.maximButton6.Size = new Size(nTOffAddress, 23);
            this.maximButton6.TabIndex = 25;
            this.maximButton6.Text = "Previous";
            this.maximButton6.UseVisualStyleBackColor = true;
            this.maximButton6.Click += new EventHandler(ConfigurePreviousBtn_Click);
            // 
            // maximGroupBox23
            // 
            this.maximGroupBox23.BackgroundColor = Color.White;
            this.maximGroupBox23.Controls.Add(this.label151);
            this.maximGroupBox23.Controls.Add(this.cbPushbuttonWakeup);
            this.maximGroupBox23.Controls.Add(this.cbBatteryOut);
            this.maximGroupBox23.Location = new Point(nSAlrtThAddress, 463);
            this.maximGroupBox23.Name = "maximGroupBox23";
            this.maximGroupBox23.Size = new Size(855, 129);
            this.maximGroupBox23.TabIndex = 24;
            this.maximGroupBox23.TabStop = false;
            this.maximGroupBox23.Text = "Step 10 / 20: Shutdown and Wakeup Control";
            // 
            // label151
            // 
            this.label151.AutoSize = true;
            this.label151.Location = new Point(6, nBalThAddress);
            this.label151.Name = "label151";
            this.label151.Size = new Size(277, nSAlrtThAddress);
            this.label151.TabIndex = 10;
            this.label151.Text = "Charger and comms wakeups always supported.";
            // 
            // cbPushbuttonWakeup
            // 
            this.cbPushbuttonWakeup.AutoSize = true;
            this.cbPushbuttonWakeup.Location = new Point(6, nHibCfgAddress);
            this.cbPushbuttonWakeup.Name = "cbPushbuttonWakeup";
            this.cbPushbuttonWakeup.Size = new Size(137, 19);
            this.cbPushbuttonWakeup.TabIndex = 9;
            this.cbPushbuttonWakeup.Text = "Pushbutton Wakeup";
            this.cbPushbuttonWakeup.UseVisualStyleBackColor = true;
            // 
            // cbBatteryOut
            // 
            this.cbBatteryOut.AutoSize = true;
            this.cbBatteryOut.Location = new Point(7, nQRTable20Address);
            this.cbBatteryOut.Name = "cbBatteryOut";
            this.cbBatteryOut.Size = new Size(219, 19);
            this.cbBatteryOut.TabIndex = 0;
            this.cbBatteryOut.Text = "Battery Out (Communication Stops)";
            this.cbBatteryOut.UseVisualStyleBackColor = true;
            // 
            // maximGroupBox22
            // 
            this.maximGroupBox22.BackgroundColor = Color.White;
            this.maximGroupBox22.Controls.Add(this.label133);
            this.maximGroupBox22.Controls.Add(this.tableLayoutPanel3);
            this.maximGroupBox22.Controls.Add(this.cboHibScalar);
            this.maximGroupBox22.Controls.Add(this.label149);
            this.maximGroupBox22.Controls.Add(this.tableLayoutPanel2);
            this.maximGroupBox22.Location = new Point(nSAlrtThAddress, 286);
            this.maximGroupBox22.Name = "maximGroupBox22";
            this.maximGroupBox22.Size = new Size(855, 171);
            this.maximGroupBox22.TabIndex = 23;
            this.maximGroupBox22.TabStop = false;
            this.maximGroupBox22.Text = "Step 9 / 20: Power Modes";
            // 
            // label133
            // 
            this.label133.Location = new Point(25, nODSCThAddress);
            this.label133.Name = "label133";
            this.label133.Size = new Size(359, 21);
            this.label133.TabIndex = nVAlrtThAddress;
            this.label133.Text = "(If hibernate is enabled, voltage protection occurs at this delay)";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
            this.tableLayoutPanel3.Controls.Add(this.rbEnShip, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.rbEnDeepShip, 1, 0);
            this.tableLayoutPanel3.Location = new Point(6, 117);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 35.0f));
            this.tableLayoutPanel3.Size = new Size(405, nQRTable30Address);
            this.tableLayoutPanel3.TabIndex = ConfigAddress;
            // 
            // rbEnShip
            // 
            this.rbEnShip.AutoSize = true;
            this.rbEnShip.Location = new Point(3, 3);
            this.rbEnShip.Name = "rbEnShip";
            this.rbEnShip.Size = new Size(157, 19);
            this.rbEnShip.TabIndex = 0;
            this.rbEnShip.TabStop = true;
            this.rbEnShip.Text = "Enable Ship Mode (6µA)";
            this.rbEnShip.UseVisualStyleBackColor = true;
            // 
            // rbEnDeepShip
            // 
            this.rbEnDeepShip.AutoSize = true;
            this.rbEnDeepShip.Location = new Point(205, 3);
            this.rbEnDeepShip.Name = "rbEnDeepShip";
            this.rbEnDeepShip.Size = new Size(187, 19);
            this.rbEnDeepShip.TabIndex = 1;
            this.rbEnDeepShip.TabStop = true;
            this.rbEnDeepShip.Text = "Enable DeepShip Mode (2µA)";
            this.rbEnDeepShip.UseVisualStyleBackColor = true;
            // 
            // cboHibScalar
            // 
            this.cboHibScalar.BackColor = Color.White;
            this.cboHibScalar.DropDownHeight = 200;
            this.cboHibScalar.DropDownWidth = 173;
            this.cboHibScalar.Items.AddRange(new object[] {
            "0.702s",
            "1.404s-Recommended",
            "2.808s",
            "5.616s-Recommended",
            "11.232s",
            "22.464s",
            "44.928s",
            "89.856s"});
            this.cboHibScalar.Location = new Point(268, nFullSOCThrAddress);
            this.cboHibScalar.Name = "cboHibScalar";
            this.cboHibScalar.Size = new Size(173, 21);
            this.cboHibScalar.TabIndex = 9;
            this.cboHibScalar.TextAlign = HorizontalAlignment.Center;
            this.cboHibScalar.TextAlignDropDownList = HorizontalAlignment.Left;
            // 
            // label149
            // 
            this.label149.Location = new Point(25, nCGainAddress);
            this.label149.Name = "label149";
            this.label149.Size = new Size(237, 21);
            this.label149.TabIndex = 7;
            this.label149.Text = "HibScalar (Select Hibernate Task Period)";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
            this.tableLayoutPanel2.Controls.Add(this.rbDisHib, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.rbEnHib, 1, 0);
            this.tableLayoutPanel2.Location = new Point(6, nQRTable20Address);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 35.0f));
            this.tableLayoutPanel2.Size = new Size(405, nQRTable30Address);
            this.tableLayoutPanel2.TabIndex = 10;
            // 
            // rbDisHib
            // 
            this.rbDisHib.AutoSize = true;
            this.rbDisHib.Location = new Point(3, 3);
            this.rbDisHib.Name = "rbDisHib";
            this.rbDisHib.Size = new Size(164, 19);
            this.rbDisHib.TabIndex = 0;
            this.rbDisHib.TabStop = true;
            this.rbDisHib.Text = "Disable Hibernate (34µA)";
            this.rbDisHib.UseVisualStyleBackColor = true;
            // 
            // rbEnHib
            // 
            this.rbEnHib.AutoSize = true;
            this.rbEnHib.Location = new Point(205, 3);
            this.rbEnHib.Name = "rbEnHib";
            this.rbEnHib.Size = new Size(160, 19);
            this.rbEnHib.TabIndex = 1;
            this.rbEnHib.TabStop = true;
            this.rbEnHib.Text = "Enable Hibernate (16µA)";
            this.rbEnHib.UseVisualStyleBackColor = true;
            // 
            // maximGroupBox6
            // 
            this.maximGroupBox6.BackgroundColor = Color.White;
            this.maximGroupBox6.Controls.Add(this.cbEnProtectorChecksum);
            this.maximGroupBox6.Controls.Add(this.lblClearPermFailWarning);
            this.maximGroupBox6.Controls.Add(this.btnClearPermFail);
            this.maximGroupBox6.Controls.Add(this.cboPermFailTimer);
            this.maximGroupBox6.Controls.Add(this.cbEnFETsOObyI2C1W);
            this.maximGroupBox6.Controls.Add(this.cbEnFETbsOObyALRT);
            this.maximGroupBox6.Controls.Add(this.cbPermFailStatus);
            this.maximGroupBox6.Controls.Add(this.label148);
            this.maximGroupBox6.Controls.Add(this.cbEnFETFailDetection);
            this.maximGroupBox6.Controls.Add(this.cbEnPermFailFault);
            this.maximGroupBox6.Location = new Point(nSAlrtThAddress, 21);
            this.maximGroupBox6.Name = "maximGroupBox6";
            this.maximGroupBox6.Size = new Size(855, 259);
            this.maximGroupBox6.TabIndex = 22;
            this.maximGroupBox6.TabStop = false;
            this.maximGroupBox6.Text = "Step 8 / 20: Additional Protection Configuration";
            // 
            // cbEnProtectorChecksum
            // 
            this.cbEnProtectorChecksum.AutoSize = true;
            this.cbEnProtectorChecksum.Location = new Point(6, 210);
            this.cbEnProtectorChecksum.Name = "cbEnProtectorChecksum";
            this.cbEnProtectorChecksum.Size = new Size(180, 19);
            this.cbEnProtectorChecksum.TabIndex = nTAlrtThAddress;
            this.cbEnProtectorChecksum.Text = "Enable Protector Checksum";
            this.cbEnProtectorChecksum.UseVisualStyleBackColor = true;
            // 
            // lblClearPermFailWarning
            // 
            this.lblClearPermFailWarning.Location = new Point(nNVCfg2Address, 121);
            this.lblClearPermFailWarning.Name = "lblClearPermFailWarning";
            this.lblClearPermFailWarning.Size = new Size(512, nQRTable30Address);
            this.lblClearPermFailWarning.TabIndex = nVAlrtThAddress;
            this.lblClearPermFailWarning.Text = "If a permanent fail fault still exists, it will use one of the life logging burns to set the perm fail back to NV memory.  Fix schematic/config issues before clearing permanent fail.";
            this.lblClearPermFailWarning.Visible = false;
            // 
            // btnClearPermFail
            // 
            this.btnClearPermFail.Location = new Point(576, 121);
            this.btnClearPermFail.Name = "btnClearPermFail";
            this.btnClearPermFail.Size = new Size(136, 23);
            this.btnClearPermFail.TabIndex = ConfigAddress;
            this.btnClearPermFail.Text = "Clear Permanent Fail";
            this.btnClearPermFail.UseVisualStyleBackColor = true;
            this.btnClearPermFail.Visible = false;
            this.btnClearPermFail.Click += new EventHandler(BtnClearPermFail_Click);
            // 
            // cboPermFailTimer
            // 
            this.cboPermFailTimer.BackColor = Color.White;
            this.cboPermFailTimer.DropDownHeight = 200;
            this.cboPermFailTimer.DropDownWidth = 116;
            this.cboPermFailTimer.Items.AddRange(new object[] {
            "0 to 351ms",
            "351ms to 0.7s",
            "0.7s to 1.4s",
            "1.4s to 2.8s"});
            this.cboPermFailTimer.Location = new Point(246, nThermCfgAddress);
            this.cboPermFailTimer.Name = "cboPermFailTimer";
            this.cboPermFailTimer.Size = new Size(116, 21);
            this.cboPermFailTimer.TabIndex = 10;
        }
    }
}
