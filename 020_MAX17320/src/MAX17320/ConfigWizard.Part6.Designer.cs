using AlraVio.Common.Helpers;
using AlraVio.Controls;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MAX17320
{
    public partial class ConfigWizard : Form
    {
        [DebuggerStepThrough()]
        private void InitializeComponentPart6()
        {
            var resources = new ComponentResourceManager(typeof(ConfigWizard));
            this.EnableAlertsCheckBox.Size = new Size(244, 19);
            this.EnableAlertsCheckBox.TabIndex = 1;
            this.EnableAlertsCheckBox.Text = "Enable Voltage, Current, and SOC Alerts";
            this.EnableAlertsCheckBox.UseVisualStyleBackColor = true;
            this.EnableAlertsCheckBox.CheckedChanged += new EventHandler(this.ControlTemperatureAlerts);
            this.SALRTStickyCheckBox.AutoSize = true;
            this.SALRTStickyCheckBox.Checked = true;
            this.SALRTStickyCheckBox.CheckState = CheckState.Checked;
            this.SALRTStickyCheckBox.Location = new Point(638, 225);
            this.SALRTStickyCheckBox.Name = "SALRTStickyCheckBox";
            this.SALRTStickyCheckBox.Size = new Size(98, 19);
            this.SALRTStickyCheckBox.TabIndex = 13;
            this.SALRTStickyCheckBox.Text = "SALRT Sticky";
            this.SALRTStickyCheckBox.UseVisualStyleBackColor = true;
            this.TALRTStickyCheckBox.AutoSize = true;
            this.TALRTStickyCheckBox.Checked = true;
            this.TALRTStickyCheckBox.CheckState = CheckState.Checked;
            this.TALRTStickyCheckBox.Location = new Point(638, 199);
            this.TALRTStickyCheckBox.Name = "TALRTStickyCheckBox";
            this.TALRTStickyCheckBox.Size = new Size(96, 19);
            this.TALRTStickyCheckBox.TabIndex = 12;
            this.TALRTStickyCheckBox.Text = "TALRT Sticky";
            this.TALRTStickyCheckBox.UseVisualStyleBackColor = true;
            // 
            // IMINThresholdBox
            // 
            this.IMINThresholdBox.DecimalPlaces = 3;
            this.IMINThresholdBox.EnforceMultiple = false;
            this.IMINThresholdBox.Font = new Font("Arial", 9.75f);
            this.IMINThresholdBox.Increment = 1;
            this.IMINThresholdBox.IncrementFloat = 0.04;
            this.IMINThresholdBox.Location = new Point(521, 250);
            this.IMINThresholdBox.Maximum = 0;
            this.IMINThresholdBox.MaximumFloat = 5.08;
            this.IMINThresholdBox.Minimum = 0;
            this.IMINThresholdBox.MinimumFloat = -5.12;
            this.IMINThresholdBox.Name = "IMINThresholdBox";
            this.IMINThresholdBox.Size = new Size(95, 20);
            this.IMINThresholdBox.TabIndex = 10;
            this.IMINThresholdBox.Text = "MaximNumericUpDown10";
            this.IMINThresholdBox.Thousands = false;
            this.IMINThresholdBox.Value = 0;
            this.IMINThresholdBox.ValueFloat = -5.12;
            this.IMINThresholdBox.ValueType = eValueType.Float;
            // 
            // IMINThresholdBoxLabel
            // 
            this.IMINThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.IMINThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.IMINThresholdBoxLabel.Location = new Point(323, 250);
            this.IMINThresholdBoxLabel.Name = "IMINThresholdBoxLabel";
            this.IMINThresholdBoxLabel.Size = new Size(192, 19);
            this.IMINThresholdBoxLabel.TabIndex = 72;
            this.IMINThresholdBoxLabel.Text = "Min Current Threshold (A)";
            this.IMINThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // IMAXThresholdBoxLabel
            // 
            this.IMAXThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.IMAXThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.IMAXThresholdBoxLabel.Location = new Point(17, 249);
            this.IMAXThresholdBoxLabel.Name = "IMAXThresholdBoxLabel";
            this.IMAXThresholdBoxLabel.Size = new Size(196, 19);
            this.IMAXThresholdBoxLabel.TabIndex = 71;
            this.IMAXThresholdBoxLabel.Text = "Max Current Threshold (A)";
            this.IMAXThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // IMAXThresholdBox
            // 
            this.IMAXThresholdBox.DecimalPlaces = 3;
            this.IMAXThresholdBox.EnforceMultiple = false;
            this.IMAXThresholdBox.Font = new Font("Arial", 9.75f);
            this.IMAXThresholdBox.Increment = 1;
            this.IMAXThresholdBox.IncrementFloat = 0.04;
            this.IMAXThresholdBox.Location = new Point(219, 249);
            this.IMAXThresholdBox.Maximum = 0;
            this.IMAXThresholdBox.MaximumFloat = 5.08;
            this.IMAXThresholdBox.Minimum = 0;
            this.IMAXThresholdBox.MinimumFloat = -5.12;
            this.IMAXThresholdBox.Name = "IMAXThresholdBox";
            this.IMAXThresholdBox.Size = new Size(95, 20);
            this.IMAXThresholdBox.TabIndex = 9;
            this.IMAXThresholdBox.Text = "MaximNumericUpDown11";
            this.IMAXThresholdBox.Thousands = false;
            this.IMAXThresholdBox.Value = 0;
            this.IMAXThresholdBox.ValueFloat = 5.08;
            this.IMAXThresholdBox.ValueType = eValueType.Float;
            // 
            // SMINThresholdBox
            // 
            this.SMINThresholdBox.DecimalPlaces = 2;
            this.SMINThresholdBox.EnforceMultiple = false;
            this.SMINThresholdBox.Font = new Font("Arial", 9.75f);
            this.SMINThresholdBox.Increment = 1;
            this.SMINThresholdBox.IncrementFloat = 0.02;
            this.SMINThresholdBox.Location = new Point(521, 224);
            this.SMINThresholdBox.Maximum = 255;
            this.SMINThresholdBox.MaximumFloat = 5.1;
            this.SMINThresholdBox.Minimum = 0;
            this.SMINThresholdBox.MinimumFloat = 0;
            this.SMINThresholdBox.Name = "SMINThresholdBox";
            this.SMINThresholdBox.Size = new Size(95, 20);
            this.SMINThresholdBox.TabIndex = 8;
            this.SMINThresholdBox.Text = "MaximNumericUpDown8";
            this.SMINThresholdBox.Thousands = false;
            this.SMINThresholdBox.Value = 0;
            this.SMINThresholdBox.ValueFloat = 5.1;
            // 
            // SMAXThresholdBox
            // 
            this.SMAXThresholdBox.DecimalPlaces = 2;
            this.SMAXThresholdBox.EnforceMultiple = false;
            this.SMAXThresholdBox.Font = new Font("Arial", 9.75f);
            this.SMAXThresholdBox.Increment = 1;
            this.SMAXThresholdBox.IncrementFloat = 0.02;
            this.SMAXThresholdBox.Location = new Point(219, 223);
            this.SMAXThresholdBox.Maximum = 255;
            this.SMAXThresholdBox.MaximumFloat = 5.1;
            this.SMAXThresholdBox.Minimum = 0;
            this.SMAXThresholdBox.MinimumFloat = 0;
            this.SMAXThresholdBox.Name = "SMAXThresholdBox";
            this.SMAXThresholdBox.Size = new Size(95, 20);
            this.SMAXThresholdBox.TabIndex = 7;
            this.SMAXThresholdBox.Text = "MaximNumericUpDown9";
            this.SMAXThresholdBox.Thousands = false;
            this.SMAXThresholdBox.Value = 255;
            this.SMAXThresholdBox.ValueFloat = 5.1;
            // 
            // SMINThresholdBoxLabel
            // 
            this.SMINThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.SMINThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.SMINThresholdBoxLabel.Location = new Point(326, 224);
            this.SMINThresholdBoxLabel.Name = "SMINThresholdBoxLabel";
            this.SMINThresholdBoxLabel.Size = new Size(189, 19);
            this.SMINThresholdBoxLabel.TabIndex = 66;
            this.SMINThresholdBoxLabel.Text = "Min SOC Threshold (%)";
            this.SMINThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SMAXThresholdBoxLabel
            // 
            this.SMAXThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.SMAXThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.SMAXThresholdBoxLabel.Location = new Point(14, 223);
            this.SMAXThresholdBoxLabel.Name = "SMAXThresholdBoxLabel";
            this.SMAXThresholdBoxLabel.Size = new Size(199, 19);
            this.SMAXThresholdBoxLabel.TabIndex = 65;
            this.SMAXThresholdBoxLabel.Text = "Max SOC Threshold (%)";
            this.SMAXThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TMINThresholdBox
            // 
            this.TMINThresholdBox.DecimalPlaces = 2;
            this.TMINThresholdBox.EnforceMultiple = false;
            this.TMINThresholdBox.Font = new Font("Arial", 9.75f);
            this.TMINThresholdBox.Increment = 1;
            this.TMINThresholdBox.IncrementFloat = 0.02;
            this.TMINThresholdBox.Location = new Point(521, 198);
            this.TMINThresholdBox.Maximum = 127;
            this.TMINThresholdBox.MaximumFloat = 5.1;
            this.TMINThresholdBox.Minimum = -128;
            this.TMINThresholdBox.MinimumFloat = 0;
            this.TMINThresholdBox.Name = "TMINThresholdBox";
            this.TMINThresholdBox.Size = new Size(95, 20);
            this.TMINThresholdBox.TabIndex = 6;
            this.TMINThresholdBox.Text = "MaximNumericUpDown6";
            this.TMINThresholdBox.Thousands = false;
            this.TMINThresholdBox.Value = -128;
            this.TMINThresholdBox.ValueFloat = 5.1;
            // 
            // TMINThresholdBoxLabel
            // 
            this.TMINThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.TMINThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.TMINThresholdBoxLabel.Location = new Point(320, 198);
            this.TMINThresholdBoxLabel.Name = "TMINThresholdBoxLabel";
            this.TMINThresholdBoxLabel.Size = new Size(195, 19);
            this.TMINThresholdBoxLabel.TabIndex = 61;
            this.TMINThresholdBoxLabel.Text = "Min Temperature Threshold (°C)";
            this.TMINThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TMAXThresholdBoxLabel
            // 
            this.TMAXThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.TMAXThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.TMAXThresholdBoxLabel.Location = new Point(11, 197);
            this.TMAXThresholdBoxLabel.Name = "TMAXThresholdBoxLabel";
            this.TMAXThresholdBoxLabel.Size = new Size(202, 19);
            this.TMAXThresholdBoxLabel.TabIndex = 60;
            this.TMAXThresholdBoxLabel.Text = "Max Temperature Threshold (°C)";
            this.TMAXThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TMAXThresholdBox
            // 
            this.TMAXThresholdBox.DecimalPlaces = 2;
            this.TMAXThresholdBox.EnforceMultiple = false;
            this.TMAXThresholdBox.Font = new Font("Arial", 9.75f);
            this.TMAXThresholdBox.Increment = 1;
            this.TMAXThresholdBox.IncrementFloat = 0.02;
            this.TMAXThresholdBox.Location = new Point(219, 197);
            this.TMAXThresholdBox.Maximum = 127;
            this.TMAXThresholdBox.MaximumFloat = 5.1;
            this.TMAXThresholdBox.Minimum = -128;
            this.TMAXThresholdBox.MinimumFloat = 0;
            this.TMAXThresholdBox.Name = "TMAXThresholdBox";
            this.TMAXThresholdBox.Size = new Size(95, 20);
            this.TMAXThresholdBox.TabIndex = 5;
            this.TMAXThresholdBox.Text = "MaximNumericUpDown7";
            this.TMAXThresholdBox.Thousands = false;
            this.TMAXThresholdBox.Value = 127;
            this.TMAXThresholdBox.ValueFloat = 5.1;
            // 
            // VMINThresholdBoxLabel
            // 
            this.VMINThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.VMINThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.VMINThresholdBoxLabel.Location = new Point(323, 172);
            this.VMINThresholdBoxLabel.Name = "VMINThresholdBoxLabel";
            this.VMINThresholdBoxLabel.Size = new Size(192, 19);
            this.VMINThresholdBoxLabel.TabIndex = 57;
            this.VMINThresholdBoxLabel.Text = "Min Voltage Threshold (V)";
            this.VMINThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // VMAXThresholdBoxLabel
            // 
            this.VMAXThresholdBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.VMAXThresholdBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.VMAXThresholdBoxLabel.Location = new Point(17, 171);
            this.VMAXThresholdBoxLabel.Name = "VMAXThresholdBoxLabel";
            this.VMAXThresholdBoxLabel.Size = new Size(196, 19);
            this.VMAXThresholdBoxLabel.TabIndex = 56;
            this.VMAXThresholdBoxLabel.Text = "Max Voltage Threshold (V)";
            this.VMAXThresholdBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // VMINThresholdBox
            // 
            this.VMINThresholdBox.DecimalPlaces = 2;
            this.VMINThresholdBox.EnforceMultiple = false;
            this.VMINThresholdBox.Font = new Font("Arial", 9.75f);
            this.VMINThresholdBox.Increment = 1;
            this.VMINThresholdBox.IncrementFloat = 0.02;
            this.VMINThresholdBox.Location = new Point(521, 172);
            this.VMINThresholdBox.Maximum = 0;
            this.VMINThresholdBox.MaximumFloat = 5.1;
            this.VMINThresholdBox.Minimum = 0;
            this.VMINThresholdBox.MinimumFloat = 0;
            this.VMINThresholdBox.Name = "VMINThresholdBox";
            this.VMINThresholdBox.Size = new Size(95, 20);
            this.VMINThresholdBox.TabIndex = 4;
            this.VMINThresholdBox.Text = "MaximNumericUpDown3";
            this.VMINThresholdBox.Thousands = false;
            this.VMINThresholdBox.Value = 0;
            this.VMINThresholdBox.ValueFloat = 0;
            this.VMINThresholdBox.ValueType = eValueType.Float;
            // 
            // VMAXThresholdBox
            // 
            this.VMAXThresholdBox.DecimalPlaces = 2;
            this.VMAXThresholdBox.EnforceMultiple = false;
            this.VMAXThresholdBox.Font = new Font("Arial", 9.75f);
            this.VMAXThresholdBox.Increment = 1;
            this.VMAXThresholdBox.IncrementFloat = 0.02;
            this.VMAXThresholdBox.Location = new Point(219, 171);
            this.VMAXThresholdBox.Maximum = 0;
            this.VMAXThresholdBox.MaximumFloat = 5.1;
            this.VMAXThresholdBox.Minimum = 0;
            this.VMAXThresholdBox.MinimumFloat = 0;
            this.VMAXThresholdBox.Name = "VMAXThresholdBox";
            this.VMAXThresholdBox.Size = new Size(95, 20);
            this.VMAXThresholdBox.TabIndex = 3;
            this.VMAXThresholdBox.Text = "MaximNumericUpDown2";
            this.VMAXThresholdBox.Thousands = false;
            this.VMAXThresholdBox.Value = 0;
            this.VMAXThresholdBox.ValueFloat = 5.1;
            this.VMAXThresholdBox.ValueType = eValueType.Float;
            // 
            // Label100
            // 
            this.Label100.Location = new Point(6, 30);
            this.Label100.Name = "Label100";
            this.Label100.Size = new Size(841, 35);
            this.Label100.TabIndex = 27;
            this.Label100.Text = resources.GetString("Label100.Text");
            // 
            // VALRTStickyCheckBox
            // 
            this.VALRTStickyCheckBox.AutoSize = true;
            this.VALRTStickyCheckBox.Checked = true;
            this.VALRTStickyCheckBox.CheckState = CheckState.Checked;
            this.VALRTStickyCheckBox.Location = new Point(638, 173);
            this.VALRTStickyCheckBox.Name = "VALRTStickyCheckBox";
            this.VALRTStickyCheckBox.Size = new Size(96, 19);
            this.VALRTStickyCheckBox.TabIndex = 11;
            this.VALRTStickyCheckBox.Text = "VALRT Sticky";
            this.VALRTStickyCheckBox.UseVisualStyleBackColor = true;
            // 
            // TabPage10
            // 
            this.TabPage10.AutoScroll = true;
            this.TabPage10.Controls.Add(this.MaximGroupBox12);
            this.TabPage10.Controls.Add(this.ConfigurePreviousBtn7);
            this.TabPage10.Controls.Add(this.MaximGroupBox13);
            this.TabPage10.Controls.Add(this.ConfigureNextBtn7);
            this.TabPage10.Location = new Point(4, 25);
            this.TabPage10.Name = "TabPage10";
            this.TabPage10.Size = new Size(877, 797);
            this.TabPage10.TabIndex = 7;
            this.TabPage10.Text = "TabPage10";
            this.TabPage10.UseVisualStyleBackColor = true;
            // 
            // MaximGroupBox12
            // 
            this.MaximGroupBox12.BackgroundColor = Color.White;
            this.MaximGroupBox12.Controls.Add(this.EnableFaultLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.label173);
            this.MaximGroupBox12.Controls.Add(this.label87);
            this.MaximGroupBox12.Controls.Add(this.cboFibMax);
            this.MaximGroupBox12.Controls.Add(this.cboFibScl);
            this.MaximGroupBox12.Controls.Add(this.EnableTimeLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.EnableTMaxMinLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.EnableVMaxMinLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.EnableIMaxMinLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.EnableVoltTempLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.EnableFullCapRepLoggingCheckBox);
            this.MaximGroupBox12.Controls.Add(this.Label85);
            this.MaximGroupBox12.Location = new Point(15, 176);
            this.MaximGroupBox12.Name = "MaximGroupBox12";
            this.MaximGroupBox12.Size = new Size(855, 399);
            this.MaximGroupBox12.TabIndex = 25;
            this.MaximGroupBox12.TabStop = false;
            this.MaximGroupBox12.Text = "Step 17 / 20: Battery Life Logging";
            // 
            // EnableFaultLoggingCheckBox
            // 
            this.EnableFaultLoggingCheckBox.Enabled = false;
            this.EnableFaultLoggingCheckBox.Location = new Point(70, 302);
            this.EnableFaultLoggingCheckBox.Name = "EnableFaultLoggingCheckBox";
            this.EnableFaultLoggingCheckBox.Size = new Size(482, 19);
            this.EnableFaultLoggingCheckBox.TabIndex = 47;
            this.EnableFaultLoggingCheckBox.Text = "Enable Fault Logging";
            this.EnableFaultLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // label173
            // 
            this.label173.AutoSize = true;
            this.label173.Location = new Point(382, 101);
            this.label173.Name = "label173";
            this.label173.Size = new Size(201, 15);
            this.label173.TabIndex = 46;
            this.label173.Text = "Expected Battery Life Cycle (Cycles)";
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new Point(67, 101);
            this.label87.Name = "label87";
            this.label87.Size = new Size(192, 15);
            this.label87.TabIndex = 45;
            this.label87.Text = "1st and 2nd Save Interval (Cycles)";
            // 
            // cboFibMax
            // 
            this.cboFibMax.BackColor = Color.White;
            this.cboFibMax.DropDownHeight = 200;
            this.cboFibMax.DropDownWidth = 95;
            this.cboFibMax.Location = new Point(592, 98);
            this.cboFibMax.Name = "cboFibMax";
            this.cboFibMax.Size = new Size(95, 21);
            this.cboFibMax.TabIndex = 44;
            this.cboFibMax.TextAlign = HorizontalAlignment.Center;
            this.cboFibMax.TextAlignDropDownList = HorizontalAlignment.Left;
            // 
            // cboFibScl
            // 
            this.cboFibScl.BackColor = Color.White;
            this.cboFibScl.DropDownHeight = 200;
            this.cboFibScl.DropDownWidth = 95;
            this.cboFibScl.Items.AddRange(new object[]
            {
            "0.25",
            "0.50",
            "1",
            "2"});
            this.cboFibScl.Location = new Point(268, 98);
            this.cboFibScl.Name = "cboFibScl";
            this.cboFibScl.Size = new Size(95, 21);
            this.cboFibScl.TabIndex = 43;
            this.cboFibScl.TextAlign = HorizontalAlignment.Center;
            this.cboFibScl.TextAlignDropDownList = HorizontalAlignment.Left;
            this.cboFibScl.SelectedIndexChanged += new EventHandler(this.cboFibScl_SelectedIndexChanged);
            // 
            // EnableTimeLoggingCheckBox
            // 
            this.EnableTimeLoggingCheckBox.Checked = true;
            this.EnableTimeLoggingCheckBox.CheckState = CheckState.Checked;
            this.EnableTimeLoggingCheckBox.Location = new Point(70, 277);
            this.EnableTimeLoggingCheckBox.Name = "EnableTimeLoggingCheckBox";
            this.EnableTimeLoggingCheckBox.Size = new Size(459, 19);
            this.EnableTimeLoggingCheckBox.TabIndex = 12;
            this.EnableTimeLoggingCheckBox.Text = "Enable Time Logging (nTimerH Register)";
            this.EnableTimeLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableTMaxMinLoggingCheckBox
            // 
            this.EnableTMaxMinLoggingCheckBox.Checked = true;
            this.EnableTMaxMinLoggingCheckBox.CheckState = CheckState.Checked;
            this.EnableTMaxMinLoggingCheckBox.Location = new Point(70, 252);
            this.EnableTMaxMinLoggingCheckBox.Name = "EnableTMaxMinLoggingCheckBox";
            this.EnableTMaxMinLoggingCheckBox.Size = new Size(459, 19);
            this.EnableTMaxMinLoggingCheckBox.TabIndex = 10;
            this.EnableTMaxMinLoggingCheckBox.Text = "Enable Maximum and Minimum Temperature Logging (nMaxMinTemp Register)";
            this.EnableTMaxMinLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableVMaxMinLoggingCheckBox
            // 
            this.EnableVMaxMinLoggingCheckBox.Checked = true;
            this.EnableVMaxMinLoggingCheckBox.CheckState = CheckState.Checked;
            this.EnableVMaxMinLoggingCheckBox.Location = new Point(70, 227);
            this.EnableVMaxMinLoggingCheckBox.Name = "EnableVMaxMinLoggingCheckBox";
            this.EnableVMaxMinLoggingCheckBox.Size = new Size(430, 19);
            this.EnableVMaxMinLoggingCheckBox.TabIndex = 9;
            this.EnableVMaxMinLoggingCheckBox.Text = "Enable Maximum and Minimum Voltage Logging (nMaxMinVolt Register)";
            this.EnableVMaxMinLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableIMaxMinLoggingCheckBox
            // 
            this.EnableIMaxMinLoggingCheckBox.Checked = true;
            this.EnableIMaxMinLoggingCheckBox.CheckState = CheckState.Checked;
            this.EnableIMaxMinLoggingCheckBox.Location = new Point(70, 202);
            this.EnableIMaxMinLoggingCheckBox.Name = "EnableIMaxMinLoggingCheckBox";
            this.EnableIMaxMinLoggingCheckBox.Size = new Size(430, 19);
            this.EnableIMaxMinLoggingCheckBox.TabIndex = 8;
            this.EnableIMaxMinLoggingCheckBox.Text = "Enable Maximum and Minimum Current Logging (nMaxMinCurr Register)";
            this.EnableIMaxMinLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableVoltTempLoggingCheckBox
            // 
            this.EnableVoltTempLoggingCheckBox.Enabled = false;
            this.EnableVoltTempLoggingCheckBox.Location = new Point(70, 177);
            this.EnableVoltTempLoggingCheckBox.Name = "EnableVoltTempLoggingCheckBox";
            this.EnableVoltTempLoggingCheckBox.Size = new Size(482, 19);
            this.EnableVoltTempLoggingCheckBox.TabIndex = 7;
            this.EnableVoltTempLoggingCheckBox.Text = "Enable Average Voltage and Average Temperature Logging (nVoltTemp Register)";
            this.EnableVoltTempLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // EnableFullCapRepLoggingCheckBox
            // 
            this.EnableFullCapRepLoggingCheckBox.AutoSize = true;
            this.EnableFullCapRepLoggingCheckBox.Checked = true;
            this.EnableFullCapRepLoggingCheckBox.CheckState = CheckState.Checked;
            this.EnableFullCapRepLoggingCheckBox.Location = new Point(70, 152);
            this.EnableFullCapRepLoggingCheckBox.Name = "EnableFullCapRepLoggingCheckBox";
            this.EnableFullCapRepLoggingCheckBox.Size = new Size(374, 19);
            this.EnableFullCapRepLoggingCheckBox.TabIndex = 6;
            this.EnableFullCapRepLoggingCheckBox.Text = "Enable FullCapRep Learning / Logging (nFullCapRep Register)";
            this.EnableFullCapRepLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // Label85
            // 
            this.Label85.Location = new Point(6, 33);
            this.Label85.Name = "Label85";
            this.Label85.Size = new Size(841, 49);
            this.Label85.TabIndex = 42;
            this.Label85.Text = resources.GetString("Label85.Text");
            // 
            // ConfigurePreviousBtn7
            // 
            this.ConfigurePreviousBtn7.Location = new Point(15, 760);
            this.ConfigurePreviousBtn7.Name = "ConfigurePreviousBtn7";
            this.ConfigurePreviousBtn7.Size = new Size(75, 23);
            this.ConfigurePreviousBtn7.TabIndex = 14;
            this.ConfigurePreviousBtn7.Text = "Previous";
            this.ConfigurePreviousBtn7.UseVisualStyleBackColor = true;
            this.ConfigurePreviousBtn7.Click += new EventHandler(this.ConfigurePreviousBtn_Click);
            // 
            // MaximGroupBox13
            // 
            this.MaximGroupBox13.BackgroundColor = Color.White;
            this.MaximGroupBox13.Controls.Add(this.Label79);
            this.MaximGroupBox13.Controls.Add(this.CycleStartBoxLabel);
            this.MaximGroupBox13.Controls.Add(this.CycleStartBox);
            this.MaximGroupBox13.Controls.Add(this.DeadTargetRatioBox);
            this.MaximGroupBox13.Controls.Add(this.Label82);
            this.MaximGroupBox13.Controls.Add(this.EnableAgeForecastingCheckBox);
            this.MaximGroupBox13.Location = new Point(15, 15);
            this.MaximGroupBox13.Name = "MaximGroupBox13";
            this.MaximGroupBox13.Size = new Size(855, 144);
            this.MaximGroupBox13.TabIndex = 64;
            this.MaximGroupBox13.TabStop = false;
            this.MaximGroupBox13.Text = "Step 16 / 20: Cycle+ Age Forecasting";
            // 
            // Label79
            // 
            this.Label79.Location = new Point(6, 30);
            this.Label79.Name = "Label79";
            this.Label79.Size = new Size(841, 49);
            this.Label79.TabIndex = 63;
            this.Label79.Text = resources.GetString("Label79.Text");
            // 
            // CycleStartBoxLabel
            // 
            this.CycleStartBoxLabel.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.CycleStartBoxLabel.ImageAlign = ContentAlignment.MiddleRight;
            this.CycleStartBoxLabel.Location = new Point(305, 107);
            this.CycleStartBoxLabel.Name = "CycleStartBoxLabel";
            this.CycleStartBoxLabel.Size = new Size(144, 19);
            this.CycleStartBoxLabel.TabIndex = 54;
            this.CycleStartBoxLabel.Text = "Cycle Start (Cycles)";
            this.CycleStartBoxLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // CycleStartBox
            // 
            this.CycleStartBox.DecimalPlaces = 2;
            this.CycleStartBox.EnforceMultiple = false;
            this.CycleStartBox.Font = new Font("Arial", 9.75f);
            this.CycleStartBox.Increment = 1;
            this.CycleStartBox.IncrementFloat = 0.64;
            this.CycleStartBox.Location = new Point(455, 106);
            this.CycleStartBox.Maximum = 0;
            this.CycleStartBox.MaximumFloat = 81.28;
            this.CycleStartBox.Minimum = 0;
            this.CycleStartBox.MinimumFloat = 0;
            this.CycleStartBox.Name = "CycleStartBox";
            this.CycleStartBox.Size = new Size(50, 20);
            this.CycleStartBox.TabIndex = 3;
            this.CycleStartBox.Text = "MaximNumericUpDown4";
            this.CycleStartBox.Thousands = false;
            this.CycleStartBox.Value = 0;
            this.CycleStartBox.ValueFloat = 30.08;
            this.CycleStartBox.ValueType = eValueType.Float;
            // 
            // DeadTargetRatioBox
            // 
            this.DeadTargetRatioBox.DecimalPlaces = 4;
            this.DeadTargetRatioBox.EnforceMultiple = false;
            this.DeadTargetRatioBox.Font = new Font("Arial", 9.75f);
            this.DeadTargetRatioBox.Increment = 1;
            this.DeadTargetRatioBox.IncrementFloat = 0.7813;
            this.DeadTargetRatioBox.Location = new Point(455, 85);
            this.DeadTargetRatioBox.Maximum = 0;
            this.DeadTargetRatioBox.MaximumFloat = 86.7195;
            this.DeadTargetRatioBox.Minimum = 0;
            this.DeadTargetRatioBox.MinimumFloat = 75;
            this.DeadTargetRatioBox.Name = "DeadTargetRatioBox";
            this.DeadTargetRatioBox.Size = new Size(50, 20);
            this.DeadTargetRatioBox.TabIndex = 2;
            this.DeadTargetRatioBox.Text = "MaximNumericUpDown5";
            this.DeadTargetRatioBox.Thousands = false;
            this.DeadTargetRatioBox.Value = 0;
            this.DeadTargetRatioBox.ValueFloat = 85.1574;
            this.DeadTargetRatioBox.ValueType = eValueType.Float;
            // 
            // Label82
            // 
            this.Label82.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Label82.ImageAlign = ContentAlignment.MiddleRight;
            this.Label82.Location = new Point(305, 86);
            this.Label82.Name = "Label82";
            this.Label82.Size = new Size(144, 19);
            this.Label82.TabIndex = 39;
            this.Label82.Text = "Dead Target Ratio (%)";
            this.Label82.TextAlign = ContentAlignment.MiddleRight;
            // 
            // EnableAgeForecastingCheckBox
            // 
            this.EnableAgeForecastingCheckBox.AutoSize = true;
            this.EnableAgeForecastingCheckBox.Checked = true;
            this.EnableAgeForecastingCheckBox.CheckState = CheckState.Checked;
            this.EnableAgeForecastingCheckBox.Location = new Point(70, 87);
            this.EnableAgeForecastingCheckBox.Name = "EnableAgeForecastingCheckBox";
            this.EnableAgeForecastingCheckBox.Size = new Size(196, 19);
            this.EnableAgeForecastingCheckBox.TabIndex = 1;
            this.EnableAgeForecastingCheckBox.Text = "Enable Cycle+ Age Forecasting";
            this.EnableAgeForecastingCheckBox.UseVisualStyleBackColor = true;
            this.EnableAgeForecastingCheckBox.CheckedChanged += new EventHandler(this.EnableAgeForecastingCheckBox_CheckedChanged);
            // 
            // ConfigureNextBtn7
            // 
            this.ConfigureNextBtn7.Location = new Point(787, 760);
            this.ConfigureNextBtn7.Name = "ConfigureNextBtn7";
            this.ConfigureNextBtn7.Size = new Size(75, 23);
            this.ConfigureNextBtn7.TabIndex = 13;
            this.ConfigureNextBtn7.Text = "Next";
            this.ConfigureNextBtn7.UseVisualStyleBackColor = true;
            this.ConfigureNextBtn7.Click += new EventHandler(this.ConfigureNextBtn_Click);
            // 
            // TabPageDS
            // 
            this.TabPageDS.AutoScroll = true;
            this.TabPageDS.Controls.Add(this.MaximGroupBox20);
            this.TabPageDS.Controls.Add(this.MaximGroupBox19);
            this.TabPageDS.Controls.Add(this.ConfigurePreviousBtnDS);
            this.TabPageDS.Controls.Add(this.ConfigureNextBtnDS);
            this.TabPageDS.Location = new Point(4, 25);
            this.TabPageDS.Name = "TabPageDS";
            this.TabPageDS.Size = new Size(877, 797);
            this.TabPageDS.TabIndex = 11;
            this.TabPageDS.Text = "TabPageDS";
            this.TabPageDS.UseVisualStyleBackColor = true;
            // 
            // MaximGroupBox20
            // 
            this.MaximGroupBox20.BackgroundColor = Color.White;
            this.MaximGroupBox20.Controls.Add(this.DSBox77);
            this.MaximGroupBox20.Controls.Add(this.DSBox67);
            this.MaximGroupBox20.Controls.Add(this.DSBox70);
            this.MaximGroupBox20.Controls.Add(this.DSBox76);
            this.MaximGroupBox20.Controls.Add(this.DSBox66);
            this.MaximGroupBox20.Controls.Add(this.DSBox60);
            this.MaximGroupBox20.Controls.Add(this.Label130);
            this.MaximGroupBox20.Controls.Add(this.DSBox75);
            this.MaximGroupBox20.Controls.Add(this.Label131);
            this.MaximGroupBox20.Controls.Add(this.DSBox65);
            this.MaximGroupBox20.Controls.Add(this.DSBox61);
            this.MaximGroupBox20.Controls.Add(this.DSBox74);
            this.MaximGroupBox20.Controls.Add(this.DSBox71);
            this.MaximGroupBox20.Controls.Add(this.DSBox64);
            this.MaximGroupBox20.Controls.Add(this.DSBox62);
            this.MaximGroupBox20.Controls.Add(this.DSBox73);
            this.MaximGroupBox20.Controls.Add(this.DSBox72);
            this.MaximGroupBox20.Controls.Add(this.DSBox63);
            this.MaximGroupBox20.Controls.Add(this.DSBox00);
            this.MaximGroupBox20.Controls.Add(this.Label116);
            this.MaximGroupBox20.Controls.Add(this.DSBox07);
            this.MaximGroupBox20.Controls.Add(this.DSBox06);
            this.MaximGroupBox20.Controls.Add(this.DSBox01);
            this.MaximGroupBox20.Controls.Add(this.DSBox05);
            this.MaximGroupBox20.Controls.Add(this.DSBox02);
            this.MaximGroupBox20.Controls.Add(this.DSBox04);
            this.MaximGroupBox20.Controls.Add(this.DSBox03);
            this.MaximGroupBox20.Controls.Add(this.DSBox57);
            this.MaximGroupBox20.Controls.Add(this.DSBox47);
            this.MaximGroupBox20.Controls.Add(this.DSBox37);
            this.MaximGroupBox20.Controls.Add(this.DSBox50);
            this.MaximGroupBox20.Controls.Add(this.DSBox27);
            this.MaximGroupBox20.Controls.Add(this.DSBox10);
            this.MaximGroupBox20.Controls.Add(this.Label117);
            this.MaximGroupBox20.Controls.Add(this.Label118);
            this.MaximGroupBox20.Controls.Add(this.DSBox17);
            this.MaximGroupBox20.Controls.Add(this.Label119);
            this.MaximGroupBox20.Controls.Add(this.DSBox56);
            this.MaximGroupBox20.Controls.Add(this.DSBox20);
            this.MaximGroupBox20.Controls.Add(this.DSBox46);
            this.MaximGroupBox20.Controls.Add(this.Label120);
            this.MaximGroupBox20.Controls.Add(this.DSBox36);
            this.MaximGroupBox20.Controls.Add(this.DSBox30);
            this.MaximGroupBox20.Controls.Add(this.DSBox26);
            this.MaximGroupBox20.Controls.Add(this.Label121);
            this.MaximGroupBox20.Controls.Add(this.Label122);
            this.MaximGroupBox20.Controls.Add(this.DSBox40);
            this.MaximGroupBox20.Controls.Add(this.DSBox16);
            this.MaximGroupBox20.Controls.Add(this.Label123);
            this.MaximGroupBox20.Controls.Add(this.DSBox55);
            this.MaximGroupBox20.Controls.Add(this.Label124);
            this.MaximGroupBox20.Controls.Add(this.DSBox45);
            this.MaximGroupBox20.Controls.Add(this.DSBox11);
            this.MaximGroupBox20.Controls.Add(this.DSBox35);
            this.MaximGroupBox20.Controls.Add(this.Label125);
            this.MaximGroupBox20.Controls.Add(this.DSBox25);
            this.MaximGroupBox20.Controls.Add(this.DSBox21);
            this.MaximGroupBox20.Controls.Add(this.Label126);
            this.MaximGroupBox20.Controls.Add(this.DSBox31);
            this.MaximGroupBox20.Controls.Add(this.DSBox15);
            this.MaximGroupBox20.Controls.Add(this.DSBox41);
            this.MaximGroupBox20.Controls.Add(this.DSBox54);
            this.MaximGroupBox20.Controls.Add(this.DSBox51);
            this.MaximGroupBox20.Controls.Add(this.DSBox44);
            this.MaximGroupBox20.Controls.Add(this.DSBox12);
            this.MaximGroupBox20.Controls.Add(this.DSBox34);
            this.MaximGroupBox20.Controls.Add(this.Label127);
            this.MaximGroupBox20.Controls.Add(this.DSBox24);
            this.MaximGroupBox20.Controls.Add(this.DSBox22);
            this.MaximGroupBox20.Controls.Add(this.Label128);
            this.MaximGroupBox20.Controls.Add(this.DSBox32);
            this.MaximGroupBox20.Controls.Add(this.DSBox14);
            this.MaximGroupBox20.Controls.Add(this.DSBox42);
            this.MaximGroupBox20.Controls.Add(this.DSBox53);
            this.MaximGroupBox20.Controls.Add(this.DSBox52);
            this.MaximGroupBox20.Controls.Add(this.DSBox43);
            this.MaximGroupBox20.Controls.Add(this.DSBox13);
            this.MaximGroupBox20.Controls.Add(this.DSBox33);
            this.MaximGroupBox20.Controls.Add(this.Label129);
            this.MaximGroupBox20.Controls.Add(this.DSBox23);
            this.MaximGroupBox20.Controls.Add(this.Label115);
            this.MaximGroupBox20.Location = new Point(15, 164);
            this.MaximGroupBox20.Name = "MaximGroupBox20";
            this.MaximGroupBox20.Size = new Size(855, 411);
            this.MaximGroupBox20.TabIndex = 77;
            this.MaximGroupBox20.TabStop = false;
            this.MaximGroupBox20.Text = "Step DS2: DS2438 Mode User Memory";
            // 
            // DSBox77
            // 
            this.DSBox77.BackColor = SystemColors.Window;
            this.DSBox77.Enabled = false;
            this.DSBox77.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox77.ForeColor = SystemColors.ControlText;
            this.DSBox77.Location = new Point(551, 282);
            this.DSBox77.Name = "DSBox77";
            this.DSBox77.Size = new Size(50, 22);
            this.DSBox77.TabIndex = 66;
            this.DSBox77.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox67
            // 
            this.DSBox67.BackColor = SystemColors.Window;
            this.DSBox67.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox67.ForeColor = SystemColors.ControlText;
            this.DSBox67.Location = new Point(499, 282);
            this.DSBox67.Name = "DSBox67";
            this.DSBox67.Size = new Size(50, 22);
            this.DSBox67.TabIndex = 58;
            this.DSBox67.Text = "0x00";
            this.DSBox67.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox70
            // 
            this.DSBox70.BackColor = SystemColors.Window;
            this.DSBox70.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox70.ForeColor = SystemColors.ControlText;
            this.DSBox70.Location = new Point(551, 114);
            this.DSBox70.Name = "DSBox70";
            this.DSBox70.Size = new Size(50, 22);
            this.DSBox70.TabIndex = 59;
            this.DSBox70.Text = "0x00";
            this.DSBox70.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox76
            // 
            this.DSBox76.BackColor = SystemColors.Window;
            this.DSBox76.Enabled = false;
            this.DSBox76.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox76.ForeColor = SystemColors.ControlText;
            this.DSBox76.Location = new Point(551, 258);
            this.DSBox76.Name = "DSBox76";
            this.DSBox76.Size = new Size(50, 22);
            this.DSBox76.TabIndex = 65;
            this.DSBox76.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox66
            // 
            this.DSBox66.BackColor = SystemColors.Window;
            this.DSBox66.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox66.ForeColor = SystemColors.ControlText;
            this.DSBox66.Location = new Point(499, 258);
            this.DSBox66.Name = "DSBox66";
            this.DSBox66.Size = new Size(50, 22);
            this.DSBox66.TabIndex = 57;
            this.DSBox66.Text = "0x00";
            this.DSBox66.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox60
            // 
            this.DSBox60.BackColor = SystemColors.Window;
            this.DSBox60.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox60.ForeColor = SystemColors.ControlText;
            this.DSBox60.Location = new Point(499, 114);
            this.DSBox60.Name = "DSBox60";
            this.DSBox60.Size = new Size(50, 22);
            this.DSBox60.TabIndex = 51;
            this.DSBox60.Text = "0x00";
            this.DSBox60.TextAlign = HorizontalAlignment.Center;
            // 
            // Label130
            // 
            this.Label130.AutoSize = true;
            this.Label130.Location = new Point(501, 95);
            this.Label130.Name = "Label130";
            this.Label130.Size = new Size(46, 15);
            this.Label130.TabIndex = 233;
            this.Label130.Text = "Page 6";
            // 
            // DSBox75
            // 
            this.DSBox75.BackColor = SystemColors.Window;
            this.DSBox75.Enabled = false;
            this.DSBox75.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox75.ForeColor = SystemColors.ControlText;
            this.DSBox75.Location = new Point(551, 234);
            this.DSBox75.Name = "DSBox75";
            this.DSBox75.Size = new Size(50, 22);
            this.DSBox75.TabIndex = 64;
            this.DSBox75.TextAlign = HorizontalAlignment.Center;
            // 
            // Label131
            // 
            this.Label131.AutoSize = true;
            this.Label131.Location = new Point(553, 95);
            this.Label131.Name = "Label131";
            this.Label131.Size = new Size(46, 15);
            this.Label131.TabIndex = 234;
            this.Label131.Text = "Page 7";
            // 
            // DSBox65
            // 
            this.DSBox65.BackColor = SystemColors.Window;
            this.DSBox65.Enabled = false;
            this.DSBox65.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox65.ForeColor = SystemColors.ControlText;
            this.DSBox65.Location = new Point(499, 234);
            this.DSBox65.Name = "DSBox65";
            this.DSBox65.Size = new Size(50, 22);
            this.DSBox65.TabIndex = 56;
            this.DSBox65.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox61
            // 
            this.DSBox61.BackColor = SystemColors.Window;
            this.DSBox61.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox61.ForeColor = SystemColors.ControlText;
            this.DSBox61.Location = new Point(499, 138);
            this.DSBox61.Name = "DSBox61";
            this.DSBox61.Size = new Size(50, 22);
            this.DSBox61.TabIndex = 52;
            this.DSBox61.Text = "0x00";
            this.DSBox61.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox74
            // 
            this.DSBox74.BackColor = SystemColors.Window;
            this.DSBox74.Enabled = false;
            this.DSBox74.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox74.ForeColor = SystemColors.ControlText;
            this.DSBox74.Location = new Point(551, 210);
            this.DSBox74.Name = "DSBox74";
            this.DSBox74.Size = new Size(50, 22);
            this.DSBox74.TabIndex = 63;
            this.DSBox74.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox71
            // 
            this.DSBox71.BackColor = SystemColors.Window;
            this.DSBox71.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox71.ForeColor = SystemColors.ControlText;
            this.DSBox71.Location = new Point(551, 138);
            this.DSBox71.Name = "DSBox71";
            this.DSBox71.Size = new Size(50, 22);
            this.DSBox71.TabIndex = 60;
            this.DSBox71.Text = "0x00";
            this.DSBox71.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox64
            // 
            this.DSBox64.BackColor = SystemColors.Window;
            this.DSBox64.Enabled = false;
            this.DSBox64.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox64.ForeColor = SystemColors.ControlText;
            this.DSBox64.Location = new Point(499, 210);
            this.DSBox64.Name = "DSBox64";
            this.DSBox64.Size = new Size(50, 22);
            this.DSBox64.TabIndex = 55;
            this.DSBox64.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox62
            // 
            this.DSBox62.BackColor = SystemColors.Window;
            this.DSBox62.Enabled = false;
            this.DSBox62.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox62.ForeColor = SystemColors.ControlText;
            this.DSBox62.Location = new Point(499, 162);
            this.DSBox62.Name = "DSBox62";
            this.DSBox62.Size = new Size(50, 22);
            this.DSBox62.TabIndex = 53;
            this.DSBox62.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox73
            // 
            this.DSBox73.BackColor = SystemColors.Window;
            this.DSBox73.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox73.ForeColor = SystemColors.ControlText;
            this.DSBox73.Location = new Point(551, 186);
            this.DSBox73.Name = "DSBox73";
            this.DSBox73.Size = new Size(50, 22);
            this.DSBox73.TabIndex = 62;
            this.DSBox73.Text = "0x00";
            this.DSBox73.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox72
            // 
            this.DSBox72.BackColor = SystemColors.Window;
            this.DSBox72.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox72.ForeColor = SystemColors.ControlText;
            this.DSBox72.Location = new Point(551, 162);
            this.DSBox72.Name = "DSBox72";
            this.DSBox72.Size = new Size(50, 22);
            this.DSBox72.TabIndex = 61;
            this.DSBox72.Text = "0x00";
            this.DSBox72.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox63
            // 
            this.DSBox63.BackColor = SystemColors.Window;
            this.DSBox63.Enabled = false;
            this.DSBox63.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox63.ForeColor = SystemColors.ControlText;
            this.DSBox63.Location = new Point(499, 186);
            this.DSBox63.Name = "DSBox63";
            this.DSBox63.Size = new Size(50, 22);
            this.DSBox63.TabIndex = 54;
            this.DSBox63.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox00
            // 
            this.DSBox00.BackColor = SystemColors.Window;
            this.DSBox00.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox00.ForeColor = SystemColors.ControlText;
            this.DSBox00.Location = new Point(187, 114);
            this.DSBox00.Name = "DSBox00";
            this.DSBox00.Size = new Size(50, 22);
            this.DSBox00.TabIndex = 3;
            this.DSBox00.Text = "0x00";
            this.DSBox00.TextAlign = HorizontalAlignment.Center;
            // 
            // Label116
            // 
            this.Label116.AutoSize = true;
            this.Label116.Location = new Point(189, 95);
            this.Label116.Name = "Label116";
            this.Label116.Size = new Size(46, 15);
            this.Label116.TabIndex = 232;
            this.Label116.Text = "Page 0";
            // 
            // DSBox07
            // 
            this.DSBox07.BackColor = SystemColors.Window;
            this.DSBox07.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox07.ForeColor = SystemColors.ControlText;
            this.DSBox07.Location = new Point(187, 282);
            this.DSBox07.Name = "DSBox07";
            this.DSBox07.Size = new Size(50, 22);
            this.DSBox07.TabIndex = 10;
            this.DSBox07.Text = "0x00";
            this.DSBox07.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox06
            // 
            this.DSBox06.BackColor = SystemColors.Window;
            this.DSBox06.Enabled = false;
            this.DSBox06.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox06.ForeColor = SystemColors.ControlText;
            this.DSBox06.Location = new Point(187, 258);
            this.DSBox06.Name = "DSBox06";
            this.DSBox06.Size = new Size(50, 22);
            this.DSBox06.TabIndex = 9;
            this.DSBox06.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox01
            // 
            this.DSBox01.BackColor = SystemColors.Window;
            this.DSBox01.Enabled = false;
            this.DSBox01.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.DSBox01.ForeColor = SystemColors.ControlText;
            this.DSBox01.Location = new Point(187, 138);
            this.DSBox01.Name = "DSBox01";
            this.DSBox01.Size = new Size(50, 22);
            this.DSBox01.TabIndex = 4;
            this.DSBox01.TextAlign = HorizontalAlignment.Center;
            // 
            // DSBox05
            // 
            this.DSBox05.BackColor = SystemColors.Window;
            this.DSBox05.Enabled = false;
        }
    }
}
