/*
 * Parses a model file of TITLE and DEVICE assignments, register-alias assignments and 0x-prefixed
 * words that form the model table, and then loads it into the gauge. WriteAndVerify runs the work
 * synchronously in a progress box. Under write enable, out of hibernation and with the model
 * unlocked, it writes the table, reads it back and compares it word by word. After relocking it
 * sets the alias registers, deferring LDMDL and POR to the end, then writes selected registers
 * again. VerifyFile runs only the register phases against cached values, with no device writes.
 */
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions.ModelGauge
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using System.Windows.Forms;
    using ProgramData = Data.ProgramData;
    
    class IniFile
    {
        /// <summary>
        /// Register assignments from the file, in file order; they are applied after the model
        /// table.
        /// </summary>
        private List<RegisterValuePair<Int32>> m_IniRegisterValuePairs = new List<RegisterValuePair<Int32>>();

        /// <summary>
        /// Model table words in file order; the constructor trims them to exactly
        /// ModelData.NumOfRegisters entries.
        /// </summary>
        private List<Int32> m_ModelData = new List<Int32>();
        
        /// <summary>
        /// Raised once for each register the file sets, before its device write, including when
        /// writing to the device is off.
        /// </summary>
        public event EventHandler<RegisterEventArgs> IniRegisterWritten;

        public String FilePath { get; private set; }

        public String Title { get; private set; }

        public String Device { get; private set; }

        public IniFile(String filePath)
        {
            this.FilePath = filePath;

            Int32 lineNumber = 0;
            foreach (String line in File.ReadAllLines(this.FilePath))
            {
                lineNumber++;
                try
                {
                    // Text after the first '#' or ';' is a comment, so "0x1A ; note" becomes
                    // "0x1A", and lines that are only comments are skipped.
                    String contents = line.Split(new Char[] { '#', ';' })[0].Trim();
                    if (contents.Length == 0) continue;

                    // Only a single '=' makes an assignment; "A=B=C" yields three parts and falls
                    // through to the format error below.
                    String[] assignment = contents.Split('=');

                    if (assignment.Length == 2)
                    {
                        String ident = assignment[0].Trim();
                        String value = assignment[1].Trim();

                        if (ident.InsensitivelyEquals("TITLE")) this.Title = value;
                        else if (ident.InsensitivelyEquals("DEVICE")) this.Device = value;
                        else
                        {
                            // Any other identifier is taken as a register alias, and the
                            // register's HasSignBit selects a signed or unsigned parse of the
                            // value.
                            ProgramData.Register reg = ModelData.TranslateRegisterAlias(ident);
                            if (reg.HasSignBit)
                                m_IniRegisterValuePairs.Add(new RegisterValuePair<Int32>(reg, value.ConvertSigned()));
                            else
                                m_IniRegisterValuePairs.Add(new RegisterValuePair<Int32>(reg, (Int32)value.ConvertUnsigned()));
                        }
                    }
                    else if (contents.InsensitivelyPrefixed("0x"))
                    {
                        // Unsigned words are cast to Int32, and a parse failure becomes a
                        // FormatException for the line.
                        try { m_ModelData.Add((Int32)contents.ConvertUnsigned()); }
                        catch { throw Exceptions.New<FormatException>("Invalid INI entry is found."); }
                    }
                    else throw Exceptions.New<FormatException>("INI line format is invalid.", lineNumber, line);
                }
                catch (Exception ex)
                {
                    // Every failure is rethrown with the line number and raw text, wrapping the
                    // inner message, so the first bad line aborts the whole load.
                    throw Exceptions.New<FormatException>("At line {0} - \"{1}\".\r\n{2}", lineNumber, line, ex.Message);
                }
            }
            
            if (m_ModelData.Count != ModelData.NumOfRegisters)
            {
                // A larger table is accepted only if it is a whole number of rows; e.g. with 8
                // columns and 24 registers, 40 words pass, while 20 or 30 words throw.
                if (m_ModelData.Count < ModelData.NumOfRegisters || !m_ModelData.Count.IsMultipleOf(ModelData.NumOfColumns))
                    throw Exceptions.New<Exception>("Invalid table size - {0} word(s).", m_ModelData.Count);
                // Drops the first row and keeps the next NumOfRegisters words; in the 8 by 24
                // example, words 8 to 31 are kept.
                m_ModelData = m_ModelData.Skip(ModelData.NumOfColumns).Take(ModelData.NumOfRegisters).ToList();
            }
        }

        /// <summary>
        /// Worker errors are rethrown on the caller's thread, so ModelDataLoaded is raised only on
        /// success, in verify-only mode as well.
        /// </summary>
        public void WriteAndVerify(Form form, Boolean verifyOnly)
        {
            ProgressBoxWorker worker = new ProgressBoxWorker(form);
            worker.Caption = (verifyOnly ? "Verify" : "Load") + " Model";
            worker.Message = (verifyOnly ? "Verifying" : "Loading") + " custom model from " + Path.GetFileName(this.FilePath).EncloseDoubleQutoes();
            worker.ProgressDetails = "";
            worker.Cancellable = false;
            worker.UserData = this;
            worker.SetProgressBarBlockStyle();
            if (verifyOnly) worker.DoWork += onVerifyOnlyWorkerDo;
            else worker.DoWork += onWriteAndVerifyWorkerDo;
            worker.RunWorkerSync();
            if (worker.Error != null) throw worker.Error;
            HAL.NotifyModelDataLoaded();
        }

        public void VerifyFile()
        {
            // No-op progress and writingDev false: only cached register values change and events
            // fire, and the model table is left untouched.
            writeIniRegisters(this, (_progress, _message) => { }, false);
            rewriteIniRegisters(this, (_progress, _message) => { }, false);
        }

        private void onWriteAndVerifyWorkerDo(object sender, EventArgs e)
        {
            ProgressBoxWorker worker = (ProgressBoxWorker)sender;
            // The worker carries the IniFile in UserData, which WriteAndVerify sets to this
            // instance.
            IniFile iniFile = (IniFile)worker.UserData;
            writeAndVerify(worker, iniFile, false);
            worker.CompleteProgress("All done successfully");
        }

        private void onVerifyOnlyWorkerDo(object sender, EventArgs e)
        {
            ProgressBoxWorker worker = (ProgressBoxWorker)sender;
            IniFile iniFile = (IniFile)worker.UserData;
            writeAndVerify(worker, iniFile, true);
            worker.CompleteProgress("All done successfully");
        }

        private static void writeAndVerify(ProgressBoxWorker worker, IniFile iniFile, Boolean verifyOnly)
        {
            // The value-changed tap flag stays held for the whole sequence, including the 1 s
            // delay after write access is restored.
            using (HAL.ModelGaugeRegisters.ValueChangedEventTap().GetOneTimeFlag())
            {
                HAL.ModelGaugeRegisters.SetValueOvr(false);

                // Disposing this flag restores write access before the final delay, even if the
                // inner work throws.
                using (HAL.GetWriteEnableOneTimeFlag())
                {
                    writeAndVerifyWhileWriteable(worker, iniFile, verifyOnly);
                }

                Delay.Milliseconds(1000);
            }
        }

        private static void writeAndVerifyWhileWriteable(ProgressBoxWorker worker, IniFile iniFile, Boolean verifyOnly)
        {
            worker.UpdateProgress(0, "Exiting hibernation ...");
            // Nesting sets the order: hibernation exit, then unlock, then the table work. The
            // using blocks undo them in reverse, also when the table check throws.
            using (HAL.GetHibExitOneTimeFlag())
            {
                worker.UpdateProgress(10, "Unlocking model access ...");
                using (ModelData.GetUnlockOneTimeFlag())
                {
                    if (!verifyOnly)
                    {
                        worker.UpdateProgress(20, "Writing model data ...");
                        // The write is followed by a 100 ms pause before the read-back.
                        ModelData.WriteRegisters(iniFile.m_ModelData);
                        Delay.Milliseconds(100);
                    }

                    worker.UpdateProgress(30, "Verifying model data ...");
                    ModelData.ReadRegisters();
                    Int32 index = 0;
                    // One index runs across all rows, so RegisterTable must list registers in the
                    // same row-major order as the file's words; any mismatch aborts.
                    foreach (ProgramData.Register[] row in ModelData.RegisterTable)
                    {
                        foreach (ProgramData.Register reg in row)
                        {
                            if (reg.IntValue != iniFile.m_ModelData[index++])
                                throw Exceptions.New<Exception>("IC table does not match.");
                        }
                    }

                    // The model is relocked when the unlock flag is disposed just after this
                    // message; the register phases run locked but still out of hibernation.
                    worker.UpdateProgress(40, "Locking model access ...");
                }

                // Each register phase reports 0 to 100, scaled into 50–75 and 75–100; e.g. 80 in
                // the first phase shows as 50 + 25 * 80 / 100 = 70.
                if (!verifyOnly)
                {
                    // Write INI registers

                    writeIniRegisters(iniFile, (_progress, _message) =>
                        worker.UpdateProgress(50 + 25 * _progress / 100, _message), true);

                    // Rewrite a couple of registers

                    rewriteIniRegisters(iniFile, (_progress, _message) =>
                        worker.UpdateProgress(75 + 25 * _progress / 100, _message), true);
                }
            }
        }

        private static void writeIniRegisters(IniFile iniFile, Action<Int32, String> updateProgress, Boolean writingDev)
        {
            // Either bit may resolve to null, in which case its deferred step below is skipped.
            ProgramData.Bit PORBit = HAL.ResolveBit(HAL.PORBitItemName);
            ProgramData.Bit LDMDLBit = HAL.ResolveBit(HAL.LDMDLBitItemName);

            // in order to avoid load model bit being automatically cleared as an unintended side effect
            for (Int32 i = 0; i < iniFile.m_IniRegisterValuePairs.Count;i++ )
            {
                ProgramData.Register reg = iniFile.m_IniRegisterValuePairs[i].Register;
                Int32 val = iniFile.m_IniRegisterValuePairs[i].Value;
                // Loop progress covers 0–80; with 4 pairs it reports 0, 20, 40 and 60, and an
                // empty list skips the loop without dividing.
                updateProgress(80 * i / iniFile.m_IniRegisterValuePairs.Count, "Setting " + reg.Name + " ...");
                // The cached value is set even for the POR and LDMDL registers, so their later
                // single write carries the file's value together with the flag change.
                reg.IntValue = val;
                if (PORBit != null && PORBit.Register == reg) continue; // processed later
                if (LDMDLBit != null && LDMDLBit.Register == reg) continue; // processed later
                ThreadTool.SafeInvoke(iniFile.IniRegisterWritten, iniFile, new RegisterEventArgs(reg));
                if (writingDev) reg.WriteDev();
            }

            updateProgress(80, "Waiting for LoadModel bit clear ...");
            if (LDMDLBit != null)
            {
                // The LDMDL bit is asserted only in the cached value; the device write happens
                // below, after 0x20 is also ORed into the register.
                HAL.AssertBit(HAL.LDMDLBitItemName, false);
                ThreadTool.SafeInvoke(iniFile.IniRegisterWritten, iniFile, new RegisterEventArgs(LDMDLBit.Register));
                if (writingDev)
                {
                    LDMDLBit.Register.IntValue |= 0x20;
                    LDMDLBit.Register.WriteDev();
                    Int32 recurCnt = 0;
                    // Polls the device every 200 ms until the bit reads deasserted; the check
                    // before each delay throws at count 26, after about 5.2 s.
                    while (!HAL.IsBitDeasserted(HAL.LDMDLBitItemName))
                    {
                        if (recurCnt > 25)
                            throw Exceptions.New<Exception>("Time out to wait for LoadModel bit clear.");

                        Delay.Milliseconds(200);
                        recurCnt++;
                    }
                }
            }

            updateProgress(90, "Clearing POR flag");
            if (PORBit != null)
            {
                // POR is cleared last, after loading the model, and written with the register's
                // other bits as set from the file.
                HAL.DeassertBit(HAL.PORBitItemName, false);
                ThreadTool.SafeInvoke(iniFile.IniRegisterWritten, iniFile, new RegisterEventArgs(PORBit.Register));
                if (writingDev) PORBit.Register.WriteDev();
            }

            updateProgress(100, "INI registers written");
        }

        private static void rewriteIniRegisters(IniFile iniFile, Action<Int32, String> updateProgress, Boolean writingDev)
        {
            // Registers in ModelData.Rewritings are written a second time, but only when the file
            // assigns them; the rest are skipped.
            for (Int32 i = 0; i < ModelData.Rewritings.Length; i++)
            {
                ProgramData.Register rewriting = ModelData.Rewritings[i];
                updateProgress(100 * i / ModelData.Rewritings.Length, "Resetting " + rewriting.Name + " ...");
                if (iniFile.m_IniRegisterValuePairs.Registers().Contains(rewriting))
                {
                    // The value is read back from the file's pair for that register, not from the
                    // current cached value.
                    rewriting.IntValue = iniFile.m_IniRegisterValuePairs.Single(_pair => _pair.Register == rewriting).Value;
                    ThreadTool.SafeInvoke(iniFile.IniRegisterWritten, iniFile, new RegisterEventArgs(rewriting));
                    if (writingDev) rewriting.WriteDev();
                }
            }
        }
    }
}
