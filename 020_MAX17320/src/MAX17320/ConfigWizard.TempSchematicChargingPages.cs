/*
 * Shows thermistor, schematic and charging settings held in register objects on a configuration
 * form, and writes them back. Each page has three routines. Setup calls Initialize on its objects
 * with the Starting value at each address and fills the controls. Update refills the controls from
 * the objects as they stand. Process copies controls and page fields back into the objects and
 * stores each Compile result in Changed under the same address. nPackCfg, nNVCfg1 and nBalTh are
 * shared between pages, so a later Setup re-initializes them from Starting and replaces edits made
 * through another page.
 */
using System;
using System.Windows.Forms;

namespace MAX17320
{
    partial class ConfigWizard : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Parses the box as a double, clamps it to 0..3.12235235596 and stores it as a whole
        /// number of 4.764404296875E-05 steps. The cap is 65535 such steps, so the count fits 16
        /// bits.
        /// </summary>
        private void TempCoChanged(object sender, System.EventArgs e)
        {
            double NewValue = 0;
            try
            {
                NewValue = Convert.ToDouble(((TextBox)sender).Text);
                if (NewValue < 0)
                    NewValue = 0;
                if (NewValue > 3.12235235596)
                    NewValue = 3.12235235596;
            }
            catch (Exception ex)
            {
                // On a parse failure TempCoBox gets LastBoxValue back, whichever box raised the
                // event, and nCGTempCo keeps its old value.
                TempCoBox.Text = LastBoxValue;
                return;
            }

            // The cast truncates: 0.001 / 4.764404296875E-05 is about 20.99, giving 20. The box is
            // then rewritten with five decimals, so an entry of 5 shows as 3.12235.
            nCGTempCo = (int)(NewValue / 4.764404296875E-05);
            ((TextBox)sender).Text = NewValue.ToString("0.00000");
        }
        /// <summary>
        /// Accepts a gain multiplier in [-100, 100]; values at or below -100 become -100 and values
        /// above 100 become 100. As CurrentGain it scales both readings in CalTimer_Tick and is the
        /// divisor in CalibrateGainBtn_Click.
        /// </summary>
        private void GainValueChanged(object sender, System.EventArgs e)
        {
            double NewValue = 0;
            try
            {
                NewValue = Convert.ToDouble(((TextBox)sender).Text);
                if (NewValue <= -100)
                    NewValue = -100;
                if (NewValue > 100)
                    NewValue = 100;
            }
            catch (Exception ex)
            {
                // Bad text puts LastBoxValue back in CurrentGainBox and leaves CurrentGain
                // unchanged.
                CurrentGainBox.Text = LastBoxValue;
                return;
            }
            CurrentGain = NewValue;
            ((TextBox)sender).Text = NewValue.ToString("0.000");
        }
        /// <summary>
        /// Stores the known current used as the target when calibrating gain, clamped to ±100000
        /// and shown with one decimal. While it is 0, CalTimer_Tick keeps the calibrate button
        /// disabled.
        /// </summary>
        private void ReferenceValueChanged(object sender, System.EventArgs e)
        {
            double NewValue = 0;
            try
            {
                NewValue = Convert.ToDouble(((TextBox)sender).Text);
                if (NewValue < -100000)
                    NewValue = -100000;
                if (NewValue > 100000)
                    NewValue = 100000;
            }
            catch (Exception ex)
            {
                // Bad text puts LastBoxValue back in CurrentReferenceBox and leaves
                // CalculatedReferenceCurrent unchanged.
                CurrentReferenceBox.Text = LastBoxValue;
                return;
            }
            CalculatedReferenceCurrent = NewValue;
            ((TextBox)sender).Text = NewValue.ToString("0.0");
        }
        /// <summary>
        /// On each tick, reads two raw words from the register data at nIChgTermAddress and
        /// nFilterCfgAddress and converts both to signed, scaled currents. It shows them and
        /// enables calibration only when the reading is large, steady and a reference is set.
        /// </summary>
        private void CalTimer_Tick(object sender, System.EventArgs e)
        {
            bool GoodCurrentAvail = false;
            double GainError = 0;
            Int32 nCurrent = (Int32)BC15.Register[nIChgTermAddress].Data;
            Int32 nAvgCurrent = (Int32)BC15.Register[nFilterCfgAddress].Data;
            double dCurrent = 0;
            double dAvgCurrent = 0;
            // Two's-complement sign step: a word above 32767 is negative, so 65535 becomes -1 and
            // 32768 becomes -32768.
            if (nCurrent > 32767)
                nCurrent -= 65536;
            if (nAvgCurrent > 32767)
                nAvgCurrent -= 65536;

            // Scale is raw × 0.0015625 divided by nRSense/100000, times CurrentGain. With raw
            // 10000, nRSense 1000 and gain 1, 10000 × 0.0015625 = 15.625, and dividing by 0.01
            // gives 1562.5. A zero CurrentGain makes both readings 0.
            dCurrent = nCurrent * 0.0015625 / (nRSense / 100000d) * CurrentGain;
            dAvgCurrent = nAvgCurrent * 0.0015625 / (nRSense / 100000d) * CurrentGain;

            // Only the averaged value is kept; CalibrateGainBtn_Click uses it as the measured side
            // of the gain correction.
            CalculatedAvgCurrent = dAvgCurrent;

            tbCurrent.Text = dCurrent.ToString("0.000");
            tbAvgCurrent.Text = dAvgCurrent.ToString("0.000");

            // A raw magnitude above 8192 counts as a usable reading; smaller values, including 0,
            // keep the button off.
            if (Math.Abs(nCurrent) > 8192)
                GoodCurrentAvail = true;

            // Relative gap between instant and average, where 0.005 means within 0.5%: 1000
            // against 997 gives 0.003, which passes. When dCurrent is 0 the quotient is NaN or
            // infinite and the test below fails.
            GainError = Math.Abs((dCurrent - dAvgCurrent) / dCurrent);

            if (GoodCurrentAvail && GainError < 0.005 && CalculatedReferenceCurrent != 0)
            {
                // Good measurement available
                CalibrateGainBtn.Enabled = true;
            }
            else
            {
                CalibrateGainBtn.Enabled = false;
            }
        }
        /// <summary>
        /// Removes the present gain from the averaged reading to get the unscaled value, then picks
        /// the gain that maps it onto the reference. Reference 1000 and an average of 950 at gain
        /// 1.0 give 1000 / 950 ≈ 1.053. Uses CalculatedAvgCurrent from the latest tick, which is
        /// reachable only while that tick left the button enabled.
        /// </summary>
        private void CalibrateGainBtn_Click(object sender, System.EventArgs e)
        {
            // We can figure out what the CurrentGain register should be so the our
            // Gain factor gets us the right value
            CurrentGain = CalculatedReferenceCurrent / (CalculatedAvgCurrent / CurrentGain);
            // Only the box text is set here; CurrentGain already holds the new value, which is
            // shown to three decimals.
            CurrentGainBox.Text = CurrentGain.ToString("0.000");
        }
        /// <summary>
        /// Loads nPackCfg, nNVCfg1 and nThermCfg from Starting and sets the thermistor controls,
        /// enabling them only when NThrms is not 0.
        /// </summary>
        private void SetupTempPage()
        {
            nPackCfg.Initialize(Starting[nPackCfgAddress]);
            nNVCfg1.Initialize(Starting[nNVCfg1Address]);
            nThermCfg.Initialize(Starting[nThermCfgAddress]);
            if (nPackCfg.NThrms == 0)
            {
                ThermistorTypeBox.Enabled = false;
                tlpThermistor.Enabled = false;
                tbBeta.Enabled = false;
            }
            else
            {
                ThermistorTypeBox.Enabled = true;
                tlpThermistor.Enabled = true;
                tbBeta.Enabled = true;
            }
            // The two radio buttons mirror R100: clear selects 10K and set selects 100K. They are
            // set before the switch because the custom branch reads rb10K.
            rb10K.Checked = !nPackCfg.R100;
            rb100K.Checked = nPackCfg.R100;
            // Each known code maps to one list index. The six codes equal the hex constants
            // written by ProcessTempPage (29118 is 0x71BE, 37315 is 0x91C3, and so on), so a
            // preset survives a Process and Setup round trip. Any other code selects index 6 and
            // is shown as a beta value.
            switch (nThermCfg.nThermCfgVal)
            {
                case 29118:
                    {
                        // Semitec 103JT-025 10K Thermistors with 49.9K Pull up current = -142.357  mA
                        // Semitec 103JT-025 100K Thermistors with 7.5K Pull up current = -136.546  mA
                        ThermistorTypeBox.SelectedIndex = 0;
                        break;
                    }

                case 37315:
                    {
                        // NCP15WB473 10K Thermistors with 49.9K Pull up current = -123.236  mA
                        ThermistorTypeBox.SelectedIndex = 1;
                        break;
                    }

                case 20867:
                    {
                        // NXFT15XH103FA2 10K Thermistors with 49.9K Pull up current = -148.812  mA
                        ThermistorTypeBox.SelectedIndex = 2;
                        break;
                    }

                case 18667:
                    {
                        // Semitec 104GT-2 100K Thermistors with 7.5K Pull up current = -123.011  mA
                        ThermistorTypeBox.SelectedIndex = 3;
                        break;
                    }

                case 2265:
                    {
                        // Semitec 103AT-2 100K Thermistors with 7.5K Pull up current = -137.953  mA
                        // Murata NCP18XH103J03RB 10K Thermistors with 49.9K Pull up current = -137.953  mA
                        ThermistorTypeBox.SelectedIndex = 4;
                        break;
                    }

                case 22767:
                    {
                        // Murata NCP21XH103J03RB 10K Thermistors with 49.9K Pull up current = -139.477  mA
                        ThermistorTypeBox.SelectedIndex = 5;
                        break;
                    }

                default:
                    {
                        ThermistorTypeBox.SelectedIndex = 6;
                        if (rb10K.Checked)
                        {
                            // Inverse of the custom formula in ProcessTempPage: beta = 3245919 /
                            // (code + 512 - 0x7000), where 0x7000 = 28672 is the 10K base. Integer
                            // division truncates both ways, so a typed beta can come back changed:
                            // 3435 is stored as 29104, which reads back as 3438.
                            tbBeta.Text = (3245919 / (nThermCfg.nThermCfgVal + 512 - 0x7000)).ToString();
                        }
                        else
                        {
                            // Same formula with the 100K base 0x3000 (12288).
                            tbBeta.Text = (3245919 / (nThermCfg.nThermCfgVal + 512 - 0x3000)).ToString();
                        }

                        break;
                    }
            }
        }
        /// <summary>
        /// Same display logic as SetupTempPage but without Initialize, so it shows the objects'
        /// current contents rather than Starting.
        /// </summary>
        private void UpdateTempPage()
        {
            rb10K.Checked = !nPackCfg.R100;
            rb100K.Checked = nPackCfg.R100;
            if (nPackCfg.NThrms == 0)
            {
                ThermistorTypeBox.Enabled = false;
                tlpThermistor.Enabled = false;
                tbBeta.Enabled = false;
            }
            else
            {
                ThermistorTypeBox.Enabled = true;
                tlpThermistor.Enabled = true;
                tbBeta.Enabled = true;
            }
            // Preset codes and the beta fallback match SetupTempPage; a change to one switch needs
            // the same change in the other.
            switch (nThermCfg.nThermCfgVal)
            {
                case 29118:
                    {
                        // Semitec 103JT-025 10K Thermistors with 49.9K Pull up current = -142.357  mA
                        // Semitec 103JT-025 100K Thermistors with 7.5K Pull up current = -136.546  mA
                        ThermistorTypeBox.SelectedIndex = 0;
                        break;
                    }

                case 37315:
                    {
                        // NCP15WB473 10K Thermistors with 49.9K Pull up current = -123.236  mA
                        ThermistorTypeBox.SelectedIndex = 1;
                        break;
                    }

                case 20867:
                    {
                        // NXFT15XH103FA2 10K Thermistors with 49.9K Pull up current = -148.812  mA
                        ThermistorTypeBox.SelectedIndex = 2;
                        break;
                    }

                case 18667:
                    {
                        // Semitec 104GT-2 100K Thermistors with 7.5K Pull up current = -123.011  mA
                        ThermistorTypeBox.SelectedIndex = 3;
                        break;
                    }

                case 2265:
                    {
                        // Semitec 103AT-2 100K Thermistors with 7.5K Pull up current = -137.953  mA
                        // Murata NCP18XH103J03RB 10K Thermistors with 49.9K Pull up current = -137.953  mA
                        ThermistorTypeBox.SelectedIndex = 4;
                        break;
                    }

                case 22767:
                    {
                        // Murata NCP21XH103J03RB 10K Thermistors with 49.9K Pull up current = -139.477  mA
                        ThermistorTypeBox.SelectedIndex = 5;
                        break;
                    }

                default:
                    {
                        ThermistorTypeBox.SelectedIndex = 6;
                        if (rb10K.Checked)
                        {
                            tbBeta.Text = (3245919 / (nThermCfg.nThermCfgVal + 512 - 0x7000)).ToString();
                        }
                        else
                        {
                            tbBeta.Text = (3245919 / (nThermCfg.nThermCfgVal + 512 - 0x3000)).ToString();
                        }

                        break;
                    }
            }
        }
        /// <summary>
        /// Writes the radio and list choices back into nPackCfg and nThermCfg and compiles the
        /// three objects into Changed. R100 ends up equal to rb100K.Checked, because the second
        /// assignment replaces the first.
        /// </summary>
        private void ProcessTempPage()
        {
            nPackCfg.R100 = !rb10K.Checked;
            nPackCfg.R100 = rb100K.Checked;
            // Indexes 0 to 5 write fixed codes, the same values SetupTempPage recognises. Any
            // other index, including 6 and -1 when nothing is selected, goes to the beta formula.
            switch (ThermistorTypeBox.SelectedIndex)
            {
                case 0:
                    {
                        // Semitec 103JT-025 10K Thermistors with 49.9K Pull up current = -142.357  mA
                        // Semitec 103JT-025 100K Thermistors with 7.5K Pull up current = -136.546  mA
                        nThermCfg.nThermCfgVal = 0x71BE;
                        break;
                    }

                case 1:
                    {
                        // NCP15WB473 10K Thermistors with 49.9K Pull up current = -123.236  mA
                        nThermCfg.nThermCfgVal = 0x91C3;
                        break;
                    }

                case 2:
                    {
                        // NXFT15XH103FA2 10K Thermistors with 49.9K Pull up current = -148.812  mA
                        nThermCfg.nThermCfgVal = 0x5183;
                        break;
                    }

                case 3:
                    {
                        // Semitec 104GT-2 100K Thermistors with 7.5K Pull up current = -123.011  mA
                        nThermCfg.nThermCfgVal = 0x48EB;
                        break;
                    }

                case 4:
                    {
                        // Semitec 103AT-2 100K Thermistors with 7.5K Pull up current = -137.953  mA
                        // Murata NCP18XH103J03RB 10K Thermistors with 49.9K Pull up current = -137.953  mA
                        nThermCfg.nThermCfgVal = 0x8D9;
                        break;
                    }

                case 5:
                    {
                        // Murata NCP21XH103J03RB 10K Thermistors with 49.9K Pull up current = -139.477  mA
                        nThermCfg.nThermCfgVal = 0x58EF;
                        break;
                    }

                default:
                    {
                        // A beta that is not a positive number keeps the code the page had.
                        int beta;
                        if (!int.TryParse(tbBeta.Text, out beta) || beta <= 0)
                            break;
                        if (rb10K.Checked)
                        {
                            // The code is 28672 + 3245919 / beta - 512, masked to 16 bits. For
                            // beta 4000, 3245919 / 4000 = 811, so 28672 + 299 = 28971. The mask
                            // matters only for very small betas, where the sum passes 65535 and
                            // wraps.
                            nThermCfg.nThermCfgVal = (28672 + (3245919 / beta - 512)) & 0xFFFF;
                        }
                        else
                        {
                            // Same formula with the 100K base 12288.
                            nThermCfg.nThermCfgVal = (12288 + (3245919 / beta - 512)) & 0xFFFF;
                        }

                        break;
                    }
            }
            // nNVCfg1 is compiled although this page does not edit it, so Changed gets whatever
            // that shared object holds now.
            Changed[nPackCfgAddress] = nPackCfg.Compile();
            Changed[nNVCfg1Address] = nNVCfg1.Compile();
            Changed[nThermCfgAddress] = nThermCfg.Compile();
        }
        /// <summary>
        /// Handles a new list choice. Indexes 0 to 2 select the 10K radio and 3 to 5 the 100K
        /// radio, each with a fixed beta text. Only index 6 unlocks tlpThermistor and tbBeta for
        /// manual entry and makes one more label visible; any other index, including -1, disables
        /// them and leaves the radio and beta text as they were.
        /// </summary>
        private void ThermistorChanged(object sender, System.EventArgs e)
        {
            switch (ThermistorTypeBox.SelectedIndex)
            {
                // Semitec 103JT-025 10K Thermistors with 49.9K Pull up current = -142.357  mA
                // Semitec 103JT-025 100K Thermistors with 7.5K Pull up current = -136.546  mA
                case 0:
                    {
                        rb10K.Checked = true;
                        tbBeta.Text = "3435";
                        break;
                    }
                // NCP15WB473 10K Thermistors with 49.9K Pull up current = -123.236  mA
                case 1:
                    {
                        rb10K.Checked = true;
                        tbBeta.Text = "3435";
                        break;
                    }
                // NXFT15XH103FA2 10K Thermistors with 49.9K Pull up current = -148.812  mA
                case 2:
                    {
                        rb10K.Checked = true;
                        tbBeta.Text = "3610";
                        break;
                    }
                // Semitec 104GT-2 100K Thermistors with 7.5K Pull up current = -123.011  mA
                case 3:
                    {
                        rb100K.Checked = true;
                        tbBeta.Text = "4250";
                        break;
                    }
                // Semitec 103AT-2 100K Thermistors with 7.5K Pull up current = -137.953  mA
                // Murata NCP18XH103J03RB 10K Thermistors with 49.9K Pull up current = -137.953  mA
                case 4:
                    {
                        rb100K.Checked = true;
                        tbBeta.Text = "4510";
                        break;
                    }
                // Murata NCP21XH103J03RB 10K Thermistors with 49.9K Pull up current = -139.477  mA
                case 5:
                    {
                        rb100K.Checked = true;
                        tbBeta.Text = "4225";
                        break;
                    }
            }
            if (ThermistorTypeBox.SelectedIndex == 6)
            {
                tlpThermistor.Enabled = true;
                tbBeta.Enabled = true;
                ContactMaximLabel.Visible = true;
            }
            else
            {
                tlpThermistor.Enabled = false;
                tbBeta.Enabled = false;
                ContactMaximLabel.Visible = false;
            }
        }
        /// <summary>
        /// Parses the box as hexadecimal, clamps it to 0..65535 and rewrites it as 0x plus four
        /// upper-case digits: 1a becomes 0x001A and 12345 becomes 0xFFFF. Base-16 Convert.ToInt32
        /// accepts a 0x prefix, so the rewritten text parses again, and it reads FFFFFFFF as -1,
        /// which clamps to 0. Unlike the decimal handlers, bad text is left as typed.
        /// </summary>
        private void ThermistorValuesChanged(object sender, EventArgs e)
        {
            int NewValue = 0;
            try
            {
                NewValue = Convert.ToInt32(((TextBox)sender).Text, 16);
                if (NewValue < 0)
                    NewValue = 0;
                if (NewValue > 65535)
                    NewValue = 65535;
            }
            catch (Exception ex)
            {
                return;
            }
            ((TextBox)sender).Text = "0x" + NewValue.ToString("X4");
        }
        /// <summary>
        /// Loads nPackCfg and nBalTh from Starting and shows them. The cell count field holds cells
        /// minus 2, so 0 shows as 2 cells.
        /// </summary>
        private void SetupSchematicConfigPage()
        {
            nPackCfg.Initialize(Starting[nPackCfgAddress]);
            nBalTh.Initialize(Starting[nBalThAddress]);
            nudCellCount.Value = nPackCfg.NCELLS + 2;
            nudThermistorCount.Value = nPackCfg.NThrms;
            // BkCfg codes map out of order: 0 selects LDO1, 2 selects LDO2 and 1 selects LDO3. A
            // code matching none of them, such as 3, leaves all three cleared.
            rbLDO1.Checked = nPackCfg.BkCfg == 0;
            rbLDO2.Checked = nPackCfg.BkCfg == 2;
            rbLDO3.Checked = nPackCfg.BkCfg == 1;
            // CPCfg maps in order, with 0, 1 and 2 going to the three gate-driver buttons.
            rbGateDriverVolt1.Checked = nPackCfg.CPCfg == 0;
            rbGateDriverVolt2.Checked = nPackCfg.CPCfg == 1;
            rbGateDriverVolt3.Checked = nPackCfg.CPCfg == 2;
            // Combo indexes equal the field values, so a value at or above a combo's item count
            // makes the SelectedIndex assignment throw.
            cboBalancingConfiguration.SelectedIndex = nBalTh.BALCFG;
            cboRmismatch.SelectedIndex = nBalTh.Rmismatch;
            cbEnZenerBal.Checked = nBalTh.Zener;
        }
        /// <summary>
        /// Shows nPackCfg and nBalTh as they stand, without reloading from Starting.
        /// </summary>
        private void UpdateSchematicConfigPage()
        {
            nudCellCount.Value = nPackCfg.NCELLS + 2;
            nudThermistorCount.Value = nPackCfg.NThrms;
            rbLDO1.Checked = nPackCfg.BkCfg == 0;
            rbLDO2.Checked = nPackCfg.BkCfg == 2;
            rbLDO3.Checked = nPackCfg.BkCfg == 1;
            rbGateDriverVolt1.Checked = nPackCfg.CPCfg == 0;
            rbGateDriverVolt2.Checked = nPackCfg.CPCfg == 1;
            rbGateDriverVolt3.Checked = nPackCfg.CPCfg == 2;
            cboBalancingConfiguration.SelectedIndex = nBalTh.BALCFG;
            cboRmismatch.SelectedIndex = nBalTh.Rmismatch;
            cbEnZenerBal.Checked = nBalTh.Zener;
        }

        /// <summary>
        /// Reads the controls back into nPackCfg and nBalTh and compiles both into Changed.
        /// </summary>
        private void ProcessSchematicConfigPage()
        {
            // Back to the stored form: 4 cells store 2.
            nPackCfg.NCELLS = nudCellCount.Value - 2;
            nPackCfg.NThrms = nudThermistorCount.Value;
            // Rebuilds BkCfg with the same out-of-order codes: LDO2 gives 2 and LDO3 gives 1. The
            // first term always adds 0, so LDO1 and no button checked both give 0.
            nPackCfg.BkCfg = (rbLDO1.Checked ? 0 : 0) + (rbLDO2.Checked ? 1 : 0) * 2 + (rbLDO3.Checked ? 1 : 0);
            // For CPCfg the second button gives 1 and the third gives 2; the first button or none
            // gives 0.
            nPackCfg.CPCfg = (rbGateDriverVolt1.Checked ? 0 : 0) + (rbGateDriverVolt2.Checked ? 1 : 0) + (rbGateDriverVolt3.Checked ? 1 : 0) * 2;
            nBalTh.BALCFG = cboBalancingConfiguration.SelectedIndex;
            nBalTh.Rmismatch = cboRmismatch.SelectedIndex;
            nBalTh.Zener = cbEnZenerBal.Checked;
            Changed[nPackCfgAddress] = nPackCfg.Compile();
            Changed[nBalThAddress] = nBalTh.Compile();
        }
        /// <summary>
        /// Loads fourteen register objects from Starting and derives the page values from them:
        /// currents, temperature thresholds, OVP voltages with their box limits, the pre-charge
        /// list, timers and enable flags.
        /// </summary>
        private void SetupChargingConfigPage()
        {
            nJEITAV.Initialize(Starting[nJEITAVAddress]);
            nOVPCfg.Initialize(Starting[nOVPCfgAddress]);
            nJEITAC.Initialize(Starting[nJEITACAddress]);
            nChgCfg.Initialize(Starting[nChgCfgAddress]);
            nODSCTh.Initialize(Starting[nODSCThAddress]);
            nIPrtTh1.Initialize(Starting[nIPrtTh1Address]);
            nTPrtTh1.Initialize(Starting[nTPrtTh1Address]);
            nTPrtTh2.Initialize(Starting[nTPrtTh2Address]);
            nTPrtTh3.Initialize(Starting[nTPrtTh3Address]);
            nProtMiscTh.Initialize(Starting[nProtMiscThAddress]);
            nDelayCfg.Initialize(Starting[nDelayCfgAddress]);
            nProtCfg.Initialize(Starting[nProtCfgAddress]);
            nNVCfg1.Initialize(Starting[nNVCfg1Address]);
            nBalTh.Initialize(Starting[nBalThAddress]);
            coldCOEFVal = nJEITAC.ColdCOEF;
            warmCOEFVal = nJEITAC.WarmCOEF;
            hotCOEFVal = nJEITAC.HotCOEF;
            // Converts register current to display units as value / (nRSense / 100) × 1000,
            // rounded. With nRSense 1000, 0.5 gives 0.5 / 10 × 1000 = 50.
            // ProcessChargingConfigPage applies the inverse.
            chargingCurrentRoomVal = Math.Round((nJEITAC.RoomChargingCurrent / (nRSense / 100d)) * 1000d);
            updateChargingCurrentInfo();
            // Same scaling, but not rounded.
            overchargeCurrentRoomVal = (nIPrtTh1.OCCP / (nRSense / 100d)) * 1000d;
            updateOverchargeCurrentInfo();
            t1Val = nTPrtTh1.T1;
            tbT1.Text = t1Val.ToString();
            t2Val = nTPrtTh2.T2;
            tbT2.Text = t2Val.ToString();
            tWarmVal = nTPrtTh3.Twarm;
            tbTwarm.Text = tWarmVal.ToString();
            t3Val = nTPrtTh2.T3;
            tbT3.Text = t3Val.ToString();
            t4Val = nTPrtTh1.T4;
            tbT4.Text = t4Val.ToString();
            // TooHotDischarge is held as an offset above T4, and the box shows the sum: T4 60 with
            // offset 10 shows 70. Process subtracts t4Val again.
            tooHotDischargeVal = nTPrtTh1.T4 + nProtMiscTh.TooHotDischarge;
            tbTooHotDischarge.Text = tooHotDischargeVal.ToString();
            dieHotVal = nProtMiscTh.DieTempTh;
            tbDieHot.Text = dieHotVal.ToString();
            tPermFailHotVal = nTPrtTh3.TpermFailHot;
            tbTpermFailHot.Text = tPermFailHotVal.ToString();
            // The three OVP deltas are read before the voltages that depend on them.
            deltatoOVPVal = nOVPCfg.dOVP;
            deltatoOVPRVal = nOVPCfg.dOVPR;
            deltatoPermFailVal = nOVPCfg.OVP_PermFail;
            chargingVoltageRoomVal = nJEITAV.RoomChargeV;
            // OVP is the room charge voltage plus dOVP, so 4.2 + 0.1 = 4.3. The permanent-failure
            // level adds OVP_PermFail on top.
            ovpVal = (chargingVoltageRoomVal * 100d + deltatoOVPVal * 100d) / 100d;
            permOVPFailVal = ovpVal + deltatoPermFailVal;
            // These limits come from the ovpVal just computed, so the lines must follow it. The
            // failure level may lie 0.04 to 0.34 above OVP, which is 4.34 to 4.64 for an OVP of
            // 4.3.
            nudPermOVPFail.MaximumFloat = ovpVal + 0.04 + 0.3;
            nudPermOVPFail.MinimumFloat = ovpVal + 0.04;
            nudPermOVPFail.ValueFloat = permOVPFailVal;
            // OVP itself ranges from the charge voltage to 0.15 above it.
            nudOVPRoom.MaximumFloat = chargingVoltageRoomVal + 0.15;
            nudOVPRoom.MinimumFloat = chargingVoltageRoomVal;
            nudOVPRoom.ValueFloat = ovpVal;
            // Release is OVP minus dOVPR, bounded to the 0.15 below OVP: 4.3 - 0.05 = 4.25, within
            // 4.15 to 4.3.
            ovprVal = (ovpVal * 100d - deltatoOVPRVal * 100d) / 100d;
            nudOVPReleaseRoom.MaximumFloat = ovpVal;
            nudOVPReleaseRoom.MinimumFloat = ovpVal - 0.15;
            nudOVPReleaseRoom.ValueFloat = ovprVal;
            updateRoomVoltageInfo();
            // Cold and warm voltages step down from room in 0.02 units, while hot steps down from
            // warm rather than from room. Room 4.2 with dWarmChargeV 5 and dHotChargeV 5 gives
            // warm 4.1 and hot 4.0.
            chargingVoltageColdVal = chargingVoltageRoomVal - 0.02 * nJEITAV.dColdChargeV;
            updateColdVoltageInfo();
            chargingVoltageWarmVal = chargingVoltageRoomVal - 0.02 * nJEITAV.dWarmChargeV;
            updateWarmVoltageInfo();
            chargingVoltageHotVal = chargingVoltageWarmVal - 0.02 * nJEITAV.dHotChargeV;
            updateHotVoltageInfo();
            overChargeCurrentVal = Math.Round((nODSCTh.OCTH / (nRSense / 100d)) * 1000d);
            // The fast overcharge range scales the fixed 38.75 ceiling and 1.25 step like any
            // current, so nRSense 1000 gives 3875 and 125. The value is set after the limits and
            // step.
            nudOverChargeCurrentFast.MaximumFloat = Math.Round((38.75d / (nRSense / 100d)) * 1000d);
            nudOverChargeCurrentFast.MinimumFloat = 0;
            nudOverChargeCurrentFast.IncrementFloat = Math.Round((1.25d / (nRSense / 100d)) * 1000d);
            nudOverChargeCurrentFast.ValueFloat = Math.Round((nODSCTh.OCTH / (nRSense / 100d)) * 1000d);
            // Clearing first keeps repeated calls from appending. The list has nQRTable00Address
            // entries; entry i is (i + 1)/128 of the room charging current, rounded to two places.
            // With 1000 it starts 7.81, 15.62 (Math.Round takes the half to even), 23.44, so it
            // must follow the chargingCurrentRoomVal assignment.
            cboPreChargeCurrent.Items.Clear();
            for (int i = 0; i <= nQRTable00Address - 1; i++)
                cboPreChargeCurrent.Items.Add(Math.Round(chargingCurrentRoomVal * (i + 1) / 128d, 2).ToString());
            // PreChgCurr must be below the entry count built above, or the assignment throws.
            cboPreChargeCurrent.SelectedIndex = nChgCfg.PreChgCurr;
            // Imbalance is a fraction shown as a whole-number index: 0.05 selects item 5, and
            // Process divides by 100.
            cboImbalance.SelectedIndex = (int)(nBalTh.Imbalance * 100d);
            cboChgDetTh.SelectedIndex = nOVPCfg.ChgDetTh;
            lblPermOVPFail.Text = permOVPFailVal.ToString() + "V";
            updateDeltatoOVPLabels();
            updateDeltatoOVPReleaseLabels();
            updateRowPercentagesCold();
            updateRowPercentagesRoom();
            updateRowPercentagesWarm();
            updateRowPercentagesHot();
            // Timer fields are used directly as indexes, so each must be below its combo's item
            // count.
            cboTempTimer.SelectedIndex = nDelayCfg.TempTimer;
            cboOVPTimer.SelectedIndex = nDelayCfg.OVPTimer;
            cbChargerWatchdogTimeout.Checked = nProtCfg.ChgWDTEn;
            // The watchdog time is loaded only when the watchdog is enabled; otherwise cboCWTTimer
            // keeps what it showed before.
            if (cbChargerWatchdogTimeout.Checked)
            {
                cboCWTTimer.SelectedIndex = nDelayCfg.CHGWDT;
            }
            cbFullBlocksCharging.Checked = nProtCfg.FullEn;
            cboFBCTimer.SelectedIndex = nDelayCfg.FullTimer;
            cboOverchargeCurrentSlowTimer.SelectedIndex = nDelayCfg.OverCurrTimer;
            cbEnableJeita.Checked = nNVCfg1.enJ;
            cbEnableJeitaProtection.Checked = nNVCfg1.enJP;
            cbEnableProtection.Checked = nNVCfg1.enProt;
            // QovflwTh goes through qovflwThVal, which Process writes back.
            qovflwThVal = nProtMiscTh.QovflwTh;
            nudQovflwTh.ValueFloat = qovflwThVal;
        }
        /// <summary>
        /// Refreshes the page from the objects as they stand, without Initialize. Unlike Setup, it
        /// leaves ovpVal, ovprVal, permOVPFailVal, the OVP box limits and values, and
        /// lblPermOVPFail as they were, although the OVP deltas and room voltage are re-read.
        /// </summary>
        private void UpdateChargingConfigPage()
        {
            coldCOEFVal = nJEITAC.ColdCOEF;
            warmCOEFVal = nJEITAC.WarmCOEF;
            hotCOEFVal = nJEITAC.HotCOEF;
            chargingCurrentRoomVal = Math.Round((nJEITAC.RoomChargingCurrent / (nRSense / 100d)) * 1000d);
            updateChargingCurrentInfo();
            overchargeCurrentRoomVal = (nIPrtTh1.OCCP / (nRSense / 100d)) * 1000d;
            updateOverchargeCurrentInfo();
            t1Val = nTPrtTh1.T1;
            tbT1.Text = t1Val.ToString();
            t2Val = nTPrtTh2.T2;
            tbT2.Text = t2Val.ToString();
            tWarmVal = nTPrtTh3.Twarm;
            tbTwarm.Text = tWarmVal.ToString();
            t3Val = nTPrtTh2.T3;
            tbT3.Text = t3Val.ToString();
            t4Val = nTPrtTh1.T4;
            tbT4.Text = t4Val.ToString();
            tooHotDischargeVal = nTPrtTh1.T4 + nProtMiscTh.TooHotDischarge;
            tbTooHotDischarge.Text = tooHotDischargeVal.ToString();
            dieHotVal = nProtMiscTh.DieTempTh;
            tbDieHot.Text = dieHotVal.ToString();
            tPermFailHotVal = nTPrtTh3.TpermFailHot;
            tbTpermFailHot.Text = tPermFailHotVal.ToString();
            deltatoOVPVal = nOVPCfg.dOVP;
            deltatoOVPRVal = nOVPCfg.dOVPR;
            deltatoPermFailVal = nOVPCfg.OVP_PermFail;
            chargingVoltageRoomVal = nJEITAV.RoomChargeV;
            updateRoomVoltageInfo();
            chargingVoltageColdVal = chargingVoltageRoomVal - 0.02 * nJEITAV.dColdChargeV;
            updateColdVoltageInfo();
            chargingVoltageWarmVal = chargingVoltageRoomVal - 0.02 * nJEITAV.dWarmChargeV;
            updateWarmVoltageInfo();
            chargingVoltageHotVal = chargingVoltageWarmVal - 0.02 * nJEITAV.dHotChargeV;
            updateHotVoltageInfo();
            overChargeCurrentVal = Math.Round((nODSCTh.OCTH / (nRSense / 100d)) * 1000d);
            nudOverChargeCurrentFast.MaximumFloat = Math.Round((38.75d / (nRSense / 100d)) * 1000d);
            nudOverChargeCurrentFast.MinimumFloat = 0;
            nudOverChargeCurrentFast.IncrementFloat = Math.Round((1.25d / (nRSense / 100d)) * 1000d);
            // Same value Setup computes inline, taken here from overChargeCurrentVal.
            nudOverChargeCurrentFast.ValueFloat = overChargeCurrentVal;
            cboPreChargeCurrent.Items.Clear();
            // Rebuilt after chargingCurrentRoomVal is re-read, so the entries follow the present
            // room current.
            for (int i = 0; i <= nQRTable00Address - 1; i++)
                cboPreChargeCurrent.Items.Add(Math.Round(chargingCurrentRoomVal * (i + 1) / 128d, 2).ToString());
            cboPreChargeCurrent.SelectedIndex = nChgCfg.PreChgCurr;
            cboImbalance.SelectedIndex = (int)(nBalTh.Imbalance * 100d);
            cboChgDetTh.SelectedIndex = nOVPCfg.ChgDetTh;
            updateDeltatoOVPLabels();
            updateDeltatoOVPReleaseLabels();
            updateRowPercentagesCold();
            updateRowPercentagesRoom();
            updateRowPercentagesWarm();
            updateRowPercentagesHot();
            cboTempTimer.SelectedIndex = nDelayCfg.TempTimer;
            cboOVPTimer.SelectedIndex = nDelayCfg.OVPTimer;
            cbChargerWatchdogTimeout.Checked = nProtCfg.ChgWDTEn;
            if (cbChargerWatchdogTimeout.Checked)
            {
                cboCWTTimer.SelectedIndex = nDelayCfg.CHGWDT;
            }
            cbFullBlocksCharging.Checked = nProtCfg.FullEn;
            cboFBCTimer.SelectedIndex = nDelayCfg.FullTimer;
            cboOverchargeCurrentSlowTimer.SelectedIndex = nDelayCfg.OverCurrTimer;
            cbEnableJeita.Checked = nNVCfg1.enJ;
            cbEnableJeitaProtection.Checked = nNVCfg1.enJP;
            cbEnableProtection.Checked = nNVCfg1.enProt;
            qovflwThVal = nProtMiscTh.QovflwTh;
            nudQovflwTh.ValueFloat = qovflwThVal;
        }
        /// <summary>
        /// Copies the page back into the same fourteen objects that SetupChargingConfigPage loads,
        /// then compiles each one into Changed under its address.
        /// </summary>
        private void ProcessChargingConfigPage()
        {
            // The three coefficient combos are written by index, so item order must match the
            // coefficient codes.
            nJEITAC.ColdCOEF = cboChargingCurrentCold.SelectedIndex;
            nJEITAC.WarmCOEF = cboChargingCurrentWarm.SelectedIndex;
            nJEITAC.HotCOEF = cboChargingCurrentHot.SelectedIndex;
            // Converts display units back to register units, the inverse of Setup: with nRSense
            // 1000, 50 gives 50 / 1000 × 10 = 0.5.
            chargingCurrentRoomVal = nudChargingCurrentRoom.Value;
            nJEITAC.RoomChargingCurrent = (chargingCurrentRoomVal / 1000d) * (nRSense / 100d);
            overchargeCurrentRoomVal = nudOverchargeCurrentRoom.Value;
            nIPrtTh1.OCCP = (overchargeCurrentRoomVal / 1000d) * (nRSense / 100d);
            // Temperatures, offsets and voltages come from the page fields, not the text boxes, so
            // a box edit reaches its register only once it is in the field.
            nTPrtTh1.T1 = t1Val;
            nTPrtTh2.T2 = t2Val;
            nTPrtTh3.Twarm = tWarmVal;
            nTPrtTh2.T3 = t3Val;
            nTPrtTh1.T4 = t4Val;
            // Stored back as an offset above T4.
            nProtMiscTh.TooHotDischarge = tooHotDischargeVal - t4Val;
            nProtMiscTh.DieTempTh = dieHotVal;
            nTPrtTh3.TpermFailHot = tPermFailHotVal;
            nOVPCfg.OVP_PermFail = deltatoPermFailVal;
            nOVPCfg.dOVP = deltatoOVPVal;
            nOVPCfg.dOVPR = deltatoOVPRVal;
            nJEITAV.RoomChargeV = chargingVoltageRoomVal;
            // Voltage gaps become counts of 0.02 steps, rounded to the nearest: room 4.2 and cold
            // 4.1 give 5. Hot is measured from warm, as Setup derived it.
            nJEITAV.dColdChargeV = (int)Math.Round((chargingVoltageRoomVal - chargingVoltageColdVal) / 0.02);
            nJEITAV.dWarmChargeV = (int)Math.Round((chargingVoltageRoomVal - chargingVoltageWarmVal) / 0.02);
            nJEITAV.dHotChargeV = (int)Math.Round((chargingVoltageWarmVal - chargingVoltageHotVal) / 0.02);
            // Uses the overChargeCurrentVal field; nudOverChargeCurrentFast is not read here.
            nODSCTh.OCTH = (overChargeCurrentVal / 1000d) * (nRSense / 100d);
            nChgCfg.PreChgCurr = cboPreChargeCurrent.SelectedIndex;
            // Index 5 becomes 0.05.
            nBalTh.Imbalance = cboImbalance.SelectedIndex / 100d;
            nOVPCfg.ChgDetTh = cboChgDetTh.SelectedIndex;
            nDelayCfg.TempTimer = cboTempTimer.SelectedIndex;
            nDelayCfg.OVPTimer = cboOVPTimer.SelectedIndex;
            nProtCfg.ChgWDTEn = cbChargerWatchdogTimeout.Checked;
            // With the watchdog off, CHGWDT keeps its previous value instead of taking the
            // combo's.
            if (cbChargerWatchdogTimeout.Checked)
            {
                nDelayCfg.CHGWDT = cboCWTTimer.SelectedIndex;
            }
            nProtCfg.FullEn = cbFullBlocksCharging.Checked;
            nDelayCfg.FullTimer = cboFBCTimer.SelectedIndex;
            nDelayCfg.OverCurrTimer = cboOverchargeCurrentSlowTimer.SelectedIndex;
            nNVCfg1.enJ = cbEnableJeita.Checked;
            nNVCfg1.enJP = cbEnableJeitaProtection.Checked;
            nNVCfg1.enProt = cbEnableProtection.Checked;
            nProtMiscTh.QovflwTh = qovflwThVal;
            // Each Process routine that compiles nNVCfg1 or nBalTh overwrites their Changed
            // entries with the object's state at that moment.
            Changed[nJEITAVAddress] = nJEITAV.Compile();
            Changed[nOVPCfgAddress] = nOVPCfg.Compile();
            Changed[nJEITACAddress] = nJEITAC.Compile();
            Changed[nChgCfgAddress] = nChgCfg.Compile();
            Changed[nODSCThAddress] = nODSCTh.Compile();
            Changed[nIPrtTh1Address] = nIPrtTh1.Compile();
            Changed[nTPrtTh1Address] = nTPrtTh1.Compile();
            Changed[nTPrtTh2Address] = nTPrtTh2.Compile();
            Changed[nTPrtTh3Address] = nTPrtTh3.Compile();
            Changed[nProtMiscThAddress] = nProtMiscTh.Compile();
            Changed[nDelayCfgAddress] = nDelayCfg.Compile();
            Changed[nProtCfgAddress] = nProtCfg.Compile();
            Changed[nNVCfg1Address] = nNVCfg1.Compile();
            Changed[nBalThAddress] = nBalTh.Compile();
        }
    }
}
