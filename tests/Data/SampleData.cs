using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TelneVo;
using TelneVo.Data;
using TelneVo.Setup;

namespace Tests.Data
{
    /// <summary>
    /// Loads a product data file as the program does, and writes small workbooks.
    /// </summary>
    internal static class SampleData
    {
        internal static string SamplePath(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

        /// <summary>
        /// As a fresh start of the program loads it.
        /// </summary>
        internal static void Load(string path)
        {
            Restart();
            Program.LoadData(path);
        }

        /// <summary>
        /// The switches and no product data, as a process starts.
        /// </summary>
        internal static void Restart(params string[] args)
        {
            new AppData(args);
            ProgramData.Current.Deinitialize();
            ProgramData.Current.ImportExtUIData(new DataTable[0]);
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
