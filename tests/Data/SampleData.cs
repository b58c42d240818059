using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelneVo.Data;
using TelneVo.Setup;

namespace Tests.Data
{
    /// <summary>
    /// Loads a product workbook in the order DataLoad's comments give (header, slaves, registers,
    /// descriptions, deprecated, UI data, batch scripts, ext data), and writes small workbooks.
    /// </summary>
    internal static class SampleData
    {
        internal static string SamplePath(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

        internal static void Load(string path)
        {
            new AppData(new string[0]);
            var programData = ProgramData.Current;
            using (var load = new DataLoad())
            {
                load.OpenDataFile(DataFileDescriptor.MatchFileHeader(path), path);
                programData.Initialize(load.HeaderTable);
                programData.Device.AddSlaves(load.CreateSlaves(programData.Header.SlaveDescriptions));
                foreach (var slave in programData.Device.Slaves)
                {
                    load.ImportRegisters(slave);
                    load.ImportRegisterDescriptions(slave);
                    load.RemoveDeprecated(slave);
                    load.ImportUIData(slave);
                }
                programData.ImportBatchCmd(load.BatchCmdTables);
                programData.ImportUIData(load.UIDataTables);
                programData.ImportExtUIData(load.ExtUIDataTables);
            }
        }

        internal static ProgramData.Slave Slave(string name) => ProgramData.Current.Device.Slave(name);

        /// <summary>
        /// Sheets as name and tab-separated text; rows are separated by '\n'.
        /// </summary>
        internal static string MakeWorkbook(string dir, string fileName, params string[] nameAndText)
        {
            var path = Path.Combine(dir, fileName);
            var sheets = Enumerable.Range(0, nameAndText.Length / 2)
                .Select(_i => new KeyValuePair<string, string>(nameAndText[2 * _i], nameAndText[2 * _i + 1]));
            MakeData.Program.WriteWorkbook(path, sheets);
            return path;
        }

        internal static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The sample workbook NAME, written to dir from its sheets (data/NAME/NN_SHEET.tsv) with
        /// one text replaced.
        /// </summary>
        internal static string MakeSampleWorkbook(string dir, string name, string oldText, string newText)
        {
            var sheets = Directory.GetFiles(SamplePath(name), "*.tsv").OrderBy(_file => _file, StringComparer.Ordinal)
                .SelectMany(_file => new[] { Path.GetFileNameWithoutExtension(_file).Substring(3), File.ReadAllText(_file).Replace(oldText, newText) });
            return MakeWorkbook(dir, name + ".xls", sheets.ToArray());
        }
    }
}
