/*
 * A configuration wizard form that holds the chip's NV words in parallel arrays indexed by the
 * wizard's NV index. ICData keeps the chip's words, Starting holds the template the pages begin
 * from and Changed holds the user's edits. Each page has a Setup step that loads Starting into the
 * word converters and controls, an Update step run on arriving and a Process step that compiles
 * the controls back into Changed when the page is left. Leaving the first page rebuilds Starting
 * from the chip data, the factory defaults, the EZ model or a model INI file. When anything there
 * changed, every page is set up again and earlier edits are dropped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MAX17320
{
    public partial class ConfigWizard : Form
    {
        private IContainer components = null;

        private bool LogEvents;

        /// <summary>
        /// Reset to zero each time the temperature compensation page is set up from the template.
        /// </summary>
        private double CalculatedReferenceCurrent;

        // FibMax choices for each FibScl (0.25, 0.5, 1, 2): the scale times the Fibonacci numbers.
        private double[,] fibMaxValues = new double[4, 8];

        /// <summary>
        /// Scale example: FibScl index 0 with Fibonacci index 7 gives 0.25 * 34 = 8.5, and FibScl
        /// index 3 with Fibonacci index 4 gives 2 * 8 = 16.
        /// </summary>
        private Color MaximTeal = Color.FromArgb(0, 174, 169);

        private Color MaximGreen = Color.FromArgb(0, 150, 57);

        private Color MaximRed = Color.FromArgb(200, 16, 46);

        // The 112 NV words by wizard index (see BC15Class.NVAddress); -1 marks no value.
        private int[] ICData = new int[arraysize];

        /// <summary>
        /// The template the pages are set up from: ICData, then the defaults, then the model words
        /// laid over it by BuildStartingTemplate.
        /// </summary>
        private int[] Starting = new int[arraysize];

        /// <summary>
        /// The words the pages produce on leaving; entries still holding UNUSED are words the user
        /// has not set.
        /// </summary>
        private int[] Changed = new int[arraysize];

        private int[] Final = new int[arraysize];

        private int[] UserMemory = new int[arraysize];

        private int[] DSMemory = new int[arraysize];

        private int[] General = new int[arraysize];

        /// <summary>
        /// A copy of the last model INI file that loaded without error; its UNUSED entries leave
        /// the template word as it is.
        /// </summary>
        private int[] ModelINIData = new int[arraysize];

        /// <summary>
        /// One entry per DS2438 page box, in the same order as DSBoxNames (34 names, 34 slots).
        /// </summary>
        private int[] DSTempData = new int[34];

        /// <summary>
        /// Filled by LoadConfigWizardINIFile: for each NV index, the address and word read from the
        /// file, or UNUSED when the file has no line for it.
        /// </summary>
        private int[] ProgrammingAddress = new int[arraysize];

        private int[] ProgrammingData = new int[arraysize];

        /// <summary>
        /// The source of each template word: Moccasin for chip data, LightBlue for factory
        /// defaults, YellowGreen for the EZ model and Plum for an INI file.
        /// </summary>
        private Color[] StatusColor = new Color[arraysize];

        // The DS2438 page's boxes in the order of DSTempData.
        private const string DSBoxNames = "00 07 30 31 32 33 34 35 36 37 40 41 42 43 44 45 46 47 50 51 52 53 54 55 56 57 60 61 66 67 70 71 72 73";

        /// <summary>
        /// The wizard on the chip service bc15, starting from the chip's 112 NV words.
        /// </summary>
        public ConfigWizard(BC15Class bc15, int[] nvData)
        {
            InitializeComponent();
            BC15 = bc15;
            // Only the first arraysize words of nvData are taken, so the caller's array must be at
            // least that long.
            Array.Copy(nvData, ICData, arraysize);

            nODSCTh = new nODSCThClass();
            nODSCCfg = new nODSCCfgClass();
            nConfig = new nConfigClass();
            nPackCfg = new nPackCfgClass();
            nMiscCfg = new nMiscCfgClass();
            nNVCfg0 = new nNVCfg0Class();
            nNVCfg1 = new nNVCfg1Class();
            nNVCfg2 = new nNVCfg2Class();
            nVAlrtTh = new nVAlrtThClass();
            nIAlrtTh = new nIAlrtThClass();
            nSAlrtTh = new nSAlrtThClass();
            nTAlrtTh = new nTAlrtThClass();
            nVEmpty = new nVEmptyClass();
            nSBSCfg = new nSBSCfgClass();
            nBalTh = new nBalThClass();
            nAgeFcCfg = new nAgeFcCfgClass();
            nDesignVoltage = new nDesignVoltageClass();
            nVprtTh1 = new nVprtTh1Class();
            nIPrtTh1 = new nIPrtTh1Class();
            nProtMiscTh = new nProtMiscThClass();
            nDelayCfg = new nDelayCfgClass();
            Config = new ConfigClass();
            nProtCfg = new nProtCfgClass();
            nJEITAV = new nJEITAVClass();
            nJEITAC = new nJEITACClass();
            nOVPCfg = new nOVPCfgClass();
            nChgCfg = new nChgCfgClass();
            nTPrtTh1 = new nTPrtTh1Class();
            nTPrtTh2 = new nTPrtTh2Class();
            nTPrtTh3 = new nTPrtTh3Class();
            nHibCfg = new nHibCfgClass();
            nBattStatus = new nBattStatusClass();
            ProtStatus = new ProtStatusClass();
            nThermCfg = new nThermCfgClass();
            nProtCfg2 = new nProtCfg2Class();
            nTCurve = new nTCurveClass();
            Alternate = new AlternateClass();

            MemBox = new TextBox[arraysize];
            Status = new TextBox[arraysize];
            for (int a = 0; a < arraysize; a++)
            {
                // Controls.Find(...)[0] throws when no match exists, so the designer must contain
                // a MemoryBox and a Status box for every two-digit hex index.
                MemBox[a] = (TextBox)Controls.Find("MemoryBox" + a.ToString("X2"), true)[0];
                Status[a] = (TextBox)Controls.Find("Status" + a.ToString("X2"), true)[0];
                Changed[a] = DSMemory[a] = General[a] = ModelINIData[a] = ProgrammingAddress[a] = ProgrammingData[a] = UNUSED;
                Final[a] = UserMemory[a] = UNUSED;
            }
            string[] dsNames = DSBoxNames.Split(' ');
            DSBox = new TextBox[dsNames.Length];
            for (int a = 0; a < dsNames.Length; a++)
                DSBox[a] = (TextBox)Controls.Find("DSBox" + dsNames[a], true)[0];

            double[] fibScl = { 0.25, 0.5, 1, 2 };
            int[] fibonacci = { 1, 2, 3, 5, 8, 13, 21, 34 };
            for (int s = 0; s < 4; s++)
                for (int m = 0; m < 8; m++)
                    fibMaxValues[s, m] = fibScl[s] * fibonacci[m];

            // Because SynchronizingObject is the form, each one-second Elapsed event runs
            // CalTimer_Tick on the UI thread. The timer runs only while the temperature
            // compensation page is showing.
            CalTimer = new System.Timers.Timer(1000);
            CalTimer.SynchronizingObject = this;
            CalTimer.Elapsed += CalTimer_Tick;
            nCGainBox.TextChanged += nCGainBox_TextChanged;

            CurrentDefaultGain = 0x4000;
            // The sense resistor comes from the chip, not from Starting, so a template from
            // defaults or an INI file does not change the resistor shown.
            nRSense = ICData[nRSenseAddress];
            nCGain = ICData[nCGainAddress];
            nCGTempCo = ICData[nCGTempCoAddress];
            // Starting from the no-value mark makes the first ProcessModelPage see the start
            // choice as changed, so every page is set up before it is shown.
            OldStartRadio = UNUSED;
            StartRadio1.Checked = true;
            ModelRadio1.Checked = true;
            ModelIDBox.SelectedIndex = 0;
            // Builds the template before SetupModelPage, because SetupModelPage reads its cell
            // size, termination current and empty voltage from Starting.
            BuildStartingTemplate();
            SetupModelPage();
            // Page 0 is recorded as the page being left, so the first tab change processes the
            // model page.
            LastPage = 0;
        }

        //
        // Page navigation: leaving a page processes it into the converters and Changed, arriving
        // updates it from them. Leaving the first page builds the template that all pages set up from.
        //

        private void ConfigureNextBtn_Click(object sender, EventArgs e)
        {
            ConfigureTabControl.SelectedIndex = ConfigureTabControl.SelectedIndex + 1;
        }

        private void ConfigurePreviousBtn_Click(object sender, EventArgs e)
        {
            ConfigureTabControl.SelectedIndex = ConfigureTabControl.SelectedIndex - 1;
        }

        private void ConfigureTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the call when the index did not really move, so the same page is never
            // processed and then updated again.
            if (ConfigureTabControl.SelectedIndex == LastPage)
                return;
            // The page being left is processed before LastPage moves. Its values reach Changed and
            // the converters before the new page reads them. Page 0 has no Update case and page 13
            // has no Process case.
            ProcessPage(LastPage);
            LastPage = ConfigureTabControl.SelectedIndex;
            UpdatePage(LastPage);
        }

        private void ConfigureForm_Exit(object sender, EventArgs e)
        {
            Close();
        }

        private void ProcessPage(int page)
        {
            switch (page)
            {
                case 0: ProcessModelPage(); break;
                case 1: ProcessSchematicConfigPage(); break;
                case 2: ProcessChargingConfigPage(); break;
                case 3: ProcessDishargingConfigPage(); break;
                case 4: ProcessAdditionalConfigPage(); break;
                case 5: ProcessSBSPage(); break;
                case 6: ProcessTempCoPage(); break;
                case 7: ProcessTempPage(); break;
                case 8: ProcessAlertPage(); break;
                case 9: ProcessLoggingPage(); break;
                case 10: ProcessDS2438Page(); break;
                case 11: ProcessMemoryPage(); break;
                case 12: ProcessStatusPage(); break;
            }
        }

        private void UpdatePage(int page)
        {
            switch (page)
            {
                case 1: UpdateSchematicConfigPage(); break;
                case 2: UpdateChargingConfigPage(); break;
                case 3: UpdateDishargingConfigPage(); break;
                case 4: UpdateAdditionalConfigPage(); break;
                case 5: UpdateSBSPage(); break;
                case 6: UpdateTempCoPage(); break;
                case 7: UpdateTempPage(); break;
                case 8: UpdateAlertPage(); break;
                case 9: UpdateLoggingPage(); break;
                case 10: UpdateDS2438Page(); break;
                case 11: UpdateMemoryPage(); break;
                case 12: UpdateStatusPage(); break;
                case 13: SetupDonePage(); break;
            }
        }

        /// <summary>
        /// Sets every page up from Starting; the user's changes on the pages start over.
        /// </summary>
        private void SetupAllPages()
        {
            // Clearing Changed here discards every earlier page edit. The converter Initialize
            // calls below must come before the Setup calls because several pages read these shared
            // converters.
            for (int a = 0; a < arraysize; a++)
                Changed[a] = DSMemory[a] = General[a] = UNUSED;
            nNVCfg0.Initialize(Starting[nNVCfg0Address]);
            nNVCfg1.Initialize(Starting[nNVCfg1Address]);
            nNVCfg2.Initialize(Starting[nNVCfg2Address]);
            nSBSCfg.Initialize(Starting[nSBSCfgAddress]);
            SetupSchematicConfigPage();
            SetupChargingConfigPage();
            SetupDischargingConfigPage();
            SetupAdditionalConfigPage();
            SetupSBSPage();
            SetupTempCoPage();
            SetupTempPage();
            SetupAlertPage();
            SetupLoggingPage();
            SetupDS2438Page();
            SetupMemoryPage();
            SetupStatusPage();
        }

        //
        // Page 1 (steps 1 and 2): the starting template, the cell model and the sense resistor
        //

        /// <summary>
        /// Shows the template's sense resistor, cell size, charge termination current and empty
        /// voltage.
        /// </summary>
        private void SetupModelPage()
        {
            // Worked example: nRSense 500 gives rSense 5.00. A DesignCap of 3000 gives a cell size
            // of 3000 * 5.0 / 5.00 = 3000. A termination word of 640 gives 640 * 1.5625 / 5.00 =
            // 200.0.
            double rSense = nRSense / 100.0;
            ResistorBox.Text = rSense.ToString("0.00");
            ModelCellSize = Math.Round(Starting[nDesignCapAddress] * 5.0 / rSense);
            ModelCellSizeBox.Text = ModelCellSize.ToString();
            // The cast to short sign-extends the word, so 0xFF00 is read as -256 before scaling.
            IChgTermValue = Math.Round((short)Starting[nIChgTermAddress] * 1.5625 / rSense, 1);
            IChgTermBox.Text = IChgTermValue.ToString();
            nVEmpty.Initialize(Starting[nVEmptyAddress]);
            // Each list step is 0.1 below 3.4. For example, VE 3.3 gives index 1, while VE 2.9
            // would give 5 and is clamped to 4.
            ModelEmptyVoltageBox.SelectedIndex = Math.Max(0, Math.Min(4, (int)Math.Round((3.4 - nVEmpty.VE) / 0.1)));
        }

        /// <summary>
        /// Starting is the chip's data, or with StartRadio2 the factory defaults (the Alternate
        /// values, with the NV enable bits clear); then the EZ model or the model INI file on top.
        /// StatusColor tells where each word came from.
        /// </summary>
        private void BuildStartingTemplate()
        {
            for (int a = 0; a < arraysize; a++)
            {
                // The order of the layers matters: each later layer overwrites both the word and
                // its source color.
                Starting[a] = ICData[a];
                StatusColor[a] = Color.Moccasin;
            }
            if (StartRadio2.Checked)
            {
                // Laid out as address/value pairs, so the list length must stay even. The three
                // NVCfg words are cleared so that no NV enable bit stays set.
                int[] defaults = { nConfigAddress, Alternate.Config, nFilterCfgAddress, Alternate.FilterCfg, nFullSOCThrAddress, Alternate.FullSOCThr,
                    nIAlrtThAddress, Alternate.IAlrtTh, nLearnCfgAddress, Alternate.LearnCfg, nMiscCfgAddress, Alternate.MiscCfg,
                    nRelaxCfgAddress, Alternate.RelaxCfg, nSAlrtThAddress, Alternate.SAlrtTh, nTAlrtThAddress, Alternate.TAlrtTh,
                    nVAlrtThAddress, Alternate.VAlrtTh, nVEmptyAddress, Alternate.VEmpty, nNVCfg0Address, 0, nNVCfg1Address, 0, nNVCfg2Address, 0 };
                for (int i = 0; i < defaults.Length; i += 2)
                    SetTemplateWord(defaults[i], defaults[i + 1], Color.LightBlue);
            }
            if (ModelRadio2.Checked)
            {
                double rSense = nRSense / 100.0;
                // This is the inverse of SetupModelPage: 3000 * 5.00 / 5.0 = 3000. The mask keeps
                // the result in 16 bits.
                int capacity = (int)Math.Round(ModelCellSize * rSense / 5.0) & 0xFFFF;
                SetTemplateWord(nDesignCapAddress, capacity, Color.YellowGreen);
                SetTemplateWord(nFullCapNomAddress, capacity, Color.YellowGreen);
                SetTemplateWord(nFullCapRepAddress, capacity, Color.YellowGreen);
                SetTemplateWord(nIChgTermAddress, (int)Math.Round(IChgTermValue * rSense / 1.5625) & 0xFFFF, Color.YellowGreen);
                // The converter is loaded from the current word first, so only VE changes and the
                // word's other fields are kept. For example, list index 2 gives VE 3.2.
                nVEmpty.Initialize(Starting[nVEmptyAddress]);
                nVEmpty.VE = 3.4 - 0.1 * ModelEmptyVoltageBox.SelectedIndex;
                SetTemplateWord(nVEmptyAddress, nVEmpty.Compile(), Color.YellowGreen);
                nNVCfg0.Initialize(Starting[nNVCfg0Address]);
                // Sets the enable bits for the three words written here so they take effect.
                nNVCfg0.enDC = nNVCfg0.enICT = nNVCfg0.enVE = true;
                SetTemplateWord(nNVCfg0Address, nNVCfg0.Compile(), Color.YellowGreen);
            }
            if (ModelRadio3.Checked)
            {
                for (int a = 0; a < arraysize; a++)
                    if (ModelINIData[a] != UNUSED)
                        SetTemplateWord(a, ModelINIData[a], Color.Plum);
            }
        }

        private void SetTemplateWord(int index, int value, Color color)
        {
            Starting[index] = value;
            StatusColor[index] = color;
        }

        /// <summary>
        /// Builds the template; when it or the page's choices differ from the last time, every page
        /// is set up again from it. A new sense resistor goes into Changed.
        /// </summary>
        private void ProcessModelPage()
        {
            // The old template is cloned so it can be compared word by word after the rebuild.
            int[] oldTemplate = (int[])Starting.Clone();
            int startRadio = StartRadio1.Checked ? 1 : 2;
            int modelRadio = ModelRadio1.Checked ? 1 : (ModelRadio2.Checked ? 2 : 3);
            BuildStartingTemplate();
            bool same = true;
            for (int a = 0; a < arraysize; a++)
                same &= oldTemplate[a] == Starting[a];
            // Any difference in the words or in the radio, model and INI choices calls
            // SetupAllPages, which throws away all earlier page edits.
            if (!same || startRadio != OldStartRadio || modelRadio != OldModelRadio || ModelIDBox.SelectedIndex != OldModelIDSelection || ModelINIFileTitle != OldINITitle)
                SetupAllPages();
            OldStartRadio = startRadio;
            OldModelRadio = modelRadio;
            OldModelIDSelection = ModelIDBox.SelectedIndex;
            OldINITitle = ModelINIFileTitle;
            // This comes after SetupAllPages, so a new resistor value survives the reset of
            // Changed.
            if (nRSense != Starting[nRSenseAddress])
                Changed[nRSenseAddress] = nRSense;
        }

        private void StartRadio1CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the template and shows its values again whenever the start choice changes,
            // before the page is left.
            BuildStartingTemplate();
            SetupModelPage();
        }

        private void ResistorValueChanged(object sender, EventArgs e)
        {
            double NewValue;
            // Rejects text that is not a number, is zero or less, or is above 655.35 (655.35 * 100
            // = 65535, the largest word). The box then shows the old value again.
            if (!double.TryParse(ResistorBox.Text, out NewValue) || NewValue <= 0 || NewValue > 655.35)
            {
                ResistorBox.Text = (nRSense / 100.0).ToString("0.00");
                return;
            }
            // Rounds to hundredths: an entry of "2" gives nRSense 200, shown as "2.00".
            nRSense = (int)Math.Round(NewValue * 100);
            ResistorBox.Text = (nRSense / 100.0).ToString("0.00");
            ConfigRsenseWarningLBL4.Text = nRSense == ICData[nRSenseAddress] ? "" : "The IC holds " + (ICData[nRSenseAddress] / 100.0).ToString("0.00") + " mOhms";
        }

        private void ModelNewCellSize(object sender, EventArgs e)
        {
            double NewValue;
            // The value is rounded to a whole number. Bad or non-positive text is replaced by the
            // previous value.
            if (double.TryParse(ModelCellSizeBox.Text, out NewValue) && NewValue > 0)
                ModelCellSize = Math.Round(NewValue);
            ModelCellSizeBox.Text = ModelCellSize.ToString();
        }

        private void ModelNewIChgTerm(object sender, EventArgs e)
        {
            double NewValue;
            // Zero is accepted here, unlike the cell size. Bad or negative text shows the previous
            // value again.
            if (double.TryParse(IChgTermBox.Text, out NewValue) && NewValue >= 0)
                IChgTermValue = NewValue;
            IChgTermBox.Text = IChgTermValue.ToString();
        }

        /// <summary>
        /// Loads a Model.INI or Complete.INI file whose words go into the template.
        /// </summary>
        private void ModelLoadINIFile(object sender, EventArgs e)
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.Filter = "INI files (*.ini *.txt)|*.ini;*.txt";
            if (OpenFileDialog1.ShowDialog() != DialogResult.OK)
            {
                // When the dialog is cancelled and no INI file has loaded yet, the choice goes
                // back to the chip model so the INI option is not left selected with no data.
                if (ModelINIFileTitle == null)
                    ModelRadio1.Checked = true;
                return;
            }
            if (LoadConfigWizardINIFile(OpenFileDialog1.FileName))
            {
                // Entries for words not in the file stay UNUSED, so those words keep their earlier
                // layers in the template.
                Array.Copy(ProgrammingData, ModelINIData, arraysize);
                ModelINIFileTitle = ConfigINIFileTitle;
                ModelPathBox.Text = OpenFileDialog1.FileName;
                ModelTitleBox.Text = ModelINIFileTitle;
                ModelRadio3.Checked = true;
            }
            else
            {
                // After a failed load, ModelINIData and ModelINIFileTitle still hold the last file
                // that loaded.
                ModelTitleBox.Text = "ERROR";
                ModelRadio1.Checked = true;
            }
            ModelINILoadResult = ConfigINILoadResult;
            ModelPathBox.Text = OpenFileDialog1.FileName;
        }

        /// <summary>
        /// Reads the format ExportNVMemory writes: "Device=", "Title=" and lines
        /// "0x1AB = 0x1234 //name". Each word lands at its NV index (address - 0x180).
        /// </summary>
        private bool LoadConfigWizardINIFile(string path)
        {
            int count = 0;
            // Every slot is cleared first, so a file only sets the words it lists.
            for (int a = 0; a < arraysize; a++)
                ProgrammingAddress[a] = ProgrammingData[a] = UNUSED;
            ConfigINIFileTitle = Path.GetFileNameWithoutExtension(path);
            try
            {
                foreach (string fileLine in File.ReadAllLines(path))
                {
                    string line = fileLine;
                    // Text after "//" is dropped before trimming, so the register name that
                    // ExportNVMemory writes is ignored.
                    if (line.Contains("//"))
                        line = line.Substring(0, line.IndexOf("//"));
                    line = line.Trim();
                    if (line.StartsWith("Title=", StringComparison.OrdinalIgnoreCase))
                        ConfigINIFileTitle = line.Substring(6).Trim();
                    else if (line.StartsWith("Device=", StringComparison.OrdinalIgnoreCase))
                        continue;
                    else if (line.Contains("="))
                    {
                        string[] parts = line.Split('=');
                        // Convert.ToInt32 with base 16 accepts a leading 0x or 0X. Example: "0x1A5
                        // = 0x1234" puts 0x1234 at index 0x25.
                        int address = Convert.ToInt32(parts[0].Trim(), 16);
                        int index = address - 0x180;
                        // Addresses outside 0x180 up to 0x180 + arraysize - 1 are skipped without
                        // counting. A repeated address keeps its last word but is counted each
                        // time.
                        if (index < 0 || index >= arraysize)
                            continue;
                        ProgrammingAddress[index] = address;
                        ProgrammingData[index] = Convert.ToInt32(parts[1].Trim(), 16) & 0xFFFF;
                        count++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse or file error ends the load with the exception's message. Words read
                // before the error stay in ProgrammingData.
                ConfigINILoadResult = ex.Message;
                return false;
            }
            ConfigINILoadResult = count + " register values loaded.";
            return true;
        }

        /// <summary>
        /// The count of NV writes left has changed; the done page shows it.
        /// </summary>
        private void OnWriteUpdated(string writesRemaining)
        {
            tbMemoryWritesRemaining.Text = writesRemaining;
        }

        //
        // Page 6 (step 11): SBS functions
        //

        private void SetupSBSPage()
        {
            // The SBS page reads nNVCfg0 and nSBSCfg as SetupAllPages initialized them, but it
            // loads nDesignVoltage itself.
            nDesignVoltage.Initialize(Starting[nDesignVoltageAddress]);
            SBSEnableCheckBox.Checked = nNVCfg0.enSBS;
            SBSRadio1.Checked = !nSBSCfg.PowerUnits;
            SBSRadio2.Checked = nSBSCfg.PowerUnits;
            MaxErrorBox.SelectedIndex = nSBSCfg.MaxError;
            nudDesignVoltage.ValueFloat = nDesignVoltage.DesignVoltage;
            nudMinSysVlotage.ValueFloat = nDesignVoltage.MinSysVoltage;
            sDeviceNameBox.Text = WordsToText(nDeviceName0Address, 5);
            sManfctrNameBox.Text = WordsToText(nManfctrName0Address, 3);
            // The serial number is shown most significant word first. For example, words 2, 1, 0 =
            // 0x1234, 0x5678, 0x9ABC display as 0X123456789ABC.
            sSerialNumberBox.Text = "0X" + Starting[nSerialNumber2Address].ToString("X4") + Starting[nSerialNumber1Address].ToString("X4") + Starting[nSerialNumber0Address].ToString("X4");
            nFirstUsed = Starting[nFirstUsedAddress];
            sFirstUsedBox.Text = "0X" + nFirstUsed.ToString("X4");
            nManfctrDate = Starting[nManfctrDateAddress];
            sManfctrDateBox.Text = "0X" + nManfctrDate.ToString("X4");
            nCGainBox.Text = Starting[nCGainAddress].ToString("X4");
            // Called with null arguments to apply the checkbox state to the group once the values
            // are in place.
            CheckEnSBS(null, null);
        }

        private void UpdateSBSPage()
        {
            // Shows the enable bit of the shared nNVCfg0 converter again on arrival.
            SBSEnableCheckBox.Checked = nNVCfg0.enSBS;
        }

        private void ProcessSBSPage()
        {
            nNVCfg0.enSBS = SBSEnableCheckBox.Checked;
            // The enable bit is written every time. The other SBS words are compiled only when SBS
            // is enabled; otherwise Changed keeps whatever it already held for them.
            Changed[nNVCfg0Address] = nNVCfg0.Compile();
            if (!SBSEnableCheckBox.Checked)
                return;
            nSBSCfg.PowerUnits = SBSRadio2.Checked;
            nSBSCfg.MaxError = MaxErrorBox.SelectedIndex;
            Changed[nSBSCfgAddress] = nSBSCfg.Compile();
            nDesignVoltage.DesignVoltage = nudDesignVoltage.ValueFloat;
            nDesignVoltage.MinSysVoltage = nudMinSysVlotage.ValueFloat;
            Changed[nDesignVoltageAddress] = nDesignVoltage.Compile();
            TextToWords(sDeviceNameBox.Text, nDeviceName0Address, 5);
            TextToWords(sManfctrNameBox.Text, nManfctrName0Address, 3);
            // The 48-bit value is split low word first: 0x123456789ABC gives 0x9ABC, 0x5678 and
            // 0x1234.
            long serial = Convert.ToInt64(sSerialNumberBox.Text, 16);
            Changed[nSerialNumber0Address] = (int)(serial & 0xFFFF);
            Changed[nSerialNumber1Address] = (int)((serial >> 16) & 0xFFFF);
            Changed[nSerialNumber2Address] = (int)((serial >> 32) & 0xFFFF);
            Changed[nFirstUsedAddress] = nFirstUsed;
            Changed[nManfctrDateAddress] = nManfctrDate;
            // The same Changed slot is written by ProcessTempCoPage only when its nCGain differs
            // from Starting, so the last page left with a differing value decides it.
            Changed[nCGainAddress] = Convert.ToInt32(nCGainBox.Text, 16) & 0xFFFF;
        }

        // Two ASCII characters a word, the first in the low byte.
        private string WordsToText(int address, int words)
        {
            string text = "";
            for (int i = 0; i < 2 * words; i++)
            {
                // Even character positions take the low byte. For example, a word of 0x4241 gives
                // "AB". A zero byte ends the text early.
                int c = (Starting[address + i / 2] >> (8 * (i % 2))) & 0xFF;
                if (c == 0)
                    break;
                text += (char)c;
            }
            return text;
        }

        private void TextToWords(string text, int address, int words)
        {
            for (int i = 0; i < words; i++)
            {
                // Only the low byte of each character is kept. Short text is padded with zero
                // bytes, so "ABC" over two words gives 0x4241 and 0x0043.
                int low = 2 * i < text.Length ? text[2 * i] & 0xFF : 0;
                int high = 2 * i + 1 < text.Length ? text[2 * i + 1] & 0xFF : 0;
                Changed[address + i] = low | (high << 8);
            }
        }

        private void CheckEnSBS(object sender, EventArgs e)
        {
            // Switches every control in the group except the checkbox itself and its labels.
            foreach (Control c in MaximGroupBox9.Controls)
                if (c != SBSEnableCheckBox && !(c is Label))
                    c.Enabled = SBSEnableCheckBox.Checked;
        }

        private void SBSStoreLastValue(object sender, EventArgs e)
        {
            // Saves the text on entry so sSerialNumberChanged can put it back when the edit is not
            // valid.
            LastBoxValue = ((TextBox)sender).Text;
        }

        private void sDeviceNameChanged(object sender, EventArgs e)
        {
            // Ten characters fill the five device name words at two per word; the limit of six for
            // the manufacturer name matches its three words.
            if (sDeviceNameBox.Text.Length > 10)
                sDeviceNameBox.Text = sDeviceNameBox.Text.Substring(0, 10);
        }

        private void sManfctrNameChanged(object sender, EventArgs e)
        {
            if (sManfctrNameBox.Text.Length > 6)
                sManfctrNameBox.Text = sManfctrNameBox.Text.Substring(0, 6);
        }

        private void sSerialNumberChanged(object sender, EventArgs e)
        {
            long NewValue;
            try
            {
                NewValue = Convert.ToInt64(sSerialNumberBox.Text, 16);
                // Only values that fit 48 bits, the three serial words, are accepted. Anything
                // else shows the saved text again.
                if (NewValue < 0 || NewValue > 0xFFFFFFFFFFFF)
                    throw new OverflowException();
            }
            catch (Exception ex)
            {
                sSerialNumberBox.Text = LastBoxValue;
                return;
            }
            // The box is rewritten as 12 hex digits with the 0X prefix that Convert.ToInt64
            // accepts when parsing it back.
            sSerialNumberBox.Text = "0X" + NewValue.ToString("X12");
        }

        private void sFirstUsedChanged(object sender, EventArgs e)
        {
            nFirstUsed = HexWordBoxChanged(sFirstUsedBox, nFirstUsed);
        }

        private void sManfactrDateChanged(object sender, EventArgs e)
        {
            nManfctrDate = HexWordBoxChanged(sManfctrDateBox, nManfctrDate);
        }

        private int HexWordBoxChanged(TextBox box, int oldValue)
        {
            // Returns the old value when the text does not parse or falls outside 0 to 0xFFFF.
            // Either way the box is reformatted as 0X plus four digits.
            int NewValue = oldValue;
            try
            {
                NewValue = Convert.ToInt32(box.Text, 16);
                if (NewValue < 0 || NewValue > 0xFFFF)
                    NewValue = oldValue;
            }
            catch (Exception ex)
            {
            }
            box.Text = "0X" + NewValue.ToString("X4");
            return NewValue;
        }

        //
        // Page 7 (steps 12 and 13): sense resistor temperature compensation and gain calibration
        //

        private void SetupTempCoPage()
        {
            // These values replace the chip values the constructor set, so the page shows the
            // template.
            nCGain = Starting[nCGainAddress];
            nCGTempCo = Starting[nCGTempCoAddress];
            // The gain is shown relative to 0x4000; for example, 0x4800 shows as 1.125.
            CurrentGain = nCGain / (double)CurrentDefaultGain;
            CurrentGainBox.Text = CurrentGain.ToString("0.000");
            CalculatedReferenceCurrent = 0;
            CurrentReferenceBox.Text = "0.0";
            TempCoBox.Text = (nCGTempCo * 4.764404296875E-05).ToString("0.00000");
            // A word of zero selects the first radio. A word equal to 0.4 divided by the display
            // scale selects the second, matching the "0.4" that TempCoSettingChanged puts in the
            // box. Any other word selects the third.
            if (nCGTempCo == 0)
                ResistorRadio1.Checked = true;
            else if (nCGTempCo == (int)(0.4 / 4.764404296875E-05))
                ResistorRadio2.Checked = true;
            else
                ResistorRadio3.Checked = true;
            TempCoBox.Enabled = ResistorRadio3.Checked;
        }

        private void UpdateTempCoPage()
        {
            CalTimer.Start();
        }

        private void ProcessTempCoPage()
        {
            // The timer is stopped first, so no tick runs once the page is left.
            CalTimer.Stop();
            // Converts the gain back to a word: 1.125 * 0x4000 = 18432 = 0x4800. Unlike the SBS
            // page, only words that differ from Starting go into Changed.
            nCGain = (int)Math.Round(CurrentGain * CurrentDefaultGain) & 0xFFFF;
            if (nRSense != Starting[nRSenseAddress])
                Changed[nRSenseAddress] = nRSense;
            if (nCGain != Starting[nCGainAddress])
                Changed[nCGainAddress] = nCGain;
            if (nCGTempCo != Starting[nCGTempCoAddress])
                Changed[nCGTempCoAddress] = nCGTempCo;
        }

        private void TempCoSettingChanged(object sender, EventArgs e)
        {
            TempCoBox.Enabled = ResistorRadio3.Checked;
            // The first radio sets the word to zero but leaves the box text as it was. The second
            // puts 0.4 in the box and converts it. The third converts whatever the user typed.
            if (ResistorRadio1.Checked)
                nCGTempCo = 0;
            else if (ResistorRadio2.Checked)
            {
                TempCoBox.Text = "0.4";
                TempCoChanged(TempCoBox, e);
            }
            else if (ResistorRadio3.Checked)
                TempCoChanged(TempCoBox, e);
        }

        private void CurrentBoxesBackup(object sender, EventArgs e)
        {
            // Saves the text on entry so the current boxes can restore it after a bad edit.
            LastBoxValue = ((TextBox)sender).Text;
        }
    }
}
