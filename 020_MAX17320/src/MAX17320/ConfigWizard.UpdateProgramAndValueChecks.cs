/*
 * Runs the final step of the configuration wizard and the standalone programming tool. Each writes
 * a prepared set of register values to the device, then either resets its firmware or burns the
 * values into non-volatile memory, reads the configuration pages back and compares them with what
 * was written. Both paths pause the background read loop before touching registers and start it
 * again at the end. The status label's text doubles as the pass/fail flag passed between steps.
 * The remaining handlers clamp the wizard's protection, temperature and charging-voltage inputs
 * against one another and store the accepted values in form fields that later steps and the
 * row-percentage updates read.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace MAX17320
{
    public partial class ConfigWizard : Form
    {

        /// <summary>
        /// Writes the wizard's Final array to the device and reports PASS or a failure code in
        /// ConfigureResultLbl10. DoneRadio1 means only an optional INI export. DoneRadio3 adds a
        /// firmware reset after the writes. DoneRadio4 asks for confirmation and then burns
        /// non-volatile memory. The label text set along the way ("PermFail Error", "FAIL NVERROR",
        /// "FAIL") is read back later to decide whether to compare pages and which colour to show.
        /// </summary>
        private void ConfigureUpdateICBtn10_Click(object sender, EventArgs e)
        {
            int i = 0;
            MultiButtonForm MessageForm = new MultiButtonForm();

            // Seven 16-word buffers, one for each register page read back once writing is done.
            int[] page18Words = new int[16];
            int[] page19Words = new int[16];
            int[] page1AWords = new int[16];
            int[] page1BWords = new int[16];
            int[] page1CWords = new int[16];
            int[] page1DWords = new int[16];
            int[] page0EWords = new int[16];

            Cursor = Cursors.WaitCursor;
            
            ConfigureResultLbl10.ForeColor = MaximTeal;

            // On the DoneRadio1 path no register is read or written. The method returns before the
            // read loop is paused, so there is nothing to restart.
            if (!DoneRadio1.Checked)
            {
                ConfigureResultLbl10.Text = "Programming...";
            }else
            {
                ConfigureResultLbl10.Text = "";
                if (SaveFileCheckBox.Checked)
                {
                    ConfigureResultLbl10.Text = "Saving INI";
                    // Exports the values held in Final, not values read from the device.
                    BC15.ExportNVMemory(SaveFilePathBox.Text,Final);
                    ConfigureResultLbl10.ForeColor = MaximGreen;
                    ConfigureResultLbl10.Text = "Done";
                }
                else
                {
                    ConfigureResultLbl10.ForeColor = MaximTeal;
                    ConfigureResultLbl10.Text = "No Action Selected";
                }
                Cursor = Cursors.Default;
                return; ///GOODBYE!
            }

            // The warning appears before any write. Cancelling selects DoneRadio1, so the next
            // click takes the save-only branch, and it restarts the read loop paused just below.
            if (DoneRadio4.Checked)
            {
                // check if there are any remaining writes
                BC15.ReadLoop.Pause();
                tbMemoryWritesRemaining.Text = BC15.GetRemainingConfigUpdates().ToString();
                MessageForm.formtext = "Update Configuration";
                MessageForm.messagetext = "WARNING: There are only " + tbMemoryWritesRemaining.Text + " configuration changes remaining. Do you wish to continue?";
                MessageForm.button1text = "Continue";
                MessageForm.button2text = "Cancel";
                MessageForm.config = 2;
                MessageForm.setup();
                MessageForm.ShowDialog();
                // A result of 2 is the second button, which is set up here as "Cancel".
                if (MessageForm.result == 2)
                {
                    DoneRadio1.Checked = true;
                    BC15.ReadLoop.Start();
                    Cursor = Cursors.Default;
                    ConfigureResultLbl10.Text = "";
                    return;
                }
            }

            Cursor = Cursors.WaitCursor;

            BC15.ReadLoop.Pause();
            BC15.LogFileUserComment(LogEvents, "Configuration wizard writes new values");

            // Reads register 0x61 into the commStat field and writes it back twice, keeping only
            // the bits set in 0xFF06; for example, 0x00FF is written back as 0x0006.
            BC15.ReadRegister(false, 0x61, ref commStat, 0);
            BC15.WriteRegister(false, 0x61, commStat & 0xFF06, 0);
            BC15.WriteRegister(false, 0x61, commStat & 0xFF06, 0);

            if (!DoneRadio1.Checked)
            {
                // Maps each Final index to a register: indexes 0 to 95 go to i + 0x180 (0 → 0x180,
                // 95 → 0x1DF), and later indexes go to i + 0x80 (96 → 0xE0). Index 0x24 is also
                // copied to register 0x17, and index nVprtTh1Address to nVPrtTh1BakAddress; both
                // copies are written before the entry's own register.
                for (i = 0; i < arraysize; i++)
                {
                    if ( i < 96)
                    {
                        //Write to 17320 0x280-0x2FF
                        if (i == 0x24) BC15.WriteRegister(LogEvents, 0x17, Final[i], 0);
                        if (i == nVprtTh1Address) BC15.WriteRegister(LogEvents, nVPrtTh1BakAddress , Final[i], 0);
                        BC15.WriteRegister(LogEvents, i + 0x180, Final[i], 0);
                    }
                    else
                    {
                        // Write to 17320 0x300-0x37F
                        BC15.WriteRegister(LogEvents, i + 0x80, Final[i], 0);
                    }
                }
            }
            


            // DoneRadio3 and DoneRadio4 are tested separately from each other, after the writes
            // have finished.
            if (DoneRadio3.Checked)
            {
                //'Reset 17320 firmware
                BC15.LogFileUserComment(LogEvents, "Configuration wizard performs firmware reset");
                BC15.WriteRegister(LogEvents, 0xAB, 0x8000, 0);
            }


            if (DoneRadio4.Checked)
            {

                //Permanent Failure Check
                int protAlertContents = 0;
                int protectionStatus = 0;
                BC15.ReadLoop.Pause();
                // Both status registers are read with logging off, and only the masked bits below
                // decide whether burning is blocked.
                BC15.ReadRegister(false,ProtStatusAddress,ref protAlertContents,0);
                BC15.ReadRegister(false, 0x1A8,ref protectionStatus,0);
                BC15.ReadLoop.Start();
                protAlertContents &= 0x40; //ProtAlertContentsBit
                protectionStatus &= 0x8000; //ProtectionStatusBit
                // If either bit is set, nothing is burned. The "PermFail Error" label later skips
                // the readback comparison and keeps the result red.
                if (protectionStatus != 0 || protAlertContents != 0)
                {
                    //PermFaill Occured

                    MultiButtonForm permFailForm = new MultiButtonForm();
                    permFailForm.formtext = "Permanent Fail Error";
                    permFailForm.messagetext = "Please resolve the permanent fail error before continuing.";
                    permFailForm.button1text = "OK";
                    permFailForm.config = 1;
                    permFailForm.setup();
                    permFailForm.ShowDialog();
                    ConfigureResultLbl10.Text = "PermFail Error";
                }
                else {
                    BC15.LogFileUserComment(LogEvents, "Configuration wizard burns non-volatile memory");
                    // After BurnBlock, bit 0x4 of register 0x61 is checked; if set, the label
                    // becomes "FAIL NVERROR". The comparison below can still replace it with
                    // "FAIL".
                    BC15.BurnBlock(LogEvents);

                    //Check for NVError
                    int nverrorWriteResult = 0;
                    BC15.ReadLoop.Pause();
                    BC15.ReadRegister(false, 0x61, ref nverrorWriteResult, 0);
                    nverrorWriteResult &= 0x4; //NVERORR Bit
                    if (nverrorWriteResult != 0)
                    {
                        ConfigureResultLbl10.Text = "FAIL NVERROR";
                    }
                }
            }

            // Pages 0x18 to 0x1B are named directly. The other three use the address fields as
            // page numbers. The read loop stays paused until the remaining-count refresh below.
            BC15.ReadLoop.Pause();
            BC15.ReadRegisterPage(LogEvents, 0x18, ref page18Words);
            BC15.ReadRegisterPage(LogEvents, 0x19, ref page19Words);
            BC15.ReadRegisterPage(LogEvents, 0x1A, ref page1AWords);
            BC15.ReadRegisterPage(LogEvents, 0x1B, ref page1BWords);
            BC15.ReadRegisterPage(LogEvents, nIChgTermAddress, ref page1CWords);

            BC15.ReadRegisterPage(LogEvents, nFilterCfgAddress, ref page1DWords);
            BC15.ReadRegisterPage(LogEvents, nIAlrtThAddress, ref page0EWords);


            // Compares word i of each page with Final at a fixed offset (0, 0x10,
            // nQRTable00Address, nConfigAddress, 0x40, nVprtTh1Address, 0x60). Any mismatch sets
            // "FAIL". For the nConfigAddress page, a mismatch only counts while i <
            // nVAlrtThAddress, so the words of that page at and past that index are not checked.
            if (ConfigureResultLbl10.Text != "PermFail Error")
            {
                for (i = 0; i <= nSAlrtThAddress; i++)
                {
                    if (Final[i] != page18Words[i]) ConfigureResultLbl10.Text = "FAIL";
                    if (Final[i + 0x10] != page19Words[i]) ConfigureResultLbl10.Text = "FAIL";
                    if (Final[i + nQRTable00Address] != page1AWords[i]) ConfigureResultLbl10.Text = "FAIL";
                    if (Final[i + nConfigAddress] != page1BWords[i])
                    {
                        if (i < nVAlrtThAddress) ConfigureResultLbl10.Text = "FAIL";
                    }
                    if (Final[i + 0x40] != page1CWords[i]) ConfigureResultLbl10.Text = "FAIL";
                    if (Final[i + nVprtTh1Address] != page1DWords[i]) ConfigureResultLbl10.Text = "FAIL";
                    if (Final[i + 0x60] != page0EWords[i]) ConfigureResultLbl10.Text = "FAIL";
                }
            }

            // Any label text other than the three failure codes, including "Programming...", is
            // turned into PASS. The non-short-circuit | gives the same result as || here.
            if (ConfigureResultLbl10.Text == "FAIL" | ConfigureResultLbl10.Text == "FAIL NVERROR" | ConfigureResultLbl10.Text == "PermFail Error")
            {
                ConfigureResultLbl10.ForeColor = MaximRed;
            }
            else {
                ConfigureResultLbl10.Text = "PASS";
                ConfigureResultLbl10.ForeColor = MaximGreen;
            }

            BC15.ReadLoop.Pause();
            // Re-reads the remaining update count after a possible burn. At zero, the burn option
            // DoneRadio4 is disabled so it cannot be chosen again.
            tbMemoryWritesRemaining.Text = BC15.GetRemainingConfigUpdates().ToString();
            if (BC15.GetRemainingConfigUpdates() == 0)
            {
                DoneRadio4.Enabled = false;
            }
            OnWriteUpdated(tbMemoryWritesRemaining.Text);
            BC15.ReadLoop.Start();

            //If Save current configuration in INI checkbox is checked
            if (SaveFileCheckBox.Checked)
            {
                // The export runs whatever the PASS/FAIL result, using the Final values rather
                // than the readback.
                BC15.ExportNVMemory(SaveFilePathBox.Text,Final);
            }
            Cursor = Cursors.Default;

        }

        /// <summary>
        /// Updates the button caption so it shows whether clicking it will also save the
        /// configuration to a file.
        /// </summary>
        private void SaveFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (SaveFileCheckBox.Checked)
            {
                ConfigureUpdateICBtn10.Text = "Update IC and/or Save New Configuration";
            }else
            {
                ConfigureUpdateICBtn10.Text = "Update IC";
            }
        }


        /// <summary>
        /// Programs the device from the parallel ProgrammingAddress/ProgrammingData arrays. It
        /// refuses when no non-volatile updates remain and asks for confirmation when only one
        /// remains. After writing, it either resets the firmware (SkipBurnCheckBox) or checks for
        /// permanent fail, burns, and scans for MTP errors. It then reads the pages back, checks
        /// the non-volatile error bit, compares, and shows the result with the remaining count,
        /// e.g. "FAIL   (3 Writes Remaining)".
        /// </summary>
        private void ProgramProgramBtn11_Click(object sender, EventArgs e)
        {
            int i = 0;
            int programsRemain = 0;
            MultiButtonForm MessageForm = new MultiButtonForm();

            Font    StatusOldFont=null;

            
            int[] page18Words = new int[16];
            int[] page19Words = new int[16];
            int[] page1AWords = new int[16];
            int[] page1BWords = new int[16];
            int[] page1CWords = new int[16];
            int[] page1DWords = new int[16];
            int[] page0EWords = new int[16];

            Cursor = Cursors.WaitCursor;

                        // The old font is kept so that the zero-writes branch can go back to its
                        // face at 12 points. Every other path leaves the label at 20 points.
                        StatusOldFont = ProgramStatusLBL11.Font;
            ProgramStatusLBL11.Font = new System.Drawing.Font(StatusOldFont.Name, 20f);

            ProgramStatusLBL11.Text = "Programming...";
            ProgramStatusLBL11.ForeColor = MaximTeal;
            BC15.ReadLoop.Pause();

            //Check remaining writes
            programsRemain = BC15.GetRemainingConfigUpdates();
            ProgramStatusLBL11.Text = "Programming...(" + programsRemain.ToString() + " Writes Remaining)";
            // Lets the label repaint before the blocking register calls that follow.
            Application.DoEvents();

            // With no updates left, no register is written; the read loop paused above is started
            // again here.
            if (programsRemain == 0)
            {
                Cursor = Cursors.Default;
                ProgramStatusLBL11.ForeColor = MaximRed;
                ProgramStatusLBL11.Font = new Font(StatusOldFont.Name, 12f);
                ProgramStatusLBL11.Text = "There are 0 Writes Remaining on this IC.  \r\nPlease check IC or select another IC to program";
                BC15.ReadLoop.Start();
            }else // Programming
            {

                // Reached only when programsRemain is not zero, so this warning fires at exactly
                // one remaining update.
                if (programsRemain < 2)
                {
                    MessageForm.formtext = "Update Configuration";
                    MessageForm.messagetext = "WARNING: There are only " + programsRemain.ToString() + " configuration changes remaining. Do you wish to continue?";
                    MessageForm.button1text = "Continue";
                    MessageForm.button2text = "Cancel";
                    MessageForm.config = 2;
                    MessageForm.setup();
                    MessageForm.ShowDialog();
                    if (MessageForm.result == 2)
                    {
                        ProgramStatusLBL11.Text = "";
                        Cursor = Cursors.Default;
                        BC15.ReadLoop.Start();
                        return;
                    }
                }

                    BC15.LogFileUserComment(LogEvents, "Programming Tool writes new values");

                    BC15.ReadRegister(false, 0x61, ref commStat, 0);
                    BC15.WriteRegister(false, 0x61, commStat & 0xFF06, 0);
                    BC15.WriteRegister(false, 0x61, commStat & 0xFF06, 0);


                    // An address of -1 skips the entry. Addresses below 0x1E0 are written as they
                    // are, and the rest are shifted down by 0x100 (0x1E0 → 0xE0). Entries at 0x1A4
                    // (the same register the wizard's index 0x24 reaches) and 0x1D0 are also
                    // copied to register 0x17 and to nVPrtTh1BakAddress. These copy checks run
                    // before the -1 test.
                    i = 0;
                    while (i < arraysize)
                    {
                        if (ProgrammingAddress[i] == 0x1A4) BC15.WriteRegister(LogEvents, 0x17, ProgrammingData[i],0);
                        if (ProgrammingAddress[i] == 0x1D0) BC15.WriteRegister(LogEvents, nVPrtTh1BakAddress, ProgrammingData[i], 0);
                        if (ProgrammingAddress[i] == -1)
                        {
                            //SkipWrite
                        }
                        else if (ProgrammingAddress[i] < 0x1E0)
                        {
                            //Write to 0x280-0x2FF
                            BC15.WriteRegister(LogEvents, ProgrammingAddress[i], ProgrammingData[i],0);
                        }
                        else
                        {
                            // Write to 0x300-0x37F
                            BC15.WriteRegister(LogEvents, ProgrammingAddress[i] - 0x100, ProgrammingData[i],0);
                        }
                    i++;

					}


                    // With SkipBurnCheckBox checked, a firmware reset takes the place of the burn
                    // and its error checks.
                    if (SkipBurnCheckBox.Checked)
                    {
                        //'Reset 17320 firmware
                        BC15.LogFileUserComment(LogEvents, "Configuration wizard performs firmware reset");
                        BC15.WriteRegister(LogEvents, 0xAB, 0x8000, 0);
                    }
                    else
                    {
                        //Permanent Failure Check
                        int protAlertContents = 0;
                        int protectionStatus = 0;
                        BC15.ReadLoop.Pause();
                        BC15.ReadRegister(false, ProtStatusAddress, ref protAlertContents, 0);
                        BC15.ReadRegister(false, 0x1A8, ref protectionStatus, 0);
                        BC15.ReadLoop.Start();
                        protAlertContents &= 0x40; //ProtAlertContentsBit
                        protectionStatus &= 0x8000; //ProtectionStatusBit
                        if (protectionStatus != 0 || protAlertContents != 0 )
                        {
                            //PermFaill Occured
                            MultiButtonForm permFailForm = new MultiButtonForm();
                            permFailForm.formtext = "Permanent Fail Error";
                            permFailForm.messagetext = "Please resolve the permanent fail error before continuing.";
                            permFailForm.button1text = "OK";
                            permFailForm.config = 1;
                            permFailForm.setup();
                            permFailForm.ShowDialog();
                            ProgramStatusLBL11.Text = "PERMFAIL ERROR";
                        }
                        else {
                            BC15.LogFileUserComment(LogEvents, "Programming Tool burns non-volatile memory");
                            BC15.BurnBlock(LogEvents);

                            // If the part failed to burn due to MTP, indicate failure.
                            for (i = 0x180; i < 0x1F0; i++)
                            {
                                // Scans Register[0x180..0x1EF] for an MTP error, jumping from
                                // 0x1BC straight to 0x1C4. The first hit sets "FAIL MTP" and ends
                                // the scan.
                                if (i == 0x1BC) i = 0x1C4; // Skip addresses 1BC-1C3
                                if (BC15.Register[i].MTPError)
                                {
                                    ProgramStatusLBL11.Text = "FAIL MTP";
                                    ProgramStatusLBL11.ForeColor = MaximRed;
                                    break;
                                }

                            }
                        }
                    }

                    // The read loop stays paused from here until the end of the method.
                    BC15.ReadLoop.Pause();
                    BC15.ReadRegisterPage(LogEvents, 0x18, ref page18Words);
                    BC15.ReadRegisterPage(LogEvents, 0x19, ref page19Words);
                    BC15.ReadRegisterPage(LogEvents, 0x1A, ref page1AWords);
                    BC15.ReadRegisterPage(LogEvents, 0x1B, ref page1BWords);
                    BC15.ReadRegisterPage(LogEvents, nIChgTermAddress, ref page1CWords);
                    BC15.ReadRegisterPage(LogEvents, nFilterCfgAddress, ref page1DWords);
                    BC15.ReadRegisterPage(LogEvents, nIAlrtThAddress, ref page0EWords);

                    // The non-volatile error bit is only checked when a burn was attempted.
                    if (!SkipBurnCheckBox.Checked)
                    {
                        //Check for NVError
                        int nverrorWriteResult = 0;
                        BC15.ReadRegister(false, 0x61, ref nverrorWriteResult, 0);
                        nverrorWriteResult &= 0x4; //NVERORR Bit
                        if (nverrorWriteResult != 0 )
                        {
                            ProgramStatusLBL11.Text = "FAIL NVERROR";
                        }
                    }

                    // MTP and permanent-fail results skip the comparison. Otherwise the label is
                    // cleared, unless it already holds "FAIL NVERROR", so that an empty label
                    // afterwards means every compared word matched. It uses the same page offsets
                    // as the wizard's comparison.
                    if (ProgramStatusLBL11.Text != "FAIL MTP" && ProgramStatusLBL11.Text != "PERMFAIL ERROR")
                    {
                        if (ProgramStatusLBL11.Text != "FAIL NVERROR") ProgramStatusLBL11.Text = "";
                        for (i = 0; i <= nSAlrtThAddress; i++)
                        {
                            // A -1 in ProgrammingData suppresses only the comparison of that
                            // entry, in whichever page it sits.
                            if (ProgrammingData[i] != -1 && ProgrammingData[i] != page18Words[i]) ProgramStatusLBL11.Text = "FAIL";
                            if (ProgrammingData[i + 0x10] != -1 && ProgrammingData[i + 0x10] != page19Words[i]) ProgramStatusLBL11.Text = "FAIL";
                            if (ProgrammingData[i + nQRTable00Address] != -1 && ProgrammingData[i + nQRTable00Address] != page1AWords[i]) ProgramStatusLBL11.Text = "FAIL";
                            if (ProgrammingData[i + nConfigAddress] != -1 && ProgrammingData[i + nConfigAddress] != page1BWords[i])
                            {
                                // As in the wizard, words of this page at or past nVAlrtThAddress
                                // are not compared.
                                if (i < nVAlrtThAddress) ProgramStatusLBL11.Text = "FAIL";
                            }

                            if (ProgrammingData[i + 0x40] != -1 && ProgrammingData[i + 0x40] != page1CWords[i]) ProgramStatusLBL11.Text = "FAIL";
                            if (ProgrammingData[i + nVprtTh1Address] != -1 && ProgrammingData[i + nVprtTh1Address] != page1DWords[i]) ProgramStatusLBL11.Text = "FAIL";
                            if (ProgrammingData[i + 0x60] != -1 && ProgrammingData[i + 0x60] != page0EWords[i]) ProgramStatusLBL11.Text = "FAIL";
                        }
                    }

                    // The count is re-read so that the status line and OnWriteUpdated reflect any
                    // update used by the burn.
                    programsRemain = BC15.GetRemainingConfigUpdates();
                    OnWriteUpdated(programsRemain.ToString());

                    // Each failure code is coloured red and gets the remaining count appended.
                    // Anything else, including an empty label, becomes "PASS" with the count.
                    // MaximButton1_Click relies on that "PASS" substring.
                    if (ProgramStatusLBL11.Text == "FAIL")
                    {
                        ProgramStatusLBL11.ForeColor = MaximRed;
                        ProgramStatusLBL11.Text = "FAIL   (" + programsRemain.ToString() + " Writes Remaining)";
                    }
                    else if (ProgramStatusLBL11.Text == "FAIL NVERROR")
                    {
                        ProgramStatusLBL11.ForeColor = MaximRed;
                        ProgramStatusLBL11.Text = "FAIL NVERROR   (" + programsRemain.ToString() + " Writes Remaining)";
                    }
                    else if (ProgramStatusLBL11.Text == "FAIL MTP")
                    {
                        ProgramStatusLBL11.ForeColor = MaximRed;
                        ProgramStatusLBL11.Text = "FAIL MTP   (" + programsRemain.ToString() + " Writes Remaining)";
                    }
                    else if (ProgramStatusLBL11.Text == "PERMFAIL ERROR")
                    {
                        ProgramStatusLBL11.ForeColor = MaximRed;
                        ProgramStatusLBL11.Text = "PERMFAIL ERROR   (" + programsRemain.ToString() + " Writes Remaining)";
                    }
                    else {
                        ProgramStatusLBL11.Text = "PASS";
                        ProgramStatusLBL11.ForeColor = MaximGreen;
                        ProgramStatusLBL11.Text = "PASS   (" + programsRemain.ToString() + " Writes Remaining)";
                    }
                    BC15.ReadLoop.Start();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Lets the user pick an INI or TXT file and loads it. The program button stays disabled
        /// unless LoadConfigWizardINIFile returns true. Cancelling the dialog leaves ReadFile
        /// false, so the ERROR path runs and shows ConfigINILoadResult.
        /// </summary>
        private void ProgramSelectINIBtn11_Click(object sender, EventArgs e)
        {
            bool ReadFile=false;

            string UploadedFilePath="";
            OpenFileDialog OpenFileDialog1=null;
            ProgramProgramBtn11.Enabled = false;
            OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.InitialDirectory = System.Environment.SpecialFolder.Personal.ToString();
            OpenFileDialog1.Filter = "INI files (*.ini *.txt)|*.ini;*.txt";
            OpenFileDialog1.FilterIndex = 1;
            ProgramFileStatusLBL11.Text = "Configuration INI File is NOT ready";
            if (OpenFileDialog1.ShowDialog() == DialogResult.OK)
            {
                UploadedFilePath = OpenFileDialog1.FileName;
                // The returned flag alone decides whether the file is reported ready.
                ReadFile = LoadConfigWizardINIFile(OpenFileDialog1.FileName);
                ConfigPathBox.Text = OpenFileDialog1.FileName;
            }

            if (ReadFile)
            {
                ConfigTitleBox.Text = ConfigINIFileTitle;
                ProgramProgramBtn11.Enabled = true;
                ProgramFileStatusLBL11.Text = System.IO.Path.GetFileName(UploadedFilePath) + "     ->  Configuration INI File is READY!";
            }
            else {
                ConfigTitleBox.Text = "ERROR";
                ProgramFileStatusLBL11.Text = "Configuration INI File is NOT ready.\r\n" + ConfigINILoadResult;
            }

        }

        /// <summary>
        /// Repeats the full program-and-verify cycle until WriteVerifyCheckToStopCheckBox is
        /// checked. It counts a pass when the status label contains "PASS" and a failure otherwise,
        /// so the zero-writes refusal counts as a failure. DoEvents lets the stop box be clicked
        /// between cycles.
        /// </summary>
        private void MaximButton1_Click(object sender, EventArgs e)
        {
            int i =0;
            int Fails=0;

            Fails = 0;
            i = 0;
            while(!WriteVerifyCheckToStopCheckBox.Checked)
            {
                ProgramProgramBtn11_Click(sender, e);
                if (ProgramStatusLBL11.Text.Contains("PASS"))
                {
                    i += 1;
                }
                else {
                    Fails += 1;
                }
                // The group box caption shows the running totals, e.g. "12 Writes 1 Failures".
                WriteVerifyTestGroupBox.Text = i.ToString() + " Writes " + Fails.ToString() + " Failures";
                Application.DoEvents();
            }

        }

        /// <summary>
        /// Reads the box as hexadecimal and shows 40960 divided by it as a resistance. The division
        /// is on integers, so "2000" (8192) gives 5 and the label shows "5.00 mOhms". Text that is
        /// not hexadecimal, or a value of zero, throws; the catch then resets the box to "2000".
        /// </summary>
        private void nCGainBox_TextChanged(object sender, EventArgs e)
        {

            float rSense = 0;
            try
            {
                rSense = (float) (40960 / Convert.ToInt32(nCGainBox.Text,16));
                lblSBSRSense.Text = "h (" + rSense.ToString("0.00") + " mOhms)";
            }
            catch
            {
                lblSBSRSense.Text = "h";
                nCGainBox.Text = "2000";
            }
        }
        /// <summary>
        /// Acts only when saving is enabled. If no path is set, it opens the path picker, and if
        /// the path is still empty afterwards, it turns saving off.
        /// </summary>
        private void StoreINICheck(object sender, MouseEventArgs e)
        {
            if (!SaveFileCheckBox.Checked) return;
            if (string.IsNullOrEmpty(SaveFilePathBox.Text)) 
                SelectPathBtn_Click(null,null);
            if (string.IsNullOrEmpty(SaveFilePathBox.Text))
                SaveFileCheckBox.Checked = false;
        }

        /// <summary>
        /// Asks for a save path. The overwrite prompt is built up front but shown only when the
        /// chosen file already exists. Cancelling either dialog leaves SaveFilePathBox unchanged.
        /// </summary>
        private void SelectPathBtn_Click(object sender, EventArgs e)
        {
            MultiButtonForm MessageForm = null;
            MessageForm = new MultiButtonForm();
                        MessageForm.formtext = "Save Configuration to File";
            MessageForm.messagetext = "File Already Exists:";
            MessageForm.button1text = "Overwrite";
            MessageForm.button2text = "Cancel";
            MessageForm.config = 2;
            MessageForm.setup();
            ExportFileDialog.InitialDirectory = System.Environment.SpecialFolder.Personal.ToString();


            if (ExportFileDialog.ShowDialog() == DialogResult.Cancel) return;
            if (System.IO.File.Exists(ExportFileDialog.FileName))
            {
                MessageForm.ShowDialog();
                // Result 2 is the "Cancel" button set up above.
                if (MessageForm.result == 2) return;
            }
            SaveFilePathBox.Text = ExportFileDialog.FileName; // the filename will return the file name and path
           
        }

        private void CheckNudQovflw(object sender, EventArgs e)
        {
            // Stores the control's value in the field that later steps read.
            qovflwThVal = nudQovflwTh.ValueFloat;

        }
        private void CheckNudUnderOCVProtection(object sender, EventArgs e)
        {
            uOCVPVal = nudUnderOCVProtection.ValueFloat;
        }

        /// <summary>
        /// The change is found before uvpVal is updated. It shifts the under-OCV and shutdown
        /// thresholds by the same amount, so for example 2.5 → 2.6 moves 3.0 → 3.1 and 2.2 → 2.3.
        /// Pre-qualification keeps its stored offset from uvpVal.
        /// </summary>
        private void CheckNudUnderVoltageProtection(object sender, EventArgs e)
        {
            double tempDelta;
            tempDelta = nudUnderVoltageProtection.ValueFloat - uvpVal;
            uvpVal = nudUnderVoltageProtection.ValueFloat;


            // Update values of ofsets magnitude immediately then update labels appropriately so our actual values don't change
            uOCVPVal += tempDelta;
            uvShdnVal += tempDelta;
            nudUnderOCVProtection.ValueFloat = uOCVPVal;
            nudUnderVoltageShutdown.ValueFloat = uvShdnVal;
            nudPreQualVoltage.ValueFloat = uvpVal + prequalVoltageVal;

            //Update labels, using existing values
            nudUnderOCVProtection.MaximumFloat = Math.Min(5.1,Math.Min(uvpVal + 1.24, emptyVoltageVal));
            nudUnderOCVProtection.MinimumFloat = Math.Max(0,uvpVal);
            nudUnderVoltageShutdown.MaximumFloat = uvpVal + 0.28; 
            nudUnderVoltageShutdown.MinimumFloat = uvpVal - 0.32;
            nudPreQualVoltage.MaximumFloat = uvpVal + 0.3;
            nudPreQualVoltage.MinimumFloat = uvpVal - 0.32;

        }
        private void CheckNudPreQualVoltage(object sender, EventArgs e)
        {
           // Stored as an offset from uvpVal, which lets CheckNudUnderVoltageProtection keep it
           // when uvpVal changes.
           prequalVoltageVal = nudPreQualVoltage.ValueFloat - uvpVal;
        }
        private void CheckNudUnderVoltageShutdown(object sender, EventArgs e)
        {
           uvShdnVal = nudUnderVoltageShutdown.ValueFloat;
        }
        private void CheckNudOverdischargeCurrSlow(object sender, EventArgs e)
        {
           odcpVal = nudOverdischargeCurrSlow.ValueFloat;
        }
        private void CheckNudOverdischargeCurrFast(object sender, EventArgs e)
        {
            odthVal = nudOverdischargeCurrFast.ValueFloat;
        }
        private void CheckNudShortCircuitCurrent(object sender, EventArgs e)
        {
            scthVal = nudShortCircuitCurrent.ValueFloat;
        }
        private void CheckNudFaultReleaseCurrent(object sender, EventArgs e)
        {
           currDetVal = nudFaultReleaseCurrent.ValueFloat;
        }
        /// <summary>
        /// T1, T2, Twarm, T3, T4 and the too-hot discharge value form a chain. Each is clamped
        /// between its neighbours' stored values and within -128..127. For example, with t2Val =
        /// 45, entering 50 gives 45. Text that does not parse as a signed byte, such as "200" or
        /// "abc", resets to the lower bound.
        /// </summary>
        private void CheckTbT1Changed(object sender, EventArgs e){
            int lowBound = -128;
            int upperBound = Math.Min(127, t2Val);
            sbyte tempInt;

            if (SByte.TryParse(tbT1.Text, out tempInt) ) {
                t1Val = SByte.Parse(tbT1.Text);
                if (t1Val < lowBound)
                {
                    t1Val = lowBound;
                    tbT1.Text = t1Val.ToString();
                }else if (t1Val > upperBound)
                {
                    t1Val = upperBound;
                    tbT1.Text = t1Val.ToString();
                }
            }else{
            t1Val = lowBound;
            tbT1.Text = t1Val.ToString();
            }
		}
        /// <summary>
        /// The lower bound comes from t1Val and the upper from tWarmVal, so editing T2 cannot
        /// reorder it against its neighbours.
        /// </summary>
        private void CheckTbT2Changed(object sender, EventArgs e){
            int lowBound = Math.Max(-128,t1Val);
            int upperBound = Math.Min(127,tWarmVal);
            sbyte tempInt;

            if (SByte.TryParse(tbT2.Text, out tempInt) )
            {
                t2Val = SByte.Parse(tbT2.Text);
                if (t2Val < lowBound)
                {
                    t2Val = lowBound;
                    tbT2.Text = t2Val.ToString();
                }else if (t2Val > upperBound)
                {
                    t2Val = upperBound;
                    tbT2.Text = t2Val.ToString();
                }
            }else{
            t2Val = lowBound;
            tbT2.Text = t2Val.ToString();
            }
		}
        /// <summary>
        /// Clamped between t2Val and t3Val.
        /// </summary>
        private void CheckTbTwarmChanged(object sender, EventArgs e){
            int lowBound = Math.Max(-128,t2Val);
            int upperBound = Math.Min(127,t3Val);
            sbyte tempInt;

            if (SByte.TryParse(tbTwarm.Text, out tempInt))
            {
                tWarmVal = SByte.Parse(tbTwarm.Text);
                if (tWarmVal < lowBound)
                {
                    tWarmVal = lowBound;
                    tbTwarm.Text = tWarmVal.ToString();
                }else if (tWarmVal > upperBound)
                {
                    tWarmVal = upperBound;
                    tbTwarm.Text = tWarmVal.ToString();
                }
            }else{
            tWarmVal = lowBound;
            tbTwarm.Text = tWarmVal.ToString();
            }
		}
        /// <summary>
        /// Clamped between tWarmVal and t4Val.
        /// </summary>
        private void CheckTbT3Changed(object sender, EventArgs e){
            int lowBound = Math.Max(-128,tWarmVal);
            int upperBound = Math.Min(127,t4Val);
            sbyte tempInt;

            if (SByte.TryParse(tbT3.Text, out tempInt))
            {
                t3Val = SByte.Parse(tbT3.Text);
                if (t3Val < lowBound)
                {
                    t3Val = lowBound;
                    tbT3.Text = t3Val.ToString();
                }else if (t3Val > upperBound)
                {
                    t3Val = upperBound;
                    tbT3.Text = t3Val.ToString();
                }
            }else{
            t3Val = lowBound;
            tbT3.Text = t3Val.ToString();
            }
		}
        /// <summary>
        /// Clamped between t3Val and tooHotDischargeVal, the next value up the chain.
        /// </summary>
        private void CheckTbT4Changed(object sender, EventArgs e){
            int lowBound = Math.Max(-128,t3Val);
            int upperBound = Math.Min(127,tooHotDischargeVal);
            sbyte tempInt;

            if (SByte.TryParse(tbT4.Text, out tempInt)){
                t4Val = SByte.Parse(tbT4.Text);
                if (t4Val < lowBound)
                {
                    t4Val = lowBound;
                    tbT4.Text = t4Val.ToString();
                }else if (t4Val > upperBound)
                {
                    t4Val = upperBound;
                    tbT4.Text = t4Val.ToString();
                }
            }else{
            t4Val = lowBound;
            tbT4.Text = t4Val.ToString();
            }
		}
        /// <summary>
        /// Parses as int rather than sbyte and clamps between t4Val and t4Val + nVEmptyAddress.
        /// Text that does not parse resets to t4Val.
        /// </summary>
        private void CheckTooHotDischargeChanged(object sender, EventArgs e){
            int lowBound = t4Val;
            int upperBound = t4Val + nVEmptyAddress;
            int tempInt;

            if (int.TryParse(tbTooHotDischarge.Text, out tempInt) ){
                tooHotDischargeVal = Int32.Parse(tbTooHotDischarge.Text);
                if (tooHotDischargeVal < lowBound)
                {
                    tooHotDischargeVal = lowBound;
                    tbTooHotDischarge.Text = tooHotDischargeVal.ToString();
                }else if (tooHotDischargeVal > upperBound)
                {
                    tooHotDischargeVal = upperBound;
                    tbTooHotDischarge.Text = tooHotDischargeVal.ToString()	;
                }
            }else{
            tooHotDischargeVal = lowBound;
            tbTooHotDischarge.Text = tooHotDischargeVal.ToString()	;
            }
		}
        /// <summary>
        /// Clamped between the larger of nMiscCfgAddress and tooHotDischargeVal, and 125. Text that
        /// does not parse resets to that lower bound.
        /// </summary>
        private void CheckDieHotChanged(object sender, EventArgs e){
            int lowBound = Math.Max(nMiscCfgAddress,tooHotDischargeVal);
            int upperBound = 125;
            int tempInt;

            if (int.TryParse(tbDieHot.Text, out tempInt)) {
                dieHotVal = int.Parse(tbDieHot.Text);
                if (dieHotVal < lowBound)
                {
                    dieHotVal = lowBound;
                    tbDieHot.Text = dieHotVal.ToString();
                }else if (dieHotVal > upperBound)
                {
                    dieHotVal = upperBound;
                    tbDieHot.Text = dieHotVal.ToString();
                }
            }else{
            dieHotVal = lowBound;
            tbDieHot.Text = dieHotVal.ToString();
            }
		}
        /// <summary>
        /// A successful sbyte parse is already within -128..127, so only the parse-failure path
        /// changes the text, resetting it to -128.
        /// </summary>
        private void CheckTpermFailHotChanged(object sender, EventArgs e){
            sbyte lowBound = -128;
            sbyte upperBound = 127;
            sbyte tempInt;

            if (sbyte.TryParse(tbTpermFailHot.Text, out tempInt)) {
                tPermFailHotVal = sbyte.Parse(tbTpermFailHot.Text);
                if (tPermFailHotVal < lowBound)
                {
                    tPermFailHotVal = lowBound;
                    tbTpermFailHot.Text = tPermFailHotVal.ToString();
                }else if (tPermFailHotVal > upperBound)
                {
                    tPermFailHotVal = upperBound;
                    tbTpermFailHot.Text = tPermFailHotVal.ToString();
                }
            }else{
            tPermFailHotVal = lowBound;
            tbTpermFailHot.Text = tPermFailHotVal.ToString();
            }
		}
        /// <summary>
        /// Stores the permanent-fail level as an offset above ovpVal, so CheckDeltatoOVPChanged and
        /// CheckChargingVoltageRoomChanged can keep it when the OVP level moves. The row
        /// percentages are refreshed for all four temperature ranges.
        /// </summary>
        private void CheckPermOVPFailChanged(object sender, EventArgs e)
        {
            deltatoPermFailVal = nudPermOVPFail.ValueFloat - ovpVal;
            permOVPFailVal = deltatoPermFailVal + ovpVal;

           lblPermOVPFail.Text = permOVPFailVal.ToString() + "V";
			updateRowPercentagesCold();
			updateRowPercentagesRoom();
			updateRowPercentagesWarm();
			updateRowPercentagesHot();

        }

        /// <summary>
        /// OVP is held as an offset above the room charging voltage; release and permanent fail
        /// keep their own stored offsets. For example, room 4.2 V and OVP 4.3 V give an offset of
        /// 0.1. With a 0.05 release offset, release is 4.25 inside a 4.15..4.30 range, and
        /// permanent fail must lie in 4.34..4.64.
        /// </summary>
        private void CheckDeltatoOVPChanged(object sender, EventArgs e)
        {
            deltatoOVPVal = nudOVPRoom.ValueFloat - chargingVoltageRoomVal;
            ovpVal = chargingVoltageRoomVal + deltatoOVPVal;
            // Scaling by 100 before subtracting and dividing back computes ovpVal minus
            // deltatoOVPRVal.
            ovprVal = ((ovpVal*100) - (deltatoOVPRVal*100))/100;
            permOVPFailVal = ovpVal + deltatoPermFailVal;

            nudOVPReleaseRoom.MaximumFloat = ovpVal;
            nudOVPReleaseRoom.MinimumFloat = ovpVal - 0.15;
            nudOVPReleaseRoom.ValueFloat = ovprVal;

            nudPermOVPFail.MaximumFloat = ovpVal + 0.04 + 0.3;
            nudPermOVPFail.MinimumFloat = ovpVal + 0.04;
            nudPermOVPFail.ValueFloat = permOVPFailVal;
            lblPermOVPFail.Text = permOVPFailVal.ToString() + "V";
           
            updateDeltatoOVPLabels();
            updateDeltatoOVPReleaseLabels();

			updateRowPercentagesCold();
			updateRowPercentagesRoom();
			updateRowPercentagesWarm();
			updateRowPercentagesHot();
        }
        private void CheckDeltatoOVPRChanged(object sender, EventArgs e)
        {
            // Stored as an offset below ovpVal, which CheckDeltatoOVPChanged reuses to place the
            // release level when OVP changes.
            deltatoOVPRVal = ovpVal - nudOVPReleaseRoom.ValueFloat;
            ovprVal = ovpVal - deltatoOVPRVal;
            updateDeltatoOVPReleaseLabels();
        }
        private void CheckChargingVoltageRoomChanged(object sender, EventArgs e)
        {
			// The offsets are counted in 0.02 V steps from the old values, before the new room
			// value is read. Cold and warm are then rebuilt from the new room value and hot from
			// the new warm value. For example, with room 4.2 and cold 4.1 (5 steps), a new room
			// value of 4.3 puts cold at 4.2.
			int coldOffset = (int)Math.Round((chargingVoltageRoomVal - chargingVoltageColdVal)/0.02);
			int warmOffset = (int)Math.Round((chargingVoltageRoomVal - chargingVoltageWarmVal)/0.02);
			int hotOffset = (int)Math.Round((chargingVoltageWarmVal - chargingVoltageHotVal)/0.02);

            chargingVoltageRoomVal = nudChargingVoltageRoom.ValueFloat;
            chargingVoltageColdVal = chargingVoltageRoomVal - 0.02*coldOffset;
            chargingVoltageWarmVal = chargingVoltageRoomVal - 0.02*warmOffset;
            chargingVoltageHotVal = chargingVoltageWarmVal - 0.02*hotOffset;

			// OVP, release and permanent fail follow the new room voltage through their stored
			// offsets.
			ovpVal = chargingVoltageRoomVal + deltatoOVPVal;
			ovprVal = ((ovpVal*100) - (deltatoOVPRVal*100))/100;
			permOVPFailVal = ovpVal + deltatoPermFailVal;

            updateRoomVoltageInfo();
            updateColdVoltageInfo();
            updateWarmVoltageInfo();
            updateHotVoltageInfo();

			updateRowPercentagesCold();
			updateRowPercentagesRoom();
			updateRowPercentagesWarm();
			updateRowPercentagesHot();
        }
        private void CheckChargingVoltageColdChanged(object sender, EventArgs e)
        {
            chargingVoltageColdVal = nudChargingVoltageCold.ValueFloat;
            updateColdVoltageInfo();
			updateRowPercentagesCold();
        }
        private void CheckChargingVoltageWarmChanged(object sender, EventArgs e)
        {
			// Keeps hot the same number of 0.02 V steps below warm, measured before warm changes:
			// with warm 4.1 and hot 4.0 (5 steps), a new warm of 4.2 moves hot to 4.1.
			int offset = (int)Math.Round((chargingVoltageWarmVal - chargingVoltageHotVal)/0.02);
            chargingVoltageWarmVal = nudChargingVoltageWarm.ValueFloat;
			chargingVoltageHotVal = chargingVoltageWarmVal - 0.02*offset;
            updateWarmVoltageInfo();
            updateHotVoltageInfo();
			updateRowPercentagesWarm();
			updateRowPercentagesHot();
        }
        private void CheckChargingVoltageHotChanged(object sender, EventArgs e)
        {
            // Only the hot value changes here, so only the hot-range information and percentages
            // are refreshed.
            chargingVoltageHotVal = nudChargingVoltageHot.ValueFloat;
            updateHotVoltageInfo();
			updateRowPercentagesHot();
        }
        private void CheckChargingCurrentRoomChanged(object sender, EventArgs e)
        {
            // Converts the control's value to text and parses it back as a double before
            // refreshing the charging-current information.
            chargingCurrentRoomVal = Double.Parse(nudChargingCurrentRoom.Value.ToString());
            updateChargingCurrentInfo();
        }
    }
}
