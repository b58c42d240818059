using System;
using System.Windows.Forms;
using AlraVio;

namespace MAX17320
{
	public partial class ConfigWizard : System.Windows.Forms.Form
	{
		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

        /// <summary>
        /// Cold uses (i + 1)/8 of the room current for list index i, so 1000 mA at index 3 gives
        /// 500 mA. Unlike updateChargingCurrentInfo, this label is not rounded and the overcharge
        /// value is truncated.
        /// </summary>
        private void CheckChargingCurrentColdChanged(object sender, EventArgs e)
        {
            coldCOEFVal = cboChargingCurrentCold.SelectedIndex;

            lblChargingCurrentCold.Text = (chargingCurrentRoomVal * (coldCOEFVal + 1) / 8) + "mA";

            overchargeCurrentColdVal = (int)(overchargeCurrentRoomVal * (coldCOEFVal + 1) / 8);

            tbOverchargeCurrentCold.Text = overchargeCurrentColdVal.ToString();
        }

        /// <summary>
        /// Warm uses (i + 5)/8, so its four entries run from 5/8 to 8/8 of room; 1000 mA at index 0
        /// gives 625 mA.
        /// </summary>
        private void CheckChargingCurrentWarmChanged(object sender, EventArgs e)
        {
            warmCOEFVal = cboChargingCurrentWarm.SelectedIndex;

            lblChargingCurrentWarm.Text = (chargingCurrentRoomVal * (warmCOEFVal + 5) / 8) + "mA";

            overchargeCurrentWarmVal = (int)(overchargeCurrentRoomVal * (warmCOEFVal + 5) / 8);

            tbOverchargeCurrentWarm.Text = overchargeCurrentWarmVal.ToString();
        }

        /// <summary>
        /// Hot uses the same (i + 1)/8 scale as cold.
        /// </summary>
        private void CheckChargingCurrentHotChanged(object sender, EventArgs e)
        {
            hotCOEFVal = cboChargingCurrentHot.SelectedIndex;

            lblChargingCurrentHot.Text = (chargingCurrentRoomVal * (hotCOEFVal + 1) / 8) + "mA";

            overchargeCurrentHotVal = (int)(overchargeCurrentRoomVal * (hotCOEFVal + 1) / 8);

            tbOverchargeCurrentHot.Text = overchargeCurrentHotVal.ToString();
        }

        private void CheckOverchargeCurrentRoomChanged(object sender, EventArgs e)
        {
            overchargeCurrentRoomVal = double.Parse(nudOverchargeCurrentRoom.Value.ToString());

            // Reapplies the step, the limits, and the cold, warm and hot overcharge values for the
            // new room value.
            updateOverchargeCurrentInfo();
        }

        private void CheckOverChargeCurrentFastChanged(object sender, EventArgs e)
        {
            overChargeCurrentVal = nudOverChargeCurrentFast.ValueFloat;
        }

        private void CheckChargerWatchdogTimeoutChanged(object sender, EventArgs e)
        {
            if (cbChargerWatchdogTimeout.Checked == true)
            {
                cboCWTTimer.Enabled = true;
            }
            else
            {
                cboCWTTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Scales the span from the 3.18 V floor up to the permanent-fail voltage onto 200 height
        /// units. The OVP band gets at least 15 and the charging band at least 30, with the two
        /// together capped at 185; the cap wins over the 30. With fail at 4.38 V, delta 0.1 V and
        /// charging 4.2 V, the bands are 16.7 and 170, summing to 186.7, so charging becomes 168.3.
        /// </summary>
        private void updateRowPercentagesCold()
        {
            double ChargingVoltageFloor = 3.18;

            float ColdOVPPercent = Math.Max(15f, (float)((deltatoOVPVal) * 200 / (permOVPFailVal - ChargingVoltageFloor)));
            float chargingVoltageColdPercent = Math.Max(30f, (float)((chargingVoltageColdVal - ChargingVoltageFloor) * 200 / (permOVPFailVal - ChargingVoltageFloor)));

            if (ColdOVPPercent + chargingVoltageColdPercent > 185)
            {
                chargingVoltageColdPercent = 185-ColdOVPPercent;
            }
     
            tlpCold.RowStyles[1].Height = ColdOVPPercent;
            tlpCold.RowStyles[2].Height = chargingVoltageColdPercent;

            // Red marks an OVP level above the permanent-fail voltage.
            if (chargingVoltageColdVal + deltatoOVPVal > permOVPFailVal)
            {
                lblOVPCold.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblOVPCold.ForeColor = System.Drawing.Color.Black;
            }
        }

        /// <summary>
        /// Same scaling as cold; the legend takes the room heights.
        /// </summary>
        private void updateRowPercentagesRoom()
        {
            double ChargingVoltageFloor = 3.18;

            float RoomOVPPercent = Math.Max(15f, (float)((deltatoOVPVal) * 200 / (permOVPFailVal - ChargingVoltageFloor)));
            float chargingVoltageRoomPercent = Math.Max(30f, (float)((chargingVoltageRoomVal - ChargingVoltageFloor) * 200 / (permOVPFailVal - ChargingVoltageFloor)));

            if (RoomOVPPercent + chargingVoltageRoomPercent > 185)
            {
                chargingVoltageRoomPercent = 185 - RoomOVPPercent;
            }

            tlpRoom.RowStyles[1].Height = RoomOVPPercent;
            tlpRoom.RowStyles[2].Height = chargingVoltageRoomPercent;

            tlpLegend.RowStyles[1].Height = RoomOVPPercent;
            tlpLegend.RowStyles[2].Height = chargingVoltageRoomPercent;

            if (chargingVoltageRoomVal + deltatoOVPVal > permOVPFailVal)
            {
                lblOVPRoom.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblOVPRoom.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void updateRowPercentagesWarm()
        {
            double ChargingVoltageFloor = 3.18;

            float WarmOVPPercent = Math.Max(15f, (float)((deltatoOVPVal) * 200 / (permOVPFailVal - ChargingVoltageFloor)));
            float chargingVoltageWarmPercent = Math.Max(30f, (float)((chargingVoltageWarmVal - ChargingVoltageFloor) * 200 / (permOVPFailVal - ChargingVoltageFloor)));

            if (WarmOVPPercent + chargingVoltageWarmPercent > 185)
            {
                chargingVoltageWarmPercent = 185 - WarmOVPPercent;
            }

            tlpWarm.RowStyles[1].Height = WarmOVPPercent;
            tlpWarm.RowStyles[2].Height = chargingVoltageWarmPercent;

            if (chargingVoltageWarmVal + deltatoOVPVal > permOVPFailVal)
            {
                lblOVPWarm.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblOVPWarm.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void updateRowPercentagesHot()
        {
            double ChargingVoltageFloor = 3.18;

            float HotOVPPercent = Math.Max(15f, (float)((deltatoOVPVal) * 200 / (permOVPFailVal - ChargingVoltageFloor)));
            float chargingVoltageHotPercent = Math.Max(30f, (float)((chargingVoltageHotVal - ChargingVoltageFloor) * 200 / (permOVPFailVal - ChargingVoltageFloor)));

            if (HotOVPPercent + chargingVoltageHotPercent > 185)
            {
                chargingVoltageHotPercent = 185 - HotOVPPercent;
            }

            tlpHot.RowStyles[1].Height = HotOVPPercent;
            tlpHot.RowStyles[2].Height = chargingVoltageHotPercent;

            if (chargingVoltageHotVal + deltatoOVPVal > permOVPFailVal)
            {
                lblOVPHot.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lblOVPHot.ForeColor = System.Drawing.Color.Black;
            }
        }

        private void updateChargingCurrentInfo()
        {
            // The step is 0.2 / (nRSense / 100) times 1000, truncated: nRSense 100 gives 200 mA,
            // and 200 gives 100 mA.
            nudChargingCurrentRoom.Increment = (int)(0.2 / (nRSense/100.0) * 1000);

            // Maximum is the overcharge current rounded down to a whole step, so 5100 with a 200
            // step gives 5000. It is set before Value so the clamped value fits the new range.
            nudChargingCurrentRoom.Maximum = (int)(overChargeCurrentVal / nudChargingCurrentRoom.Increment) * nudChargingCurrentRoom.Increment;

            if (chargingCurrentRoomVal > nudChargingCurrentRoom.Maximum)
            {
                chargingCurrentRoomVal = nudChargingCurrentRoom.Maximum;
                nudChargingCurrentRoom.Value = (int)chargingCurrentRoomVal;
            }
            else
            {
                nudChargingCurrentRoom.Value = (int)chargingCurrentRoomVal;
            }

            // Minimum comes out 0 for any nonzero nRSense.
            nudChargingCurrentRoom.Minimum = (int)(0 / (nRSense/100.0) * 1000);

            // Clearing drops the selection, so each list is rebuilt and its stored index set back.
            // coldCOEFVal and hotCOEFVal must be 0-7 and warmCOEFVal 0-3 to fit the 8, 4 and 8
            // entries.
            cboChargingCurrentCold.Items.Clear();

            for (int i = 0; i < 8; i++)
            {
                cboChargingCurrentCold.Items.Add(Math.Round((chargingCurrentRoomVal * (i + 1) / 8)).ToString());
            }
            cboChargingCurrentCold.SelectedIndex = coldCOEFVal;

            cboChargingCurrentWarm.Items.Clear();

            for (int i = 0; i < 4; i++)
            {
                cboChargingCurrentWarm.Items.Add(Math.Round((chargingCurrentRoomVal * (i + 5) / 8)).ToString());
            }
            cboChargingCurrentWarm.SelectedIndex = warmCOEFVal;

            cboChargingCurrentHot.Items.Clear();

            for (int i = 0; i < 8; i++)
            {
                cboChargingCurrentHot.Items.Add(Math.Round((chargingCurrentRoomVal * (i + 1) / 8)).ToString());
            }
            cboChargingCurrentHot.SelectedIndex = hotCOEFVal;

            // These labels are rounded, unlike the ones the combo handlers write.
            lblChargingCurrentCold.Text = Math.Round(chargingCurrentRoomVal * (coldCOEFVal + 1) / 8) + "mA";
            lblChargingCurrentRoom.Text = Math.Round(chargingCurrentRoomVal) + "mA";
            lblChargingCurrentWarm.Text = Math.Round(chargingCurrentRoomVal * (warmCOEFVal + 5) / 8) + "mA";
            lblChargingCurrentHot.Text = Math.Round(chargingCurrentRoomVal * (hotCOEFVal + 1) / 8) + "mA";
        }

        private void updateOverchargeCurrentInfo()
        {
            // The overcharge step is twice the charging step, giving 400 mA at nRSense 100.
            nudOverchargeCurrentRoom.Increment = (int)(0.4 / (nRSense / 100.0) * 1000);
            nudOverchargeCurrentRoom.Maximum = (int)(overChargeCurrentVal / nudOverchargeCurrentRoom.Increment) * nudOverchargeCurrentRoom.Increment;
            // Minimum is the room charging current rounded up to a whole step, which keeps
            // overcharge from being set below it; 1000 mA with a 400 step gives 1200.
            nudOverchargeCurrentRoom.Minimum = (int)Math.Ceiling(chargingCurrentRoomVal / nudOverchargeCurrentRoom.Increment) * nudOverchargeCurrentRoom.Increment;

            if (overchargeCurrentRoomVal > nudOverchargeCurrentRoom.Maximum)
            {
                overchargeCurrentRoomVal = nudOverchargeCurrentRoom.Maximum;
                nudOverchargeCurrentRoom.Value = (int)overchargeCurrentRoomVal;
            }
            else
            {
                nudOverchargeCurrentRoom.Value = (int)overchargeCurrentRoomVal;
            }

            // The minimum check runs last, so it wins when Minimum is above Maximum.
            if (overchargeCurrentRoomVal < nudOverchargeCurrentRoom.Minimum)
            {
                overchargeCurrentRoomVal = nudOverchargeCurrentRoom.Minimum;
                nudOverchargeCurrentRoom.Value = (int)overchargeCurrentRoomVal;
            }
            else
            {
                nudOverchargeCurrentRoom.Value = (int)overchargeCurrentRoomVal;
            }

            // Derived values are truncated to whole mA, using the same factors as the charging
            // lists.
            overchargeCurrentColdVal = (int)(overchargeCurrentRoomVal * (coldCOEFVal + 1) / 8);
            tbOverchargeCurrentCold.Text = overchargeCurrentColdVal.ToString();

            overchargeCurrentWarmVal = (int)(overchargeCurrentRoomVal * (warmCOEFVal + 5) / 8);
            tbOverchargeCurrentWarm.Text = overchargeCurrentWarmVal.ToString();

            overchargeCurrentHotVal = (int)(overchargeCurrentRoomVal * (hotCOEFVal + 1) / 8);
            tbOverchargeCurrentHot.Text = overchargeCurrentHotVal.ToString();
        }

        private void updateDeltatoOVPLabels()
        {
            lblOVPCold.Text = (chargingVoltageColdVal + deltatoOVPVal) + "V";
            lblOVPRoom.Text = (chargingVoltageRoomVal + deltatoOVPVal) + "V";
            lblOVPWarm.Text = (chargingVoltageWarmVal + deltatoOVPVal) + "V";
            lblOVPHot.Text = (chargingVoltageHotVal + deltatoOVPVal) + "V";
            tbOVPCold.Text = (chargingVoltageColdVal + deltatoOVPVal).ToString();
            tbOVPWarm.Text = (chargingVoltageWarmVal + deltatoOVPVal).ToString();
            tbOVPHot.Text = (chargingVoltageHotVal + deltatoOVPVal).ToString();
        }

        private void updateDeltatoOVPReleaseLabels()
        {
            // Release is charging voltage plus delta minus release delta, so 4.2 + 0.1 - 0.05
            // gives 4.25 V.
            tbOVPReleaseCold.Text = (chargingVoltageColdVal + deltatoOVPVal - deltatoOVPRVal).ToString();
            tbOVPReleaseWarm.Text = (chargingVoltageWarmVal + deltatoOVPVal - deltatoOVPRVal).ToString();
            tbOVPReleaseHot.Text = (chargingVoltageHotVal + deltatoOVPVal - deltatoOVPRVal).ToString();
        }

        private void updateRoomVoltageInfo()
        {
            nudChargingVoltageRoom.ValueFloat = chargingVoltageRoomVal;
            lblChargingVoltageRoom.Text = chargingVoltageRoomVal + "V";
            lblOVPRoom.Text = (chargingVoltageRoomVal + deltatoOVPVal) + "V";
            lblPermOVPFail.Text = permOVPFailVal + "V";
            // Limits go in before each value. OVP may sit 0 to 0.15 V above charging, release 0 to
            // 0.15 V below OVP, and permanent fail 0.04 to 0.34 V above OVP; an OVP of 4.3 V
            // allows 4.34-4.64 V.
            nudOVPRoom.MaximumFloat = chargingVoltageRoomVal + 0.15;
            nudOVPRoom.MinimumFloat = chargingVoltageRoomVal;
            nudOVPRoom.ValueFloat = ovpVal;
            nudOVPReleaseRoom.MaximumFloat = ovpVal;
            nudOVPReleaseRoom.MinimumFloat = ovpVal - 0.15;
            nudOVPReleaseRoom.ValueFloat = ovprVal;
            nudPermOVPFail.MaximumFloat = ovpVal + 0.04 + 0.3;
            nudPermOVPFail.MinimumFloat = ovpVal + 0.04;
            nudPermOVPFail.ValueFloat = permOVPFailVal;
        }

        private void updateColdVoltageInfo()
        {
            // Cold may be up to 0.14 V below room, and never above it.
            nudChargingVoltageCold.MinimumFloat = chargingVoltageRoomVal - 0.14;
            nudChargingVoltageCold.MaximumFloat = chargingVoltageRoomVal;
            nudChargingVoltageCold.ValueFloat = chargingVoltageColdVal;
            lblChargingVoltageCold.Text = chargingVoltageColdVal + "V";
            lblOVPCold.Text = (chargingVoltageColdVal + deltatoOVPVal) + "V";
            tbOVPCold.Text = (chargingVoltageColdVal + deltatoOVPVal).ToString();
            tbOVPReleaseCold.Text = (chargingVoltageColdVal + deltatoOVPVal - deltatoOVPRVal).ToString();
        }

        private void updateWarmVoltageInfo()
        {
            // Warm may be up to 0.06 V below room.
            nudChargingVoltageWarm.MinimumFloat = chargingVoltageRoomVal - 0.06;
            nudChargingVoltageWarm.MaximumFloat = chargingVoltageRoomVal;
            nudChargingVoltageWarm.ValueFloat = chargingVoltageWarmVal;
            lblChargingVoltageWarm.Text = chargingVoltageWarmVal + "V";
            lblOVPWarm.Text = (chargingVoltageWarmVal + deltatoOVPVal) + "V";
            tbOVPWarm.Text = (chargingVoltageWarmVal + deltatoOVPVal).ToString();
            tbOVPReleaseWarm.Text = (chargingVoltageWarmVal + deltatoOVPVal - deltatoOVPRVal).ToString();
        }

        private void updateHotVoltageInfo()
        {
            // Hot is bounded by the warm voltage rather than room, so this has to run after the
            // warm value changes.
            nudChargingVoltageHot.MinimumFloat = chargingVoltageWarmVal - 0.14;
            nudChargingVoltageHot.MaximumFloat = chargingVoltageWarmVal;
            nudChargingVoltageHot.ValueFloat = chargingVoltageHotVal;
            lblChargingVoltageHot.Text = chargingVoltageHotVal + "V";
            lblOVPHot.Text = (chargingVoltageHotVal + deltatoOVPVal) + "V";
            tbOVPHot.Text = (chargingVoltageHotVal + deltatoOVPVal).ToString();
            tbOVPReleaseHot.Text = (chargingVoltageHotVal + deltatoOVPVal - deltatoOVPRVal).ToString();
        }

        private void BtnClearPermFail_Click(object sender, EventArgs e)
        {
            int statVal = 0;
            int stat2Val = 0;

            // The read loop is paused so its page reads do not fall between these steps; it is
            // started again at the end.
            BC15.ReadLoop.Pause();

            BC15.ReadRegister(false, 0x61, ref commStat);
            // 0xFF06 keeps the high byte and bits 1 and 2, clearing bits 0 and 3-7. The final
            // write sets bits 0 and 3-7 again.
            BC15.WriteRegister(false, 0x61, commStat & 0xFF06);
            BC15.WriteRegister(false, 0x61, commStat & 0xFF06); // Write it again

            // ProtStatus is zeroed, then its bit 6 and bit 15 of 0x1A8 are cleared only if still
            // set; subtracting a set bit clears just that bit.
            BC15.WriteRegister(LogEvents, ProtStatusAddress, 0);
            BC15.ReadRegister(false, 0x1A8, ref stat2Val);
            if ((stat2Val & 0x8000) != 0)
                BC15.WriteRegister(LogEvents, 0x1A8, stat2Val - 0x8000);

            BC15.ReadRegister(false, ProtStatusAddress, ref statVal);
            if ((statVal & 0x40) != 0)
                BC15.WriteRegister(LogEvents, ProtStatusAddress, statVal - 0x0040);

            // CommStat is read again, so the final write builds on the chip's current word rather
            // than the one read at the start.
            BC15.ReadRegister(false, 0x61, ref commStat);
            BC15.WriteRegister(false, 0x61, commStat | 0x00F9);
            BC15.WriteRegister(false, 0x61, commStat | 0x00F9); // Write it again

            BC15.ReadLoop.Start();
        }

        private void CheckPermFailStatus(object sender, EventArgs e)
        {
            int statVal = 0;

            BC15.ReadLoop.Pause();
            BC15.ReadRegister(false, ProtStatusAddress, ref statVal);
            BC15.ReadLoop.Start();

            // Only bit 6 of ProtStatus counts. The checkbox is cleared once the bit is found set,
            // so a set bit is reported once per check.
            statVal = statVal & 0x40;
            //If not clear, show on screen
            if (cbPermFailStatus.Checked && statVal != 0)
            {
                lblClearPermFailWarning.Visible = true;
                btnClearPermFail.Visible = true;
                cbPermFailStatus.Checked = false;
            }
        }

        private void btnSkipOptionalConfiguration_Click(object sender, EventArgs e)
        {
            LastPage = 4;
            ConfigureTabControl.SelectedIndex = ConfigAddress;
        }

        private void cboFibScl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The FibMax list is the fibMaxValues row at the FibScl index, so a FibScl selection
            // is needed. nNVCfg2.FibMax must be 0-7 to select within the 8 entries.
            cboFibMax.Items.Clear();

            for (int i = 0; i < 8; i++)
            {
                cboFibMax.Items.Add(fibMaxValues[cboFibScl.SelectedIndex, i].ToString());
            }

            cboFibMax.SelectedIndex = nNVCfg2.FibMax;
        }

        private void tbBeta_MouseLeave(object sender, EventArgs e)
        {
            // Text that is not a whole number in int range, including empty text, becomes "0". Any
            // other text is rewritten as parsed, so "007" shows as "7".
            int value = 0;

            try
            {
                value = Convert.ToInt32(((TextBox)sender).Text);
            }
            catch (Exception)
            {
                ((TextBox)sender).Text = "0";
                return;
            }

            ((TextBox)sender).Text = value.ToString();
        }

        private void ModelRadio2_CheckedChanged(object sender, EventArgs e)
        {
            // The model fields are editable only while option 2 is chosen.
            if (ModelRadio2.Checked == true)
            {
                ModelCellSizeBox.Enabled = true;
                ModelEmptyVoltageBox.Enabled = true;
                EZChargeVoltageEnableBox.Enabled = true;
                IChgTermBox.Enabled = true;
                ModelIDBox.Enabled = true;
            }
            else
            {
                ModelCellSizeBox.Enabled = false;
                ModelEmptyVoltageBox.Enabled = false;
                EZChargeVoltageEnableBox.Enabled = false;
                IChgTermBox.Enabled = false;
                ModelIDBox.Enabled = false;
            }
        }

        private void cboLeakFaultCfg_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is saved before Clear drops it and restored on the new list. The
            // disabled mode forces 0, which then carries into the next mode chosen.
            int cboLeakCurrThrSelectedIndex = cboLeakCurrThr.SelectedIndex;
            cboLeakCurrThr.Items.Clear();

            double leakCurrThrC = 0; // starting point (mA)
            double leakCurrThrF = 0; // fault
            double leakCurrThrD = 0; //Delta value between configurations

            switch (cboLeakFaultCfg.SelectedIndex)
            {
                case 0:  // Disabled
                    cboLeakCurrThr.Items.Add("Disabled");
                    cboLeakCurrThrSelectedIndex = 0;
                    break;
                case 1: // Alert on Current Threshold
                    // Cases 1-3 step by 3.125 / (nRSense / 100) mA and cases 4-7 by 6.25, each
                    // list having 16 entries starting one step up. With nRSense 100, case 1 runs
                    // from 3.125 to 50 mA.
                    leakCurrThrD = 3.125 / (nRSense / 100.0);  // Delta value between configurations
                    leakCurrThrC = leakCurrThrD; // starting point

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Alert " + leakCurrThrC + "mA");
                        leakCurrThrC = leakCurrThrC + leakCurrThrD;
                    }
                    break;
                case 2: // Alert on Current Threshold and Fail Row
                    leakCurrThrD = 3.125 / (nRSense / 100.0);  // Delta value between configurations
                    leakCurrThrC = leakCurrThrD; // starting point
                    // Fault stays a fixed offset above alert: 25, 50, 25 and 100 over nRSense /
                    // 100 for cases 2, 3, 6 and 7.
                    leakCurrThrF = leakCurrThrC + 25 / (nRSense / 100.0);

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Alert " + leakCurrThrC + "mA, " +
                                                   "Fault "+leakCurrThrF+"mA");
                        leakCurrThrC = leakCurrThrC + leakCurrThrD;
                        leakCurrThrF = leakCurrThrF + leakCurrThrD;
                    }
                    break;
                case 3: // Alert on Current Threshold and Fault Row
                    leakCurrThrD = 3.125 / (nRSense / 100.0);  // Delta value between configurations
                    leakCurrThrC = leakCurrThrD; // starting point
                    leakCurrThrF = leakCurrThrC + 50 / (nRSense / 100.0);

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Alert " + leakCurrThrC + "mA, " +
                                                   "Fault " + leakCurrThrF + "mA");
                        leakCurrThrC = leakCurrThrC + leakCurrThrD;
                        leakCurrThrF = leakCurrThrF + leakCurrThrD;
                    }
                    break;
                case 4: // Fault on Current Threshold and not row
                    leakCurrThrD = 6.25 / (nRSense / 100.0);  // Delta value between configurations
                    // Case 4 lists faults only, starting at one step plus 25 / (nRSense / 100), so
                    // it runs from 31.25 to 125 mA at nRSense 100.
                    leakCurrThrF = leakCurrThrD + 25 / (nRSense / 100.0); // Final Value

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Fault " + leakCurrThrF + "mA");
                        leakCurrThrF = leakCurrThrF + leakCurrThrD;
                    }
                    break;
                case 5: // Alert on Current threshold and not row
                    leakCurrThrD = 6.25/(nRSense/100.0);  // Delta value between configurations
                    leakCurrThrC = leakCurrThrD; // starting point

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Alert " + leakCurrThrC + "mA");
                        leakCurrThrC = leakCurrThrC + leakCurrThrD;
                    }
                    break;
                case 6: // Alert on Current Threshold and Fail Row
                    leakCurrThrD = 6.25 / (nRSense / 100.0);  // Delta value between configurations
                    leakCurrThrC = leakCurrThrD; // starting point
                    leakCurrThrF = leakCurrThrC + 25 / (nRSense / 100.0);

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Alert " + leakCurrThrC + "mA, " +
                                                   "Fault " + leakCurrThrF + "mA");
                        leakCurrThrC = leakCurrThrC + leakCurrThrD;
                        leakCurrThrF = leakCurrThrF + leakCurrThrD;
                    }
                    break;
                case 7: // Alert/fail on Current Threshold and Fault Row
                    leakCurrThrD = 6.25 / (nRSense / 100.0);  // Delta value between configurations
                    leakCurrThrC = leakCurrThrD; // starting point
                    leakCurrThrF = leakCurrThrC + 100 / (nRSense / 100.0);

                    for (int i = 0; i < 16; i++)
                    {
                        cboLeakCurrThr.Items.Add("Alert " + leakCurrThrC + "mA, " +
                                                   "Fault " + leakCurrThrF + "mA");
                        leakCurrThrC = leakCurrThrC + leakCurrThrD;
                        leakCurrThrF = leakCurrThrF + leakCurrThrD;
                    }
                    break;
            }
            cboLeakCurrThr.SelectedIndex = cboLeakCurrThrSelectedIndex;
        }
	}
}
