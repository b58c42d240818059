using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;

namespace MakeData
{
	/// <summary>
	/// Writes one .xls workbook per folder of the data folder: DIR/NAME/NN_SHEET.tsv becomes sheet
	/// SHEET of DIR/NAME.xls, sheets in file-name order, every non-empty cell as text.
	/// Usage: MakeData [data folder] (default: the current folder).
	/// </summary>
	public static class Program
	{
		static void Main(string[] args)
		{
			var dataDir = args.Length > 0 ? args[0] : ".";
			foreach (var bookDir in Directory.GetDirectories(dataDir).OrderBy(_dir => _dir, StringComparer.Ordinal))
			{
				var sheets = Directory.GetFiles(bookDir, "*.tsv").OrderBy(_file => _file, StringComparer.Ordinal)
					.Select(_file => new KeyValuePair<string, string>(sheetName(_file), File.ReadAllText(_file))).ToArray();
				if (sheets.Length == 0) continue;

				var bookPath = bookDir.TrimEnd('/', '\\') + ".xls";
				WriteWorkbook(bookPath, sheets);
				Console.WriteLine("{0}: {1} sheets", bookPath, sheets.Length);
			}
		}

		/// <summary>
		/// Writes the sheets, each given by its name and its tab-separated text, to an .xls file.
		/// </summary>
		public static void WriteWorkbook(string path, IEnumerable<KeyValuePair<string, string>> sheets)
		{
			var workbook = new HSSFWorkbook();
			foreach (var sheetText in sheets)
			{
				var sheet = workbook.CreateSheet(sheetText.Key);
				var lines = sheetText.Value.Replace("\r", "").TrimEnd('\n').Split('\n');
				for (int r = 0; r < lines.Length; r++)
				{
					var row = sheet.CreateRow(r);
					var cells = lines[r].Split('\t');
					for (int c = 0; c < cells.Length; c++)
						if (cells[c].Length > 0) row.CreateCell(c).SetCellValue(cells[c]);
				}
			}
			using (var file = new FileStream(path, FileMode.Create)) workbook.Write(file);
		}

		private static string sheetName(string file)
		{
			var name = Path.GetFileNameWithoutExtension(file);
			return name.Substring(name.IndexOf('_') + 1);
		}
	}
}
