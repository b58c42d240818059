using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
namespace MAX17320
{
    public partial class ConfigWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Moves the logging page's choices into nNVCfg0 and nNVCfg2 and stores both compiled words
        /// in Changed.
        /// </summary>
        private void ProcessLoggingPage()
        {
            nNVCfg0.enAF = EnableAgeForecastingCheckBox.Checked;
            Changed[nNVCfg0Address] = nNVCfg0.Compile();
            // The forecasting targets are read from the boxes only while age forecasting is on;
            // with it off, nAgeFcCfg keeps its earlier values.
            if (nNVCfg0.enAF)
            {
                nAgeFcCfg.DeadTargetRatio = DeadTargetRatioBox.ValueFloat;
                nAgeFcCfg.CycleStart = CycleStartBox.ValueFloat;
            }
            else
            {
            }

            nNVCfg2.enFC = EnableFullCapRepLoggingCheckBox.Checked;
            nNVCfg2.enMMC = EnableIMaxMinLoggingCheckBox.Checked;
            nNVCfg2.enMMV = EnableVMaxMinLoggingCheckBox.Checked;
            nNVCfg2.enMMT = EnableTMaxMinLoggingCheckBox.Checked;
            nNVCfg2.enT = EnableTimeLoggingCheckBox.Checked;
            nNVCfg2.enVT = EnableVoltTempLoggingCheckBox.Checked;
            nNVCfg2.enFL = EnableFaultLoggingCheckBox.Checked;
            // The list positions are stored as the field values, so the combo boxes' item order
            // must follow the field encoding.
            nNVCfg2.FibScl = cboFibScl.SelectedIndex;
            nNVCfg2.FibMax = cboFibMax.SelectedIndex;
            Changed[nNVCfg2Address] = nNVCfg2.Compile();
        }
        /// <summary>
        /// Age forecasting excludes volt-temp and fault logging, so turning it on clears and locks
        /// both boxes. Turning it off restores them from nNVCfg2, which holds the values last
        /// processed rather than what the boxes showed before.
        /// </summary>
        private void EnableAgeForecastingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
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
        private void SetupDS2438Page()
        {
        }
        /// <summary>
        /// Shows the DS2438 page one byte per box, taking DSMemory over the template, and hooks the
        /// focus handlers.
        /// </summary>
        private void UpdateDS2438Page()
        {
            int a = 0;
            int[] Preview = new int[arraysize];
            // The DS2438 enable is forced off while SBS, age forecasting or ODSC is on.
            if (nNVCfg0.enSBS | nNVCfg0.enAF | nNVCfg1.enODSC)
            {
                DSEnableCheckBox.Checked = false;
                DSEnableCheckBox.Enabled = false;
            }
            else
            {
                DSEnableCheckBox.Checked = nNVCfg1.enDS;
                DSEnableCheckBox.Enabled = true;
            }
            DS2438Label.Visible = true;
            DS2438ColorBox.Visible = true;
            ICAModeComboBox.SelectedIndex = nSBSCfg.ICAMd;
            a = 0;
            var loopTo = arraysize - 1;
            // Preview takes the earlier DS2438 edit where DSMemory holds one (-1 means none), and
            // the template word otherwise.
            for (; a <= loopTo; a++)
            {
                if (DSMemory[a] == -1)
                {
                    Preview[a] = Starting[a];
                }
                else
                {
                    Preview[a] = DSMemory[a];
                }
            }

            // ProtCfg2
            DSTempData[0] = Preview[nProtCfg2Address] & 255;
            // Even DSTempData slots take a word's low byte and odd slots its high byte, so 0x1234
            // gives 0x34 then 0x12.
            DSTempData[1] = (Preview[nProtCfg2Address] >> 8) & 255;

            // VAlrtTh
            DSTempData[2] = Preview[nVAlrtThAddress] & 255;
            DSTempData[3] = (Preview[nVAlrtThAddress] >> 8) & 255;

            // TAlrtTh
            DSTempData[4] = Preview[nTAlrtThAddress] & 255;
            DSTempData[5] = (Preview[nTAlrtThAddress] >> 8) & 255;

            // IAlrtTh
            DSTempData[6] = Preview[nIAlrtThAddress] & 255;
            DSTempData[7] = (Preview[nIAlrtThAddress] >> 8) & 255;

            // SAlrtTh
            DSTempData[8] = Preview[nSAlrtThAddress] & 255;
            DSTempData[9] = (Preview[nSAlrtThAddress] >> 8) & 255;

            // VPrtTh1
            DSTempData[10] = Preview[nVprtTh1Address] & 255;
            DSTempData[11] = (Preview[nVprtTh1Address] >> 8) & 255;

            // TPrtTh1
            DSTempData[12] = Preview[nTPrtTh1Address] & 255;
            DSTempData[13] = (Preview[nTPrtTh1Address] >> 8) & 255;

            // TPrtTh3
            DSTempData[14] = Preview[nTPrtTh3Address] & 255;
            DSTempData[15] = (Preview[nTPrtTh3Address] >> 8) & 255;

            // IPrtTh1
            DSTempData[16] = Preview[nIPrtTh1Address] & 255;
            DSTempData[17] = (Preview[nIPrtTh1Address] >> 8) & 255;

            // BalTh
            DSTempData[18] = Preview[nBalThAddress] & 255;
            DSTempData[19] = (Preview[nBalThAddress] >> 8) & 255;

            // TPrtTh2
            DSTempData[20] = Preview[nTPrtTh2Address] & 255;
            DSTempData[21] = (Preview[nTPrtTh2Address] >> 8) & 255;

            // ProtMiscTh
            DSTempData[22] = Preview[nProtMiscThAddress] & 255;
            DSTempData[23] = (Preview[nProtMiscThAddress] >> 8) & 255;

            // ProtCfg
            DSTempData[24] = Preview[nProtCfgAddress] & 255;
            DSTempData[25] = (Preview[nProtCfgAddress] >> 8) & 255;

            // JEITACfg
            DSTempData[26] = Preview[nJEITACAddress] & 255;
            DSTempData[27] = (Preview[nJEITACAddress] >> 8) & 255;

            DSTempData[28] = Preview[91] & 255;
            DSTempData[29] = (Preview[91] >> 8) & 255;

            // DelayCfg
            DSTempData[30] = Preview[nDelayCfgAddress] & 255;
            DSTempData[31] = (Preview[nDelayCfgAddress] >> 8) & 255;

            // ODSCTh
            DSTempData[nQRTable00Address] = Preview[nODSCThAddress] & 255;
            DSTempData[33] = (Preview[nODSCThAddress] >> 8) & 255;



            // The boxes follow DSBoxNames, which lists them in DSTempData order, so DSBox00 and
            // DSBox07 show ProtCfg2's low and high bytes.
            DSBox00.Text = DSTempData[0].ToString("X2");
            DSBox07.Text = DSTempData[1].ToString("X2");

            DSBox30.Text = DSTempData[2].ToString("X2");
            DSBox31.Text = DSTempData[3].ToString("X2");

            DSBox32.Text = DSTempData[4].ToString("X2");
            DSBox33.Text = DSTempData[5].ToString("X2");

            DSBox34.Text = DSTempData[6].ToString("X2");
            DSBox35.Text = DSTempData[7].ToString("X2");

            DSBox36.Text = DSTempData[8].ToString("X2");
            DSBox37.Text = DSTempData[9].ToString("X2");

            DSBox40.Text = DSTempData[10].ToString("X2");
            DSBox41.Text = DSTempData[11].ToString("X2");

            DSBox42.Text = DSTempData[12].ToString("X2");
            DSBox43.Text = DSTempData[13].ToString("X2");

            DSBox44.Text = DSTempData[14].ToString("X2");
            DSBox45.Text = DSTempData[15].ToString("X2");

            DSBox46.Text = DSTempData[16].ToString("X2");
            DSBox47.Text = DSTempData[17].ToString("X2");

            DSBox50.Text = DSTempData[18].ToString("X2");
            DSBox51.Text = DSTempData[19].ToString("X2");

            DSBox52.Text = DSTempData[20].ToString("X2");
            DSBox53.Text = DSTempData[21].ToString("X2");

            DSBox54.Text = DSTempData[22].ToString("X2");
            DSBox55.Text = DSTempData[23].ToString("X2");

            DSBox56.Text = DSTempData[24].ToString("X2");
            DSBox57.Text = DSTempData[25].ToString("X2");

            DSBox60.Text = DSTempData[26].ToString("X2");
            DSBox61.Text = DSTempData[27].ToString("X2");

            DSBox66.Text = DSTempData[28].ToString("X2");
            DSBox67.Text = DSTempData[29].ToString("X2");

            DSBox70.Text = DSTempData[30].ToString("X2");
            DSBox71.Text = DSTempData[31].ToString("X2");

            DSBox72.Text = DSTempData[nQRTable00Address].ToString("X2");
            DSBox73.Text = DSTempData[33].ToString("X2");
            a = 0;
            // Each handler is removed before it is added, so repeated visits don't stack handlers.
            // The 34 boxes match the 34 DSTempData slots.
            while (!(a > 33))
            {
                DSBox[a].GotFocus -= DSBox_Enter;
                DSBox[a].LostFocus -= DSBox_Leave;
                DSBox[a].GotFocus += DSBox_Enter;
                DSBox[a].LostFocus += DSBox_Leave;
                a = checked(a + 1);
            }
        }
        /// <summary>
        /// Stores the DS2438 choices and rebuilds DSMemory's words from the byte boxes.
        /// </summary>
        private void ProcessDS2438Page()
        {
            int a = 0;
            nNVCfg1.enDS = DSEnableCheckBox.Checked;
            // DS2438 mode turns enRFVSH off; with DS off, enRFVSH is left as it was.
            if (nNVCfg1.enDS == true)
                nNVCfg1.enRFVSH = false;
            nSBSCfg.ICAMd = ICAModeComboBox.SelectedIndex;
            Changed[nSBSCfgAddress] = nSBSCfg.Compile();
            Changed[nNVCfg1Address] = nNVCfg1.Compile();
            // Each word is the high byte shifted up plus the low byte, the inverse of the split in
            // UpdateDS2438Page: 0x12 and 0x34 give 0x1234.
            DSMemory[nProtCfg2Address] = (DSTempData[1] << 8) + DSTempData[0];
            DSMemory[nVAlrtThAddress] = (DSTempData[3] << 8) + DSTempData[2];
            DSMemory[nTAlrtThAddress] = (DSTempData[5] << 8) + DSTempData[4];
            DSMemory[nIAlrtThAddress] = (DSTempData[7] << 8) + DSTempData[6];
            DSMemory[nSAlrtThAddress] = (DSTempData[9] << 8) + DSTempData[8];
            DSMemory[nVprtTh1Address] = (DSTempData[11] << 8) + DSTempData[10];
            DSMemory[nTPrtTh1Address] = (DSTempData[13] << 8) + DSTempData[12];
            DSMemory[nTPrtTh3Address] = (DSTempData[15] << 8) + DSTempData[14];
            DSMemory[nIPrtTh1Address] = (DSTempData[17] << 8) + DSTempData[16];
            DSMemory[nBalThAddress] = (DSTempData[19] << 8) + DSTempData[18];
            DSMemory[nTPrtTh2Address] = (DSTempData[21] << 8) + DSTempData[20];
            DSMemory[nProtMiscThAddress] = (DSTempData[23] << 8) + DSTempData[22];
            DSMemory[nProtCfgAddress] = (DSTempData[25] << 8) + DSTempData[24];
            DSMemory[nJEITACAddress] = (DSTempData[27] << 8) + DSTempData[26];
            DSMemory[91] = (DSTempData[29] << 8) + DSTempData[28];
            DSMemory[nDelayCfgAddress] = (DSTempData[31] << 8) + DSTempData[30];
            DSMemory[nODSCThAddress] = (DSTempData[33] << 8) + DSTempData[nQRTable00Address];
            a = 0;
            var loopTo = arraysize - 1;
            // Words equal to the template go back to -1, so only real edits count as DS2438
            // changes; the memory and status pages treat -1 as no edit.
            for (; a <= loopTo; a++)
            {
                if (DSMemory[a] == Starting[a])
                    DSMemory[a] = -1;
            }
        }
        private void DSBox_Enter(object sender, EventArgs e)
        {
            LastBoxValue = ((TextBox)sender).Text;
        }
        /// <summary>
        /// Accepts a hex byte clamped to 00..FF. Text that doesn't parse puts back the value the
        /// box held on entry.
        /// </summary>
        private void DSBox_Leave(object sender, EventArgs e)
        {
            int a;
            int c;
            try
            {
                // Base-16 conversion reads eight hex digits as two's complement, so "FFFFFFFF" is
                // -1 and clamps to 0, while "1FF" clamps to 255 and shows "FF".
                a = Convert.ToInt32(((TextBox)sender).Text, 16);
                if (a < 0)
                    a = 0;
                if (a > 255)
                    a = 255;
            }
            catch (Exception ex)
            {
                ((TextBox)sender).Text = LastBoxValue;
                return;
            }

            c = 0;
            // The box is found by Name among the 34, and its position is the DSTempData slot it
            // edits.
            while (!(c > 33))
            {
                if (DSBox[c].Name == ((TextBox)sender).Name)
                {
                    DSTempData[c] = a;
                }
                c = checked(c + 1);
            }
            ((TextBox)sender).Text = a.ToString("X2");
        }
        private void SetupMemoryPage()
        {
        }
        /// <summary>
        /// Builds every word from its highest-priority source, drops words left at their Alternate
        /// defaults, sets the checksum, and locks boxes by the NV config bits.
        /// </summary>
        private void UpdateMemoryPage()
        {
            int a = 0;
            a = 0;
            var loopTo = arraysize - 1;
            for (; a <= loopTo; a++)
            {
                // Changed entries equal to the template are dropped first so they don't count as
                // edits below.
                if (Changed[a] == Starting[a])
                    Changed[a] = -1;
            }
            a = 0;
            var loopTo1 = arraysize - 1;
            for (; a <= loopTo1; a++)
            {
                // Priority per word: page edits (Changed), then DS2438 edits, then direct memory
                // edits (General), then the template. The status page colours words in the same
                // order.
                if (!(Changed[a] == -1))
                {
                    UserMemory[a] = Changed[a];
                }
                else if (!(DSMemory[a] == -1))
                {
                    UserMemory[a] = DSMemory[a];
                }
                else if (!(General[a] == -1))
                {
                    UserMemory[a] = General[a];
                }
                else
                {
                    UserMemory[a] = Starting[a];
                }
            }
            // A word left at its Alternate default is not kept: its enable bit is cleared and the
            // word falls back to the template.
            if (UserMemory[nFilterCfgAddress] == Alternate.FilterCfg)
            {
                nNVCfg0.enFCfg = false;
                UserMemory[nFilterCfgAddress] = Starting[nFilterCfgAddress];
                Changed[nFilterCfgAddress] = -1;
            }
            if (UserMemory[nVEmptyAddress] == Alternate.VEmpty)
            {
                nNVCfg0.enVE = false;
                UserMemory[nVEmptyAddress] = Starting[nVEmptyAddress];
                Changed[nVEmptyAddress] = -1;
            }
            if (UserMemory[nConfigAddress] == Alternate.Config)
            {
                nNVCfg0.enCfg = false;
                UserMemory[nConfigAddress] = Starting[nConfigAddress];
                Changed[nConfigAddress] = -1;
            }
            if (UserMemory[nMiscCfgAddress] == Alternate.MiscCfg)
            {
                nNVCfg0.enMC = false;
                UserMemory[nMiscCfgAddress] = Starting[nMiscCfgAddress];
                Changed[nMiscCfgAddress] = -1;
            }
            if (UserMemory[nLearnCfgAddress] == Alternate.LearnCfg)
            {
                nNVCfg0.enLCfg = false;
                UserMemory[nLearnCfgAddress] = Starting[nLearnCfgAddress];
                Changed[nLearnCfgAddress] = -1;
            }
            if (UserMemory[nRelaxCfgAddress] == Alternate.RelaxCfg)
            {
                nNVCfg0.enRCfg = false;
                UserMemory[nRelaxCfgAddress] = Starting[nRelaxCfgAddress];
                Changed[nRelaxCfgAddress] = -1;
            }
            // The four alert thresholds share enAT, so it is cleared only when all four sit at
            // their defaults.
            if (UserMemory[nVAlrtThAddress] == Alternate.VAlrtTh & UserMemory[nTAlrtThAddress] == Alternate.TAlrtTh & UserMemory[nIAlrtThAddress] == Alternate.IAlrtTh & UserMemory[nSAlrtThAddress] == Alternate.SAlrtTh)
            {
                nNVCfg1.enAT = false;
                UserMemory[nVAlrtThAddress] = Starting[nVAlrtThAddress];
                UserMemory[nTAlrtThAddress] = Starting[nTAlrtThAddress];
                UserMemory[nIAlrtThAddress] = Starting[nIAlrtThAddress];
                UserMemory[nSAlrtThAddress] = Starting[nSAlrtThAddress];
                Changed[nVAlrtThAddress] = -1;
                Changed[nTAlrtThAddress] = -1;
                Changed[nIAlrtThAddress] = -1;
                Changed[nSAlrtThAddress] = -1;
            }
            if (UserMemory[nFullSOCThrAddress] == Alternate.FullSOCThr)
            {
                nNVCfg1.enFTh = false;
                UserMemory[nFullSOCThrAddress] = Starting[nFullSOCThrAddress];
                Changed[nFullSOCThrAddress] = -1;
            }
            // The NV config words are compiled again because the enable bits above may have
            // changed. They are then dropped to -1 if they match the template.
            Changed[nNVCfg0Address] = nNVCfg0.Compile();
            Changed[nNVCfg1Address] = nNVCfg1.Compile();
            Changed[nNVCfg2Address] = nNVCfg2.Compile();
            if (Changed[nNVCfg0Address] == Starting[nNVCfg0Address])
                Changed[nNVCfg0Address] = -1;
            if (Changed[nNVCfg1Address] == Starting[nNVCfg1Address])
                Changed[nNVCfg1Address] = -1;
            if (Changed[nNVCfg2Address] == Starting[nNVCfg2Address])
                Changed[nNVCfg2Address] = -1;
            a = nNVCfg0Address;
            // In this pass over the NV config words, DSMemory is not consulted; only Changed,
            // General and the template are.
            while (!(a > nNVCfg2Address))
            {
                if (!(Changed[a] == -1))
                {
                    UserMemory[a] = Changed[a];
                }
                else if (!(General[a] == -1))
                {
                    UserMemory[a] = General[a];
                }
                else
                {
                    UserMemory[a] = Starting[a];
                }
                a = checked(a + 1);
            }
            int Check, i, j, k;
            int checksum;
            Check = 0;
            // Sums NV indices 48..59, 64..67 and 80..94, that is addresses 0x1B0..0x1BB,
            // 0x1C0..0x1C3 and 0x1D0..0x1DE, since each index is address - 0x180.
            for (i = 432; i < 444; i++)
            {
                Check = Check + UserMemory[i - 384];
            }

            for (j = 448; j < 452; j++)
            {
                Check = Check + UserMemory[j - 384];
            }

            for (k = 464; k < 479; k++)
            {
                Check = Check + UserMemory[k - 384];
            }

            // Folds the sum's high byte into its low byte and negates, so the fold plus the
            // checksum is 0 mod 256. Check 0x1234 folds to 0x46 and gives 0xBA; bits above 15 are
            // not folded.
            checksum = (~((((Check & 0xFF00) >> 8) + Check) & 0xFF) + 1) & 0xFF;
            nProtCfg2.CheckSum = checksum;
            // The checksum word goes straight into UserMemory, overriding any other source for
            // that word.
            Changed[nProtCfg2Address] = nProtCfg2.Compile();
            UserMemory[nProtCfg2Address] = Changed[nProtCfg2Address];
            // A word's box is locked while the NV config bit covering it is set.
            MemBox[0].Enabled = !nNVCfg0.enX;
            MemBox[1].Enabled = !nNVCfg0.enX;
            MemBox[2].Enabled = !nNVCfg0.enX;
            MemBox[3].Enabled = !nNVCfg0.enX;
            MemBox[4].Enabled = !nNVCfg0.enX;
            MemBox[5].Enabled = !nNVCfg0.enX;
            MemBox[6].Enabled = !nNVCfg0.enX;
            MemBox[7].Enabled = !nNVCfg0.enX;
            MemBox[8].Enabled = !nNVCfg0.enX;
            MemBox[9].Enabled = !nNVCfg0.enX;
            MemBox[10].Enabled = !nNVCfg0.enX;
            MemBox[11].Enabled = !nNVCfg0.enX;
            MemBox[nIAlrtThAddress].Enabled = !nNVCfg1.enODSC;
            MemBox[nSAlrtThAddress].Enabled = !nNVCfg1.enODSC;
            MemBox[16].Enabled = !nNVCfg0.enOCV;
            MemBox[17].Enabled = !nNVCfg0.enOCV;
            MemBox[18].Enabled = !nNVCfg0.enOCV;
            MemBox[19].Enabled = !nNVCfg0.enOCV;
            MemBox[20].Enabled = !nNVCfg0.enOCV;
            MemBox[21].Enabled = !nNVCfg0.enOCV;
            MemBox[22].Enabled = !nNVCfg0.enOCV;
            MemBox[23].Enabled = !nNVCfg0.enOCV;
            MemBox[24].Enabled = !nNVCfg0.enOCV;
            MemBox[25].Enabled = !nNVCfg0.enOCV;
            MemBox[26].Enabled = !nNVCfg0.enOCV;
            MemBox[27].Enabled = !nNVCfg0.enOCV;
            MemBox[nIChgTermAddress].Enabled = !nNVCfg0.enICT;
            MemBox[nFilterCfgAddress].Enabled = !nNVCfg0.enFCfg;
            MemBox[nVEmptyAddress].Enabled = !nNVCfg0.enVE;
            MemBox[nLearnCfgAddress].Enabled = !nNVCfg0.enLCfg;
            MemBox[nBattStatusAddress].Enabled = !(Conversions.ToBoolean(nNVCfg1.enProt) | Conversions.ToBoolean(nProtCfg.PFEn));
            MemBox[nFullCapRepAddress].Enabled = !nNVCfg2.enFC;
            MemBox[42].Enabled = !(Conversions.ToBoolean(nNVCfg2.enVT) | Conversions.ToBoolean(nNVCfg0.enAF));
            MemBox[43].Enabled = !nNVCfg2.enMMC;
            MemBox[44].Enabled = !nNVCfg2.enMMV;
            MemBox[45].Enabled = !nNVCfg2.enMMT;
            MemBox[46].Enabled = !nNVCfg0.enAF;
            MemBox[47].Enabled = !nNVCfg2.enT;
            MemBox[nConfigAddress].Enabled = !nNVCfg0.enCfg;
            MemBox[nMiscCfgAddress].Enabled = !nNVCfg0.enMC;
            MemBox[nDesignCapAddress].Enabled = !nNVCfg0.enDC;
            MemBox[nSBSCfgAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nRelaxCfgAddress].Enabled = !nNVCfg0.enRCfg;
            MemBox[nConvCfgAddress].Enabled = !nNVCfg1.enCTE;
            MemBox[nHibCfgAddress].Enabled = !(nNVCfg0.enSBS | nNVCfg1.enDS);
            MemBox[64].Enabled = !nNVCfg1.enAT;
            MemBox[65].Enabled = !nNVCfg1.enAT;
            MemBox[nChgCfgAddress].Enabled = !nNVCfg1.enAT;
            MemBox[67].Enabled = !nNVCfg1.enAT;
            MemBox[68].Enabled = !nNVCfg0.enDP;
            MemBox[69].Enabled = !nNVCfg0.enDP;
            MemBox[nFullSOCThrAddress].Enabled = !nNVCfg1.enFTh;
            MemBox[71].Enabled = !nNVCfg1.enTTF;
            MemBox[73].Enabled = !nNVCfg2.enMet;
            MemBox[nManfctrName0Address].Enabled = !nNVCfg0.enSBS;
            MemBox[nManfctrName1Address].Enabled = !nNVCfg0.enSBS;
            MemBox[nManfctrName2Address].Enabled = !nNVCfg0.enSBS;
            MemBox[nTPrtTh3Address].Enabled = !nNVCfg0.enAF;
            MemBox[nIPrtTh1Address].Enabled = !nNVCfg0.enSBS;
            MemBox[nTPrtTh2Address].Enabled = !nNVCfg1.enRFVSH;
            MemBox[nProtMiscThAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nProtCfgAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nJEITACAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nJEITAVAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nOVPCfgAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[91].Enabled = !nNVCfg0.enSBS;
            MemBox[nDelayCfgAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nODSCThAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nODSCCfgAddress].Enabled = !nNVCfg0.enSBS;
            MemBox[nProtCfg2Address].Enabled = !nNVCfg0.enSBS;
            // These enDS lines run after the ones above, so for indices listed in both (IAlrtTh,
            // TPrtTh3, IPrtTh1 and others) enDS alone decides Enabled.
            MemBox[nVAlrtThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nTAlrtThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nIAlrtThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nSAlrtThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nVprtTh1Address].Enabled = !nNVCfg1.enDS;
            MemBox[nTPrtTh1Address].Enabled = !nNVCfg1.enDS;
            MemBox[nTPrtTh3Address].Enabled = !nNVCfg1.enDS;
            MemBox[nIPrtTh1Address].Enabled = !nNVCfg1.enDS;
            MemBox[nBalThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nTPrtTh2Address].Enabled = !nNVCfg1.enDS;
            MemBox[nProtMiscThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nProtCfgAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nJEITACAddress].Enabled = !nNVCfg1.enDS;
            MemBox[91].Enabled = !nNVCfg1.enDS;
            MemBox[nDelayCfgAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nODSCThAddress].Enabled = !nNVCfg1.enDS;
            MemBox[nProtCfg2Address].Enabled = !nNVCfg1.enDS;
            checked
            {
                a = 0;
                // Locked boxes show silver and editable ones white.
                while (a < arraysize)
                {
                    if (Conversions.ToBoolean(!MemBox[a].Enabled))
                    {
                        MemBox[a].BackColor = System.Drawing.Color.Silver;
                    }
                    else
                    {
                        MemBox[a].BackColor = System.Drawing.Color.White;
                    }
                    a = a + 1;
                }
                a = 0;
                do
                {
                    MemBox[a].Text = UserMemory[a].ToString("X4");
                    a = a + 1;
                }
                while (a < arraysize);
                a = 0;
                do
                {
                    // Each handler is removed before it is added, as on the DS2438 page, so visits
                    // don't stack handlers.
                    MemBox[a].GotFocus -= MemBox_Enter;
                    MemBox[a].LostFocus -= MemBox_Leave;
                    MemBox[a].GotFocus += MemBox_Enter;
                    MemBox[a].LostFocus += MemBox_Leave;
                    a = a + 1;
                }
                while (a < arraysize);
            }
        }
        /// <summary>
        /// Reads every memory box back as hex into Final. Each box must hold valid hex, which
        /// MemBox_Leave keeps, or the conversion throws.
        /// </summary>
        private void ProcessMemoryPage()
        {
            dynamic @in = 0;
            checked
            {
                while (Conversions.ToBoolean(@in < arraysize))
                {
                    Final[@in] = Convert.ToInt32(MemBox[@in].Text, 16);
                    @in = @in + 1;
                }
            }
        }
        private void MemBox_Enter(object sender, EventArgs e)
        {
            LastBoxValue = ((TextBox)sender).Text;
        }
        private void MemBox_Leave(object sender, EventArgs e)
        {
            int a;
            int b;

            try
            {
                // Clamped to one word, 0000..FFFF; negatives from eight-digit input become 0.
                a = Convert.ToInt32(((TextBox)sender).Text, 16);
                if (a < 0)
                    a = 0;
                if (a > 65535)
                    a = 65535;
            }
            catch (Exception ex)
            {
                ((TextBox)sender).Text = LastBoxValue;
                return;
            }
            b = 0;
            while (!(b >= arraysize))
            {
                if (MemBox[b].Name == ((TextBox)sender).Name)
                {
                    // A direct edit equal to the template is stored as -1, so it doesn't count as
                    // an edit.
                    if (!(a == Starting[b]))
                    {
                        General[b] = a;
                    }
                    else
                    {
                        General[b] = -1;
                    }
                }
                b = checked(b + 1);
            }
            ((TextBox)sender).Text = a.ToString("X4");
        }
        private void SetupStatusPage()
        {
        }
        /// <summary>
        /// Colours each word by its source in UpdateMemoryPage's order: goldenrod for page edits,
        /// indian red for DS2438, dark salmon for direct edits, else the template's source colour.
        /// </summary>
        private void UpdateStatusPage()
        {
            int a = 0;
            a = 0;
            var loopTo = arraysize - 1;
            for (; a <= loopTo; a++)
            {
                if (!(Changed[a] == -1))
                {
                    Status[a].BackColor = System.Drawing.Color.Goldenrod;
                }
                else if (!(DSMemory[a] == -1))
                {
                    Status[a].BackColor = System.Drawing.Color.IndianRed;
                }
                else if (!(General[a] == -1))
                {
                    Status[a].BackColor = System.Drawing.Color.DarkSalmon;
                }
                else
                {
                    Status[a].BackColor = StatusColor[a];
                }
            }
            a = 0;
            var loopTo1 = arraysize - 1;
            for (; a <= loopTo1; a++)
            {
                // Final is filled only by ProcessMemoryPage.
                Status[a].Text = Final[a].ToString("X4");
            }
        }
        private void ProcessStatusPage()
        {
        }
        private void SetupDonePage()
        {
            int numWrites;
            // The read loop is paused for the query so the two don't run at once, and restarted
            // after it.
            BC15.ReadLoop.Pause();
            numWrites = BC15.GetRemainingConfigUpdates();
            BC15.ReadLoop.Start();
            if (numWrites == 0)
                DoneRadio4.Enabled = false;
            // "X1" shows the count in hex, so 10 shows as "A".
            tbMemoryWritesRemaining.Text = numWrites.ToString("X1");
        }
    }
}
