using System;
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
	static class Program
	{
		static void Main(string[] args)
		{
			var dataDir = args.Length > 0 ? args[0] : ".";
			foreach (var bookDir in Directory.GetDirectories(dataDir).OrderBy(_dir => _dir, StringComparer.Ordinal))
			{
				var sheetFiles = Directory.GetFiles(bookDir, "*.tsv").OrderBy(_file => _file, StringComparer.Ordinal).ToArray();
				if (sheetFiles.Length == 0) continue;

				var workbook = new HSSFWorkbook();
				foreach (var sheetFile in sheetFiles)
				{
					var name = Path.GetFileNameWithoutExtension(sheetFile);
					var sheet = workbook.CreateSheet(name.Substring(name.IndexOf('_') + 1));
					var lines = File.ReadAllLines(sheetFile);
					for (int r = 0; r < lines.Length; r++)
					{
						var row = sheet.CreateRow(r);
						var cells = lines[r].Split('\t');
						for (int c = 0; c < cells.Length; c++)
							if (cells[c].Length > 0) row.CreateCell(c).SetCellValue(cells[c]);
					}
				}

				var bookPath = bookDir.TrimEnd('/', '\\') + ".xls";
				using (var file = new FileStream(bookPath, FileMode.Create)) workbook.Write(file);
				Console.WriteLine("{0}: {1} sheets", bookPath, sheetFiles.Length);
			}
		}
	}
}
