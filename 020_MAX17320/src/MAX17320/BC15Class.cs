using System;
using System.IO;
using System.Threading;

namespace MAX17320
{
    /// <summary>
    /// The chip service the configuration wizard works through. Register caches the chip's
    /// 0x000-0x1FF address space; the reads and writes go over the adapter's I2C (8-bit slave
    /// address 0x6C for 0x000-0x0FF and 0x16 for 0x100-0x1FF, 16-bit words low byte first) or,
    /// with mode 1, its 1-Wire bus. ReadLoop keeps one page fresh in the background, the
    /// Current/AvgCurrent page by default.
    /// </summary>
    public class BC15Class
    {
        private const int CommandAddress = 0x60;
        private const int CommStatAddress = 0x61;
        private const int UpdatesAddress = 0x1FD;
        private const int CopyNVBlock = 0xE904;
        private const int RecallNV = 0xE001;
        private const int RecallUpdates = 0xE2FA;
        private const int NVCopies = 7;

        // Names of the NV registers the wizard knows, for the INI file comments: index and name.
        private const string NVNames = "0C nVAlrtTh,0D nTAlrtTh,0E nIAlrtTh,0F nSAlrtTh,1C nIChgTerm,1D nFilterCfg,1E nVEmpty," +
            "1F nLearnCfg,20 nQRTable00,21 nQRTable10,22 nQRTable20,23 nQRTable30,25 nFullCapNom,28 nBattStatus,29 nFullCapRep," +
            "30 nConfig,32 nMiscCfg,33 nDesignCap,34 nSBSCfg,35 nPackCfg,36 nRelaxCfg,37 nConvCfg,38 nNVCfg0,39 nNVCfg1,3A nNVCfg2," +
            "3B nHibCfg,42 nChgCfg,46 nFullSOCThr,48 nCGain,49 nTCurve,4A nThermCfg,4B nTOff,4C nManfctrName0,4D nManfctrName1," +
            "4E nManfctrName2,4F nRSense,50 nVPrtTh1,51 nTPrtTh1,52 nTPrtTh3,53 nIPrtTh1,54 nBalTh,55 nTPrtTh2,56 nProtMiscTh," +
            "57 nProtCfg,58 nJEITAC,59 nJEITAV,5A nOVPCfg,5C nDelayCfg,5D nODSCTh,5E nODSCCfg,5F nProtCfg2,62 nAgeFcCfg," +
            "63 nDesignVoltage,65 nRFastVShdn,66 nManfctrDate,67 nFirstUsed,68 nSerialNumber0,69 nSerialNumber1,6A nSerialNumber2," +
            "6B nDeviceName0,6C nDeviceName1,6D nDeviceName2,6E nDeviceName3,6F nDeviceName4";

        public RegisterClass[] Register = new RegisterClass[0x200];
        public ReadLoopHandler ReadLoop = new ReadLoopHandler();
        public string LogFilePath = "MAX17320.log";
        private readonly MAXUSBInterfaceRevB adapter;

        public BC15Class(MAXUSBInterfaceRevB adapter)
        {
            this.adapter = adapter;
            for (int i = 0; i < Register.Length; i++)
            {
                Register[i] = new RegisterClass();
                Register[i].MemoryAddress = i;
                Register[i].I2CSlaveAddress = SlaveAddress(i);
            }
            foreach (string entry in NVNames.Split(','))
                Register[0x180 + Convert.ToInt32(entry.Substring(0, 2), 16)].Name = entry.Substring(3);
            ReadLoop.Page = 0x01;
            ReadLoop.UpdateRegistersHandler = () => ReadRegisterPage(false, ReadLoop.Page, ref ReadLoop.result);
            ReadLoop.UpdateFormHandler = () => { };
            ReadLoop.SetDelayBetweenPageReads(500);
        }

        private static byte SlaveAddress(int address)
        {
            return (byte)(address < 0x100 ? 0x6C : 0x16);
        }

        /// <summary>
        /// Register address of the wizard's NV index: 0x180 + i, and 0x0E0 + i - 96 from index 96.
        /// </summary>
        public static int NVAddress(int index)
        {
            return index < 96 ? 0x180 + index : 0x0E0 + index - 96;
        }

        /// <summary>
        /// On a failed read, value keeps what the caller passed in.
        /// </summary>
        public void ReadRegister(bool log, int address, ref int value, int mode = 0)
        {
            lock (adapter)
            {
                if (mode == 1)
                    adapter.ReadWord_1W((ushort)address, ref value);
                else
                    adapter.ReadWord_TW(SlaveAddress(address), (ushort)address, ref value);
                if (adapter.SlaveOK)
                    Register[address].Data = value;
            }
            LogFileUserComment(log, string.Format("Read 0x{0:X3} = 0x{1:X4}", address, value));
        }

        public void WriteRegister(bool log, int address, int value, int mode = 0)
        {
            lock (adapter)
            {
                if (mode == 1)
                    adapter.WriteWord_1W((ushort)address, value);
                else
                    adapter.WriteWord_TW(SlaveAddress(address), (ushort)address, value);
                Register[address].Data = value & 0xFFFF;
            }
            LogFileUserComment(log, string.Format("Write 0x{0:X3} = 0x{1:X4}", address, value & 0xFFFF));
        }

        /// <summary>
        /// Reads the 16 words of page p, addresses p * 16 to p * 16 + 15.
        /// </summary>
        public void ReadRegisterPage(bool log, int page, ref int[] words)
        {
            int address = page * 16;
            lock (adapter)
            {
                adapter.ReadPage_TW(SlaveAddress(address), (ushort)address, ref words);
                if (adapter.SlaveOK)
                    for (int i = 0; i < 16; i++)
                        Register[address + i].Data = words[i];
            }
            LogFileUserComment(log, string.Format("Read page 0x{0:X3}", address));
        }

        /// <summary>
        /// Reads the 112 NV words (pages 0x18 to 0x1D and 0x0E) in the wizard's NV index order.
        /// </summary>
        public int[] ReadNV()
        {
            int[] nvData = new int[112];
            int[] page = new int[16];
            for (int p = 0; p < 7; p++)
            {
                ReadRegisterPage(false, p < 6 ? 0x18 + p : 0x0E, ref page);
                Array.Copy(page, 0, nvData, 16 * p, 16);
            }
            return nvData;
        }

        /// <summary>
        /// The chip keeps one bit for each NV copy made; the rest of its copies remain.
        /// </summary>
        public int GetRemainingConfigUpdates()
        {
            int used = 0;
            WriteRegister(false, CommandAddress, RecallUpdates);
            ReadRegister(false, UpdatesAddress, ref used);
            int remaining = NVCopies;
            for (int bit = 0; bit < NVCopies; bit++)
                if ((used & (1 << bit)) != 0)
                    remaining--;
            return remaining;
        }

        /// <summary>
        /// Copies the shadow RAM into NV, waits while CommStat shows NVBusy (bit 1), then recalls
        /// NV and marks each NV register whose recalled word differs from the one written
        /// (MTPError, at 0x180 + index).
        /// </summary>
        public void BurnBlock(bool log)
        {
            int[] written = new int[112];
            for (int i = 0; i < 112; i++)
                written[i] = (int)Register[NVAddress(i)].Data;
            WriteRegister(log, CommandAddress, CopyNVBlock);
            int commStat = 0x0002;
            for (int tries = 0; tries < 100 && (commStat & 0x0002) != 0; tries++)
            {
                Thread.Sleep(10);
                ReadRegister(false, CommStatAddress, ref commStat);
            }
            WriteRegister(log, CommandAddress, RecallNV);
            ReadNV();
            for (int i = 0; i < 112; i++)
                Register[0x180 + i].MTPError = Register[NVAddress(i)].Data != written[i];
        }

        /// <summary>
        /// Writes the 112 NV words as an INI file: Device=, Title= and one line
        /// "0x1AB = 0x1234 //name" a word, addresses 0x180 to 0x1EF.
        /// </summary>
        public void ExportNVMemory(string path, int[] data)
        {
            using (StreamWriter file = new StreamWriter(path))
            {
                file.WriteLine("Device=MAX17320");
                file.WriteLine("Title=" + Path.GetFileNameWithoutExtension(path));
                for (int i = 0; i < data.Length; i++)
                    file.WriteLine("0x{0:X3} = 0x{1:X4} //{2}", 0x180 + i, data[i], Register[0x180 + i].Name);
            }
        }

        public void LogFileUserComment(bool log, string text)
        {
            if (log)
                File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + text + Environment.NewLine);
        }
    }
}
