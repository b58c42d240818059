/*
 * Loads product data files through DataLoad and checks what ends up in AppData and
 * ProgramData.Current. Each test instance gets its own directory from TempDir, and Dispose deletes
 * it with its contents; xUnit builds a new instance per test, so built workbooks do not carry over
 * between tests. Workbooks are written by MakeWorkbook from pairs of sheet name and tab-separated
 * text, loaded with Load and inspected with Slave, helpers imported from SampleData. A load
 * replaces the current program data and the log's error lines, so each assertion reads the state
 * left by the latest Load.
 */
using System;
using System.IO;
using System.Linq;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Setup;
using Xunit;
using static Tests.Data.SampleData;

namespace Tests.Data
{
    /// <summary>
    /// Product data files through DataLoad (011) into ProgramData (007).
    /// </summary>
    public class DataLoadTests : IDisposable
    {
        /// <summary>
        /// Created per test instance; Dispose removes it recursively.
        /// </summary>
        private readonly string m_Dir = TempDir();

        public void Dispose() { Directory.Delete(m_Dir, true); }

        /// <summary>
        /// Minimal header sheet text: a KEY/VALUE column row, the supported format version and a
        /// product name, with rows split by newline and cells by tab. BrokenWorkbooksAreReported
        /// starts a header with it.
        /// </summary>
        private const string Header = "KEY\tVALUE\nFORMAT VERSION\tALPHA;1\nMAXIM PRODUCT NAME\tMAX17260\n";

        [Fact]
        public void SampleWorkbookLoadsEndToEnd()
        {
            // Loads the bundled sample workbook. The checks below cover header strings, the I2C
            // bus config, and three slaves in table order with matching addresses.
            Load(SamplePath("MAX17260.xls"));

            Assert.Equal(0, AppData.DataLoadLog.ErrorCount);
            Assert.Equal("MAX17260 EV Kit GUI", AppData.DisplayName);
            Assert.Equal("MAX17260 1-Cell Fuel Gauge EV Kit", AppData.DisplayFullName);
            Assert.Equal("1.0.0", AppData.DisplayVersion);
            Assert.True(ProgramData.Current.Header.BusConfigs.ContainsKey(BusType.I2C));
            Assert.Equal(new[] { "FG", "ADC", "EEPROM" }, ProgramData.Current.Device.Slaves.Select(_s => _s.Name));
            Assert.Equal(new[] { 0x6C, 0x66, 0xA0 }, ProgramData.Current.Device.Slaves.Select(_s => _s.Address));

            // Registers with their fields; reserved fields (X) are dropped, a full-width field
            // takes the register's name.
            var fg = Slave("FG");
            // Status is one 16-bit word with reset value 0x0002 and no field named X.
            Assert.Equal(16, fg["Status"].BitLength);
            Assert.Equal(0x0002, fg["Status"].ResetValue);
            Assert.Null(fg["Status"]["X"]);
            Assert.Equal("Power-on reset. Set at power-up; write 0 after the configuration is loaded.", fg["Status"]["POR"].Description);
            // Field values render through their value tables: 1 on Ten reads as Enabled.
            Assert.Equal("Enabled", fg["Config"]["Ten"].BitValueToHumanValueString(1));
            // A TYPE from the descriptions resolved through UIDATA, with the slave's RSENSE.
            Assert.Equal("1500mAh", fg["DesignCap"]["DesignCap"].BitValueToHumanValueString(3000));

            Assert.Equal(new[] { "Print gauge outputs", "Clear POR" }, ProgramData.Current.BatchCmds.Select(_b => _b.Name));
            // Exactly one UI data entry matches the search, and its default slave is FG.
            Assert.Equal("FG", ProgramData.Current.SearchExtUIData("@UIBOX$").Single().Value.DefaultSlave.Name);

            // A second product in the same process replaces the first, bus configs included.
            Load(SamplePath("MQ81.xls"));
            Assert.Equal(0, AppData.DataLoadLog.ErrorCount);
            Assert.Equal("MQ81", ProgramData.Current.Header.MaximProductName);
            Assert.Equal(0x6A, Slave("UIC").Address);
            // Slave returns null for a name the current product lacks.
            Assert.Null(Slave("FG"));
        }

        [Fact]
        public void BrokenWorkbooksAreReported()
        {
            // No header sheet: not offered as a data file, and loading it builds nothing.
            var noHeader = MakeWorkbook(m_Dir, "noheader.xls", "REGMAP@FG", "ADDRESS\tNAME\n0x00\tStatus");
            Assert.False(DataLoad.ContainsHeaderTable(noHeader));
            Assert.Empty(DataLoad.Search(DataFileDescriptor.Xls, m_Dir));
            Load(noHeader);
            Assert.Empty(ProgramData.Current.Device.Slaves);

            // The missing header yields exactly one error line.
            Assert.Contains("has no header table.", AppData.DataLoadLog.Lines(DataLoadLogType.ERROR).Single());

            // A format version other than ALPHA;1 stops the header.
            Load(MakeWorkbook(m_Dir, "badversion.xls", "TELNEVOGUI", "KEY\tVALUE\nFORMAT VERSION\tALPHA;2"));
            // Exactly one error is logged for the wrong version, ending with the exception text.
            Assert.EndsWith("Exception: Format of data to load is not supported.", AppData.DataLoadLog.Lines(DataLoadLogType.ERROR).Single());

            // Unknown names in the tables are logged, and the rest still loads.
            var unknownNames = MakeWorkbook(m_Dir, "unknown.xls",
                "TELNEVOGUI", Header + "SLAVE DESCRIPTION\t[NAME=FG,ADDR=6C,WORDBYTE=2]\nSLAVE DESCRIPTION\t[NAME=NOADDR]",
                "REGMAP@FG", "ADDRESS\tNAME\tBIT15\tBIT7\n0x00\tStatus\tHI\tLO\n0x01\tVCell",
                "REGDESC@FG", "ADDRESS\tBIT\tDESCRIPTION\n0x00\t15:8\tATTR={TYPE=NOSUCHTYPE}\n0x7F\t0\tNo register here.\n0x01\t20\tNo field here.",
                "UIDATA@FG", "KEY\tVALUE\nENVVARS\tRSENSE=0.01");
            // The workbook holds four faults: a slave without ADDR, a description for absent
            // register 0x7F, one for bit 20 of a 16-bit register, and an unknown TYPE. Each is
            // logged, and the count is exactly 4.
            Load(unknownNames);
            var errors = AppData.DataLoadLog.Lines(DataLoadLogType.ERROR);
            Assert.Equal(4, AppData.DataLoadLog.ErrorCount);
            Assert.Contains(errors, _l => _l.Contains("Failed to parse slave description") && _l.Contains("ADDR key is not found."));
            // Bracketed numbers count data rows from 1 below the column row, so 0x7F is row 2 and
            // 0x01 row 3.
            Assert.Contains(errors, _l => _l.Contains("REGDESC@FG[2]") && _l.Contains("FG(0x6C) has no register at 0x7F."));
            Assert.Contains(errors, _l => _l.Contains("REGDESC@FG[3]") && _l.Contains("has no bit at 20"));
            Assert.Contains(errors, _l => _l.Contains("Failed to resolve TYPE=NOSUCHTYPE"));
            // Bits are listed from the low bit up, not in column order: BIT7 (LO) comes before
            // BIT15 (HI).
            Assert.Equal(new[] { "LO", "HI" }, Slave("FG")["Status"].Bits.Select(_b => _b.Name));
            // With no REGDATAWORD a register is one word.
            Assert.Equal(16, Slave("FG")["Status"].BitLength);
            // VCell names no bits, so it gets one field with its own name.
            Assert.NotNull(Slave("FG")["VCell"]["VCell"]);
        }

        [Fact]
        public void TablesArePreprocessed()
        {
            // '$' drops a row or a column, '^' continues the row above, a blank row is dropped,
            // '!EXTERNAL_LINK' brings in a table of another file, and a sheet named '@...' is skipped
            // (its duplicate column names would fail).
            MakeWorkbook(m_Dir, "extra.xls", "EXTRA", "KEY\tVALUE\nDATA VERSION\t2.0", "EXTRA2", "KEY\tVALUE\nDATA VERSION\t1.0");
            // Traced: FORMAT VERSION stays, the NONE row goes, and the continued cell is appended
            // to the product name with no separator. The blank row goes, and the link row is
            // replaced by DATA VERSION 2.0 ahead of PRODUCT DESCRIPTION.
            var path = MakeWorkbook(m_Dir, "main.xls",
                "@NOTES", "SAME\tSAME",
                "TELNEVOGUI", "KEY\tVALUE\t$NOTE\nFORMAT VERSION\tALPHA;1\tkept out\n$MAXIM PRODUCT NAME\tNONE\n"
                    + "MAXIM PRODUCT NAME\tMAX\n^\t17260\n\n!EXTERNAL_LINK=[FILE=extra.xls,TABLE=EXTRA]\nPRODUCT DESCRIPTION\tLinked");

            var header = DataLoad.GetHeaderTable(DataFileDescriptor.Xls, path);
            // Only KEY and VALUE survive; the $NOTE column and its cell are gone.
            Assert.Equal(new[] { "KEY", "VALUE" }, header.Columns.Cast<System.Data.DataColumn>().Select(_c => _c.ColumnName));
            Assert.Equal(new[] { "FORMAT VERSION=ALPHA;1", "MAXIM PRODUCT NAME=MAX17260", "DATA VERSION=2.0", "PRODUCT DESCRIPTION=Linked" },
                header.Rows.Cast<System.Data.DataRow>().Select(_r => _r[0] + "=" + _r[1]));
        }

        [Fact]
        public void ConvertedDataFileLoadsTheSame()
        {
            string[] depFiles, outFiles;
            // Converts the sample workbook to the default back end in the temp directory.
            DataLoad.Convert(DataFileDescriptor.Xls, SamplePath("MAX17260.xls"), DataFileDescriptor.DefaultBackEnd, m_Dir, out depFiles, out outFiles);
            var dat = outFiles.Single();
            Assert.Equal("MAX17260.DAT", Path.GetFileName(dat));
            Assert.Empty(depFiles);
            // The output's file header does not match the workbook format.
            Assert.NotEqual(DataFileDescriptor.Xls, DataFileDescriptor.MatchFileHeader(dat));

            Load(dat);
            Assert.Equal(0, AppData.DataLoadLog.ErrorCount);
            Assert.Equal("MAX17260", ProgramData.Current.Header.MaximProductName);
            // The converted file loads without errors and gives FG 83 registers.
            Assert.Equal(83, Slave("FG").Registers.Count());

            // A damaged one is reported, not loaded.
            var damaged = Path.Combine(m_Dir, "damaged.DAT");
            var bytes = File.ReadAllBytes(dat);
            // Drops the last byte to damage the copy.
            File.WriteAllBytes(damaged, bytes.Take(bytes.Length - 1).ToArray());
            Load(damaged);
            Assert.Contains("file might be corrupted.", AppData.DataLoadLog.Lines(DataLoadLogType.ERROR).Single());
            // The failed load also clears the previous product's slaves.
            Assert.Empty(ProgramData.Current.Device.Slaves);

            // And back to a workbook.
            var back = Path.Combine(m_Dir, "back");
            Directory.CreateDirectory(back);
            // Converts back using the format detected from the file header, into a separate
            // directory.
            DataLoad.Convert(DataFileDescriptor.MatchFileHeader(dat), dat, DataFileDescriptor.Xls, back, out depFiles, out outFiles);
            // The result is again a workbook with a header table.
            Assert.True(DataLoad.ContainsHeaderTable(outFiles.Single()));
        }
    }
}
