/*
 * Runs the discharging-configuration, additional-configuration, alert and logging pages of a setup
 * wizard for a MAX17320-style device, each page built from a Setup, Update and Process step. Setup
 * loads the register converter objects (nProtCfg, nVprtTh1 and the rest) from the Starting array,
 * or from Alternate values when an enable bit says the chip is not using its stored copy, and then
 * fills the controls. Update refreshes controls after another page may have changed shared
 * converters or nRSense. Process writes control values and cached fields back into the converters
 * and stores each converter's Compile() result in Changed at that register's address. All pages
 * share the converters, the Starting and Changed arrays, nRSense and cached values such as uvpVal.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MAX17320
{
    public partial class ConfigWizard : Form
    {

        //
        // The following methods are handlers for the Discharging Configuration init, update, and proccess routines
        //


        private void SetupDischargingConfigPage()
        {
            // Design voltage is loaded from 0 rather than from Starting, so this page does not
            // show the chip's stored value for it.
            nDesignVoltage.Initialize(0);

            //Initialize converters to their start values from the chip
            if (nNVCfg0.enVE)
            {
                // The enVE test reads nNVCfg0 before nNVCfg0 is re-initialized further down this
                // method, so it depends on whatever state nNVCfg0 already holds.
                nVEmpty.Initialize(Starting[nVEmptyAddress]);
            }
            else
            {
                nVEmpty.Initialize(Alternate.VEmpty);
            }

            nProtCfg2.Initialize(Starting[nProtCfg2Address]);
            nTCurve.Initialize(Starting[nTcurveAddress]);
            nVprtTh1.Initialize(Starting[nVprtTh1Address]);
            nODSCTh.Initialize(Starting[nODSCThAddress]);
            nProtMiscTh.Initialize(Starting[nProtMiscThAddress]);
            nDelayCfg.Initialize(Starting[nDelayCfgAddress]);
            nODSCCfg.Initialize(Starting[nODSCCfgAddress]);
            nIPrtTh1.Initialize(Starting[nIPrtTh1Address]);
            nProtCfg.Initialize(Starting[nProtCfgAddress]);
            nNVCfg0.Initialize(Starting[nNVCfg0Address]);
            nChgCfg.Initialize(Starting[nChgCfgAddress]);

            // update control values
            cbEnIntSelfDischDetCfg.Checked = nProtCfg2.CEEn;

            // Each cached field (emptyVoltageVal, uvpVal and the others) is what
            // ProcessDishargingConfigPage later writes back, so it must be set here even when a
            // control also shows the value.
            emptyVoltageVal = nVEmpty.VE;
            tbEmptyVoltage.Text = emptyVoltageVal.ToString();

            uOCVPVal = nVprtTh1.UOCVP;
            // uvpVal must be loaded before the limits below, because the limits of the under-OCV,
            // pre-qualification and shutdown controls are all offsets from it.
            uvpVal = nVprtTh1.UVP;
            // The upper limit is the smallest of 5.1, UVP + 1.24 and the empty voltage, and the
            // lower limit is UVP. Example: UVP 2.8 and VEmpty 3.3 give max = min(5.1, 4.04, 3.3) =
            // 3.3 and min = 2.8.
            nudUnderOCVProtection.MaximumFloat = Math.Min(5.1, Math.Min(uvpVal + 1.24, emptyVoltageVal));
            nudUnderOCVProtection.MinimumFloat = Math.Max(0.0d, uvpVal);
            nudUnderOCVProtection.ValueFloat = uOCVPVal;

            uvpVal = nVprtTh1.UVP;
            nudUnderVoltageProtection.ValueFloat = uvpVal;

            prequalVoltageVal = nChgCfg.PreQualVolt;
            nudPreQualVoltage.MaximumFloat = (uvpVal + 0.3);
            nudPreQualVoltage.MinimumFloat = (uvpVal - 0.32);
            // PreQualVolt is kept as an offset from UVP, so the control shows the sum, and its
            // window is UVP − 0.32 to UVP + 0.3. Example: UVP 2.8 and offset 0.1 show 2.9 within
            // 2.48 to 3.1.
            nudPreQualVoltage.ValueFloat = uvpVal + prequalVoltageVal;

            uvShdnVal = nVprtTh1.UVShdn;
            // The shutdown window here is UVP − 0.32 to UVP + 0.28.
            nudUnderVoltageShutdown.MaximumFloat = (uvpVal + 0.28);
            nudUnderVoltageShutdown.MinimumFloat = (uvpVal - 0.32);
            nudUnderVoltageShutdown.ValueFloat = uvShdnVal;

            // The converter value is scaled for display by dividing by nRSense/100 and multiplying
            // by 1000, then rounding to 2 decimals. Example: nRSense 500 gives a divisor of 5, so
            // ODCP 20 shows as 4000, with max 10160, min −10240 and step 80.
            odcpVal = (Math.Round(nIPrtTh1.ODCP / (nRSense / 100.0d) * 1000, 2));
            nudOverdischargeCurrSlow.MaximumFloat = Math.Round(50.8 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrSlow.MinimumFloat = Math.Round(-51.2 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrSlow.IncrementFloat = Math.Round(0.4 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrSlow.ValueFloat = odcpVal;

            odthVal = (Math.Round(nODSCTh.ODTH / (nRSense / 100.0d) * 1000, 2));
            // The fast over-discharge limit is capped at 0, so only zero or negative values can be
            // chosen. Its floor and step are −77.5 and 2.5 with the same nRSense scaling as the
            // slow threshold.
            nudOverdischargeCurrFast.MaximumFloat = 0.0d;
            nudOverdischargeCurrFast.MinimumFloat = Math.Round(-77.5 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrFast.IncrementFloat = Math.Round(2.5 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrFast.ValueFloat = odthVal;

            scthVal = (Math.Round(nODSCTh.SCTH / (nRSense / 100.0d) * 1000, 2));
            // The short-circuit control is also capped at 0. Its floor is −155 and its step 5,
            // scaled the same way, so with nRSense 500 that is −31000 and 1000.
            nudShortCircuitCurrent.MaximumFloat = 0.0d;
            nudShortCircuitCurrent.MinimumFloat = Math.Round(-155.0d / (nRSense / 100.0d) * 1000, 2);
            nudShortCircuitCurrent.IncrementFloat = Math.Round(5.0d / (nRSense / 100.0d) * 1000, 2);
            nudShortCircuitCurrent.ValueFloat = scthVal;

            currDetVal = nProtMiscTh.CurrDet;
            nudFaultReleaseCurrent.ValueFloat = currDetVal;
            // SCTest is an integer field, and the box is checked only when it equals exactly 1.
            cbLoadRemovalDetection.Checked = nProtCfg.SCTest == 1;
            cbUVReadyBit.Checked = nProtCfg.UVRdy;
            cbEnDP.Checked = nNVCfg0.enDP;

            cbEnPreQual.Checked = nProtCfg.PreqEn;

            // Setting SelectedIndex to a value outside the item count makes the ComboBox throw
            // ArgumentOutOfRangeException, so the timer fields must stay within the lists' ranges.
            cboUVPTimer.SelectedIndex = nDelayCfg.UVPTimer;

            cboOverCurrTimer.SelectedIndex = nDelayCfg.OverCurrTimer;

            nudOverDishargeTimer.ValueFloat = nODSCCfg.OCDLY;
            // The short-circuit delay goes through Value, not ValueFloat, and
            // ProcessDishargingConfigPage reads it back the same way.
            nudShortCircuitTimer.Value = nODSCCfg.SCDLY;
        }

        // update page values that may have been changed on the other pages
        private void UpdateDishargingConfigPage()
        {

            // Unlike Setup, this step does not re-initialize converters. It only mirrors their
            // current state, which other pages may have edited.
            cbEnIntSelfDischDetCfg.Checked = nProtCfg2.CEEn;

            // The leak-fault labels embed currents scaled by nRSense, which may have changed since
            // the last visit. The list is cleared before it is rebuilt, otherwise the labels would
            // pile up. Example: nRSense 200 gives 25/2 = 12.5 mA.
            cboLeakFaultCfg.Items.Clear();
            cboLeakFaultCfg.Items.Add("000 – Disabled");
            cboLeakFaultCfg.Items.Add("001 – Alert Only");
            cboLeakFaultCfg.Items.Add("010 – Alert and Fault = Alert + " + Math.Round(25.0d / (nRSense / 100.0d), 4) + "mA");
            cboLeakFaultCfg.Items.Add("011 – Alert and Fault = Alert + " + Math.Round(50.0d / (nRSense / 100.0d), 4) + "mA");
            cboLeakFaultCfg.Items.Add("100 – Fault Only(+" + Math.Round(25.0d / (nRSense / 100.0d), 4) + "mA Offset)");
            cboLeakFaultCfg.Items.Add("101 – Alert Only");
            cboLeakFaultCfg.Items.Add("110 – Alert and Fault = Alert +" + Math.Round(25.0d / (nRSense / 100.0d), 4) + "mA");
            cboLeakFaultCfg.Items.Add("111 - Alert and Fault = Alert +" + Math.Round(100.0d / (nRSense / 100.0d), 4) + "mA");

            // Exactly eight items are added above, so LeakFaultCfg must be between 0 and 7 for
            // this assignment to succeed.
            cboLeakFaultCfg.SelectedIndex = nTCurve.LeakFaultCfg;

            cboLeakCurrThr.SelectedIndex = nProtCfg2.LeakCurrTh;

            emptyVoltageVal = nVEmpty.VE;
            tbEmptyVoltage.Text = emptyVoltageVal.ToString();

            uOCVPVal = nVprtTh1.UOCVP;
            // These limits use the uvpVal held before this call, because uvpVal is reloaded from
            // nVprtTh1 only after them.
            nudUnderOCVProtection.MaximumFloat = Math.Min(5.1, Math.Min(uvpVal + 1.24, emptyVoltageVal));
            nudUnderOCVProtection.MinimumFloat = Math.Max(0.0d, uvpVal);
            nudUnderOCVProtection.ValueFloat = uOCVPVal;

            uvpVal = nVprtTh1.UVP;
            nudUnderVoltageProtection.ValueFloat = uvpVal;

            prequalVoltageVal = nChgCfg.PreQualVolt;
            nudPreQualVoltage.MaximumFloat = (uvpVal + 0.3);
            nudPreQualVoltage.MinimumFloat = (uvpVal - 0.32);
            nudPreQualVoltage.ValueFloat = uvpVal + prequalVoltageVal;

            uvShdnVal = nVprtTh1.UVShdn;
            // The shutdown window is recomputed here as UVP ± 0.3.
            nudUnderVoltageShutdown.MaximumFloat = (uvpVal + 0.3);
            nudUnderVoltageShutdown.MinimumFloat = (uvpVal - 0.3);
            nudUnderVoltageShutdown.ValueFloat = uvShdnVal;

            // The current controls are rescaled on every visit because the scaling depends on
            // nRSense, which another page can change.
            odcpVal = (Math.Round(nIPrtTh1.ODCP / (nRSense / 100.0d) * 1000, 2));
            nudOverdischargeCurrSlow.MaximumFloat = Math.Round(50.8 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrSlow.MinimumFloat = Math.Round(-51.2 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrSlow.IncrementFloat = Math.Round(0.4 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrSlow.ValueFloat = odcpVal;

            odthVal = (Math.Round(nODSCTh.ODTH / (nRSense / 100.0d) * 1000, 2));
            nudOverdischargeCurrFast.MaximumFloat = 0.0d;
            nudOverdischargeCurrFast.MinimumFloat = Math.Round(-77.5 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrFast.IncrementFloat = Math.Round(2.5 / (nRSense / 100.0d) * 1000, 2);
            nudOverdischargeCurrFast.ValueFloat = odthVal;

            scthVal = (Math.Round(nODSCTh.SCTH / (nRSense / 100.0d) * 1000, 2));
            nudShortCircuitCurrent.MaximumFloat = 0.0d;
            nudShortCircuitCurrent.MinimumFloat = Math.Round(-155.0d / (nRSense / 100.0d) * 1000, 2);
            nudShortCircuitCurrent.IncrementFloat = Math.Round(5.0d / (nRSense / 100.0d) * 1000, 2);
            nudShortCircuitCurrent.ValueFloat = scthVal;

            currDetVal = nProtMiscTh.CurrDet;
            nudFaultReleaseCurrent.ValueFloat = currDetVal;
            cbLoadRemovalDetection.Checked = nProtCfg.SCTest == 1;

            cbUVReadyBit.Checked = nProtCfg.UVRdy;
            cbEnDP.Checked = nNVCfg0.enDP;

            cbEnPreQual.Checked = nProtCfg.PreqEn;

            cboUVPTimer.SelectedIndex = nDelayCfg.UVPTimer;

            cboOverCurrTimer.SelectedIndex = nDelayCfg.OverCurrTimer;

            nudOverDishargeTimer.ValueFloat = nODSCCfg.OCDLY;
            nudShortCircuitTimer.Value = nODSCCfg.SCDLY;
        }

        // save new values
        private void ProcessDishargingConfigPage()
        {

            // The control objects in the GUI should always have valid data
            nProtCfg2.CEEn = cbEnIntSelfDischDetCfg.Checked;
            // SelectedIndex is stored as is, so a box with no selection would store −1.
            nTCurve.LeakFaultCfg = cboLeakFaultCfg.SelectedIndex;

            nProtCfg2.LeakCurrTh = cboLeakCurrThr.SelectedIndex;

            // The voltage thresholds come from the cached fields rather than the numeric controls,
            // so those fields must already hold the user's edits when this runs.
            nVEmpty.VE = emptyVoltageVal;

            nVprtTh1.UVP = uvpVal;

            nChgCfg.PreQualVolt = prequalVoltageVal;

            nVprtTh1.UVShdn = uvShdnVal;

            nVprtTh1.UOCVP = uOCVPVal;

            // This reverses the display scaling: divide by 1000, then multiply by nRSense/100.
            // Example: 4000 with nRSense 500 gives 4 × 5 = 20, which matches the Setup example.
            nIPrtTh1.ODCP = (odcpVal / 1000) * ((double)nRSense / 100);

            nODSCTh.ODTH = (odthVal / 1000) * ((double)nRSense / 100);

            nODSCTh.SCTH = (scthVal / 1000) * ((double)nRSense / 100);

            nProtMiscTh.CurrDet = currDetVal;

            // Maps the checkbox back to the integer form that Setup tests, 1 for checked and 0 for
            // unchecked.
            nProtCfg.SCTest = cbLoadRemovalDetection.Checked ? 1 : 0;

            nProtCfg.UVRdy = cbUVReadyBit.Checked;

            nNVCfg0.enDP = cbEnDP.Checked;

            nProtCfg.PreqEn = cbEnPreQual.Checked;

            nDelayCfg.UVPTimer = cboUVPTimer.SelectedIndex;

            nDelayCfg.OverCurrTimer = cboOverCurrTimer.SelectedIndex;

            nODSCCfg.OCDLY = nudOverDishargeTimer.ValueFloat;
            nODSCCfg.SCDLY = nudShortCircuitTimer.Value;

            // Every register this page touches, twelve in all, is compiled into its Changed slot,
            // including those the user did not edit.
            Changed[nProtCfg2Address] = nProtCfg2.Compile();
            Changed[nTcurveAddress] = nTCurve.Compile();
            Changed[nIPrtTh1Address] = nIPrtTh1.Compile();
            Changed[nVEmptyAddress] = nVEmpty.Compile();
            Changed[nVprtTh1Address] = nVprtTh1.Compile();
            Changed[nNVCfg0Address] = nNVCfg0.Compile();
            Changed[nODSCThAddress] = nODSCTh.Compile();
            Changed[nProtMiscThAddress] = nProtMiscTh.Compile();
            Changed[nDelayCfgAddress] = nDelayCfg.Compile();
            Changed[nODSCCfgAddress] = nODSCCfg.Compile();
            Changed[nProtCfgAddress] = nProtCfg.Compile();
            Changed[nChgCfgAddress] = nChgCfg.Compile();
        }

        //
        // The following methods are handlers for the Additional Configuration init, update, and proccess routines
        //

        private void SetupAdditionalConfigPage()
        {
            // initialize converters with they start values from the chip
            nHibCfg.Initialize(Starting[nHibCfgAddress]);

            // This page re-initializes nProtCfg, nDelayCfg, nProtCfg2 and nNVCfg0 from Starting,
            // which discards any edits the discharging page made to those converters but had not
            // yet compiled.
            nProtCfg.Initialize(Starting[nProtCfgAddress]);
            nDelayCfg.Initialize(Starting[nDelayCfgAddress]);
            nBattStatus.Initialize(Starting[nBattStatusAddress]);
            nConfig.Initialize(Starting[nConfigAddress]);
            nNVCfg1.Initialize(Starting[nNVCfg1Address]);
            nProtCfg2.Initialize(Starting[nProtCfg2Address]);
            nNVCfg0.Initialize(Starting[nNVCfg0Address]);

            cbEnPermFailFault.Checked = nProtCfg.PFEn;

            cbEnFETFailDetection.Checked = nProtCfg.FetPFEn;

            cboPermFailTimer.SelectedIndex = nDelayCfg.permFailTimer;
            // The status box is inverted: it is checked when PermFail is false, and
            // ProcessAdditionalConfigPage inverts it back.
            cbPermFailStatus.Checked = !nBattStatus.PermFail;

            cbEnFETbsOObyALRT.Checked = nProtCfg.OvrdEn;
            cbEnFETsOObyI2C1W.Checked = nProtCfg.CmOvrdEn;

            cbEnProtectorChecksum.Checked = nNVCfg1.enProtChksm;

            // The two hibernate radio buttons mirror EnHib, so exactly one of them is checked.
            rbDisHib.Checked = !nHibCfg.EnHib;
            rbEnHib.Checked = nHibCfg.EnHib;

            cboHibScalar.SelectedIndex = nHibCfg.HibScalar;
            // Ship and deep-ship radio buttons are likewise set from the single DeepShpEn bit.
            rbEnShip.Checked = !nProtCfg.DeepShpEn;

            rbEnDeepShip.Checked = nProtCfg.DeepShpEn;

            cbBatteryOut.Checked = nConfig.COMMSH;
            cbPushbuttonWakeup.Checked = nConfig.PBen;

            // If battery-out or push-button wakeup is set, enCfg is forced on. Nothing on this
            // page ever clears it.
            if (cbBatteryOut.Checked | cbPushbuttonWakeup.Checked)
            {
                nNVCfg0.enCfg = true;
            }
        }

        /// <summary>
        /// Mirrors the Setup control mapping without re-initializing converters, so it shows the
        /// edits made on other pages.
        /// </summary>
        private void UpdateAdditionalConfigPage()
        {
            // update controls to new values
            cbEnPermFailFault.Checked = nProtCfg.PFEn;

            cbEnFETFailDetection.Checked = nProtCfg.FetPFEn;

            cboPermFailTimer.SelectedIndex = nDelayCfg.permFailTimer;
            cbPermFailStatus.Checked = !nBattStatus.PermFail;

            cbEnFETbsOObyALRT.Checked = nProtCfg.OvrdEn;
            cbEnFETsOObyI2C1W.Checked = nProtCfg.CmOvrdEn;

            cbEnProtectorChecksum.Checked = nNVCfg1.enProtChksm;

            rbDisHib.Checked = !nHibCfg.EnHib;
            rbEnHib.Checked = nHibCfg.EnHib;

            cboHibScalar.SelectedIndex = nHibCfg.HibScalar;
            rbEnShip.Checked = !nProtCfg.DeepShpEn;

            rbEnDeepShip.Checked = nProtCfg.DeepShpEn;

            cbBatteryOut.Checked = nConfig.COMMSH;
            cbPushbuttonWakeup.Checked = nConfig.PBen;

            if (cbBatteryOut.Checked | cbPushbuttonWakeup.Checked)
            {
                nNVCfg0.enCfg = true;
            }
        }

        private void ProcessAdditionalConfigPage()
        {
            // The control objects in the GUI should always have valid data
            nProtCfg.PFEn = cbEnPermFailFault.Checked;
            nProtCfg.FetPFEn = cbEnFETFailDetection.Checked;
            nDelayCfg.permFailTimer = cboPermFailTimer.SelectedIndex;
            // The checkbox is inverted again, so a checked status box stores PermFail = false.
            nBattStatus.PermFail = !cbPermFailStatus.Checked;

            nProtCfg.OvrdEn = cbEnFETbsOObyALRT.Checked;
            nProtCfg.CmOvrdEn = cbEnFETsOObyI2C1W.Checked;
            nNVCfg1.enProtChksm = cbEnProtectorChecksum.Checked;
            int tmpi = nProtCfg2.CheckSum;

            // Only rbEnHib is read. The disable button is taken as the other state of the pair.
            nHibCfg.EnHib = rbEnHib.Checked;

            nHibCfg.HibScalar = cboHibScalar.SelectedIndex;

            // Deep-ship is stored from rbEnDeepShip alone. rbEnShip stands for DeepShpEn being
            // false.
            nProtCfg.DeepShpEn = rbEnDeepShip.Checked;

            nConfig.COMMSH = cbBatteryOut.Checked;
            nConfig.PBen = cbPushbuttonWakeup.Checked;

            if (cbBatteryOut.Checked | cbPushbuttonWakeup.Checked)
            {
                nNVCfg0.enCfg = true;
            }

            // Seven registers are compiled here. nProtCfg2 is not among them, so the discharging
            // page's compile is its only write to Changed.
            Changed[nDelayCfgAddress] = nDelayCfg.Compile();
            Changed[nHibCfgAddress] = nHibCfg.Compile();
            Changed[nProtCfgAddress] = nProtCfg.Compile();
            Changed[nConfigAddress] = nConfig.Compile();
            Changed[nBattStatusAddress] = nBattStatus.Compile();
            Changed[nNVCfg1Address] = nNVCfg1.Compile();
            Changed[nNVCfg0Address] = nNVCfg0.Compile();
        }

        //
        // The following methods are handlers for the alert page init, update, and proccess routines
        //

        private void SetupAlertPage()
        {
            // These hold the IMAX and IMIN thresholds after they are converted into the units the
            // controls display.
            double NewIMax = 0;
            double NewIMin = 0;

            nMiscCfg.Initialize(Starting[nMiscCfgAddress]);
            // With enCfg clear, the Config register comes from Alternate rather than from the
            // chip's Starting value.
            if (nNVCfg0.enCfg)
            {
                nConfig.Initialize(Starting[nConfigAddress]);
            }
            else
            {
                nConfig.Initialize(Alternate.Config);
            }

            // enAT chooses whether all four alert thresholds come from Starting or from the
            // Alternate defaults. ProcessAlertPage sets enAT from the same comparison with
            // Alternate.
            if (nNVCfg1.enAT)
            {
                nVAlrtTh.Initialize(Starting[nVAlrtThAddress]);
                nTAlrtTh.Initialize(Starting[nTAlrtThAddress]);
                nSAlrtTh.Initialize(Starting[nSAlrtThAddress]);
                nIAlrtTh.Initialize(Starting[nIAlrtThAddress]);
            }
            else
            {
                nVAlrtTh.Initialize(Alternate.VAlrtTh);
                nTAlrtTh.Initialize(Alternate.TAlrtTh);
                nSAlrtTh.Initialize(Alternate.SAlrtTh);
                nIAlrtTh.Initialize(Alternate.IAlrtTh);
            }

            cbEnableProtectionAlert.Checked = nConfig.ProtAlrtEn;

            EnableAlertsCheckBox.Checked = nConfig.Aen;

            EnableSOCChangeAlertsCheckBox.Checked = nConfig.dSOCen;

            EnableTemperatureAlertsCheckBox.Checked = nConfig.TAlrtEn;
            // The temperature-alert box can be changed only while general alerts are enabled.
            // ControlTemperatureAlerts keeps this rule when the alert box changes.
            EnableTemperatureAlertsCheckBox.Enabled = EnableAlertsCheckBox.Checked;

            VALRTStickyCheckBox.Checked = nConfig.VS;

            TALRTStickyCheckBox.Checked = nConfig.TS;

            SALRTStickyCheckBox.Checked = nConfig.SS;

            VMAXThresholdBox.ValueFloat = nVAlrtTh.VMAX;

            VMINThresholdBox.ValueFloat = nVAlrtTh.VMIN;

            TMAXThresholdBox.Value = nTAlrtTh.TMAX;

            TMINThresholdBox.Value = nTAlrtTh.TMIN;


            SMAXThresholdBox.Value = nSAlrtTh.SMAX;

            SMINThresholdBox.Value = nSAlrtTh.SMIN;


            // The current-alert limits scale with 1000/nRSense. Example: nRSense 500 gives a
            // factor of 2, so max 10.16, min −10.24 and step 0.08.
            IMAXThresholdBox.MaximumFloat = 5.08 * (1000 / nRSense);
            IMAXThresholdBox.MinimumFloat = -5.12 * (1000 / nRSense);
            IMAXThresholdBox.IncrementFloat = 0.04 * (1000 / nRSense);

            // The converter's IMAX is divided by nRSense/100000 for display. Example: nRSense 500
            // gives a divisor of 0.005, so 0.02 shows as 4.
            NewIMax = nIAlrtTh.IMAX / (nRSense / 100000d);
            IMAXThresholdBox.ValueFloat = NewIMax;

            IMINThresholdBox.MaximumFloat = 5.08 * (1000 / nRSense);
            IMINThresholdBox.MinimumFloat = -5.12 * (1000 / nRSense);
            IMINThresholdBox.IncrementFloat = 0.04 * (1000 / nRSense);

            NewIMin = nIAlrtTh.IMIN / (nRSense / 100000d);
            IMINThresholdBox.ValueFloat = NewIMin;
            cboSACFG.SelectedIndex = nMiscCfg.SACFG;
        }

        private void UpdateAlertPage()
        {
            // Once the limits have changed with nRSense, the shown value is snapped to the nearest
            // multiple of the new step and then clamped into the new range. Example: step 0.08 and
            // value 1.05 give 13.125, which rounds to 13, so 1.04.
            IMAXThresholdBox.MaximumFloat = 5.08 * (1000 / nRSense);
            IMAXThresholdBox.MinimumFloat = -5.12 * (1000 / nRSense);
            IMAXThresholdBox.IncrementFloat = 0.04 * (1000 / nRSense);
            IMAXThresholdBox.ValueFloat = Math.Round(IMAXThresholdBox.ValueFloat / IMAXThresholdBox.IncrementFloat, 0) * IMAXThresholdBox.IncrementFloat;
            if (IMAXThresholdBox.ValueFloat > IMAXThresholdBox.MaximumFloat) IMAXThresholdBox.ValueFloat = IMAXThresholdBox.MaximumFloat;
            if (IMAXThresholdBox.ValueFloat < IMAXThresholdBox.MinimumFloat) IMAXThresholdBox.ValueFloat = IMAXThresholdBox.MinimumFloat;

            IMINThresholdBox.MaximumFloat = 5.08 * (1000 / nRSense);
            IMINThresholdBox.MinimumFloat = -5.12 * (1000 / nRSense);
            IMINThresholdBox.IncrementFloat = 0.04 * (1000 / nRSense);
            IMINThresholdBox.ValueFloat = Math.Round(IMINThresholdBox.ValueFloat / IMINThresholdBox.IncrementFloat, 0) * IMINThresholdBox.IncrementFloat;
            if (IMINThresholdBox.ValueFloat > IMINThresholdBox.MaximumFloat) IMINThresholdBox.ValueFloat = IMINThresholdBox.MaximumFloat;
            if (IMINThresholdBox.ValueFloat < IMINThresholdBox.MinimumFloat) IMINThresholdBox.ValueFloat = IMINThresholdBox.MinimumFloat;

            cboSACFG.SelectedIndex = nMiscCfg.SACFG;
        }

        /// <summary>
        /// Thresholds are written only while alerts are enabled. Otherwise their Changed slots are
        /// set to −1 in place of a compiled value.
        /// </summary>
        private void ProcessAlertPage()
        {

            if (EnableAlertsCheckBox.Checked)
            {
                nConfig.Aen = true;
                nVAlrtTh.VMAX = VMAXThresholdBox.ValueFloat;
                nVAlrtTh.VMIN = VMINThresholdBox.ValueFloat;
                nTAlrtTh.TMAX = TMAXThresholdBox.Value;
                nTAlrtTh.TMIN = TMINThresholdBox.Value;

                nSAlrtTh.SMAX = SMAXThresholdBox.Value;
                nSAlrtTh.SMIN = SMINThresholdBox.Value;


                // This reverses the display scaling by multiplying by nRSense/100000. Example: 4
                // with nRSense 500 gives 0.02.
                nIAlrtTh.IMAX = (IMAXThresholdBox.ValueFloat * (nRSense / 100000.0d));
                nIAlrtTh.IMIN = (IMINThresholdBox.ValueFloat * (nRSense / 100000.0d));

                Changed[nVAlrtThAddress] = nVAlrtTh.Compile();
                Changed[nIAlrtThAddress] = nIAlrtTh.Compile();
                Changed[nSAlrtThAddress] = nSAlrtTh.Compile();
                Changed[nTAlrtThAddress] = nTAlrtTh.Compile();

                // If all four compiled thresholds equal the Alternate defaults, enAT is cleared.
                // Any difference sets enAT.
                if (Changed[nVAlrtThAddress] == Alternate.VAlrtTh & Changed[nTAlrtThAddress] == Alternate.TAlrtTh & Changed[nIAlrtThAddress] == Alternate.IAlrtTh & Changed[nSAlrtThAddress] == Alternate.SAlrtTh)
                {
                    nNVCfg1.enAT = false;
                }
                else
                {
                    nNVCfg1.enAT = true;
                }
            }
            else
            {
                nConfig.Aen = false;
                nNVCfg1.enAT = false;
                Changed[nVAlrtThAddress] = -1;
                Changed[nIAlrtThAddress] = -1;
                Changed[nSAlrtThAddress] = -1;
                Changed[nTAlrtThAddress] = -1;
            }

            // If any of these boxes is checked, enCfg is forced on. As on the additional page, it
            // is never cleared here.
            if (EnableAlertsCheckBox.Checked | EnableTemperatureAlertsCheckBox.Checked | EnableSOCChangeAlertsCheckBox.Checked | SALRTStickyCheckBox.Checked | VALRTStickyCheckBox.Checked | TALRTStickyCheckBox.Checked)
            {
                nNVCfg0.enCfg = true;
            }

            nMiscCfg.SACFG = cboSACFG.SelectedIndex;
            nConfig.ProtAlrtEn = cbEnableProtectionAlert.Checked;
            // if we had a protection alert, we want to turn on alerts always
            if (cbEnableProtectionAlert.Checked)
            {
                // This must run after the branch above, because it turns Aen back on when
                // protection alerts are enabled, even if general alerts were unchecked.
                nConfig.Aen = true;
            }
            // always set sticky and enable bits
            nConfig.SS = SALRTStickyCheckBox.Checked;
            nConfig.VS = VALRTStickyCheckBox.Checked;
            nConfig.TS = TALRTStickyCheckBox.Checked;
            nConfig.TAlrtEn = EnableTemperatureAlertsCheckBox.Checked;
            nConfig.dSOCen = EnableSOCChangeAlertsCheckBox.Checked;

            // Config and MiscCfg are compiled last so that the Aen, sticky and enable bits set
            // above are included.
            Changed[nConfigAddress] = nConfig.Compile();
            Changed[nMiscCfgAddress] = nMiscCfg.Compile();
        }

        /// <summary>
        /// Event handler that keeps the temperature-alert box enabled only while the general alert
        /// box is checked.
        /// </summary>
        private void ControlTemperatureAlerts(object sender, EventArgs e)
        {
            EnableTemperatureAlertsCheckBox.Enabled = EnableAlertsCheckBox.Checked;
        }

        //
        // The following methods are handlers for the logging page init, update, and proccess routines
        //
        private void SetupLoggingPage()
        {
            // intialize chip comm values
            nNVCfg0.Initialize(Starting[nNVCfg0Address]);
            // nNVCfg0 is re-initialized from Starting here, so Age-forecasting is shown from the
            // chip's value and not from unprocessed edits on other pages.
            EnableAgeForecastingCheckBox.Checked = nNVCfg0.enAF;

            // nAgeFcCfg is loaded from 0 rather than from Starting, so the dead-target ratio and
            // cycle-start boxes show what that zero value decodes to.
            nAgeFcCfg.Initialize(0);

            nNVCfg2.Initialize(Starting[nNVCfg2Address]);
            DeadTargetRatioBox.ValueFloat = nAgeFcCfg.DeadTargetRatio;
            CycleStartBox.ValueFloat = nAgeFcCfg.CycleStart;

            cboFibScl.SelectedIndex = nNVCfg2.FibScl;

            cboFibMax.Items.Clear();
            // The FibMax choices come from the fibMaxValues row selected by FibScl, with eight
            // columns. The list is cleared and refilled so that it matches the current scale.
            for (int cnt = 0; cnt < 8; cnt++)
            {
                cboFibMax.Items.Add(fibMaxValues[nNVCfg2.FibScl, cnt].ToString());
            }
            // FibMax must be 0 to 7 to fit the eight items just added.
            cboFibMax.SelectedIndex = nNVCfg2.FibMax;

            EnableFullCapRepLoggingCheckBox.Checked = nNVCfg2.enFC;

            EnableIMaxMinLoggingCheckBox.Checked = nNVCfg2.enMMC;

            EnableVMaxMinLoggingCheckBox.Checked = nNVCfg2.enMMV;

            EnableTMaxMinLoggingCheckBox.Checked = nNVCfg2.enMMT;

            EnableTimeLoggingCheckBox.Checked = nNVCfg2.enT;

            // While age forecasting is enabled, voltage/temperature and fault logging are disabled
            // and unchecked. Otherwise they are enabled and show the chip's enVT and enFL bits.
            if (EnableAgeForecastingCheckBox.Checked)
            {
                EnableVoltTempLoggingCheckBox.Enabled = false;
                EnableVoltTempLoggingCheckBox.Checked = false;
                EnableFaultLoggingCheckBox.Enabled = false;
                EnableFaultLoggingCheckBox.Checked = false;
            }
            else
            {
                EnableVoltTempLoggingCheckBox.Enabled = true;
                EnableVoltTempLoggingCheckBox.Checked = nNVCfg2.enVT;
                EnableFaultLoggingCheckBox.Enabled = true;
                EnableFaultLoggingCheckBox.Checked = nNVCfg2.enFL;
            }
        }

        private void UpdateLoggingPage()
        {

        }
    }
}
