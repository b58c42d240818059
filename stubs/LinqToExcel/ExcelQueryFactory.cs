// Stand-in for the LinqToExcel library (ExcelQueryFactory, Cell, RowNoHeader, TrimSpacesType),
// which no package registry serves. Only the members TelneVo.Setup.DataQuery calls are here; the
// workbook is read by the served package ExcelDataReader, which finds the format (.xls or .xlsx)
// by content, since DataQuery hands over copies named *.tmp.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;
using LinqToExcel.Query;

namespace LinqToExcel
{
	/// <summary>
	/// One cell; an empty cell holds DBNull, never null.
	/// </summary>
	public class Cell
	{
		public object Value { get; private set; }

		public Cell(object value)
		{
			Value = value ?? DBNull.Value;
		}
	}

	/// <summary>
	/// One worksheet row, as wide as the sheet's first row.
	/// </summary>
	public class RowNoHeader : List<Cell>
	{
		public RowNoHeader(IEnumerable<Cell> cells) : base(cells) { }
	}

	/// <summary>
	/// Reads a workbook's sheets as rows of cells. The whole workbook is read once, on first use,
	/// and the file is closed again, so the caller may delete it while this object lives.
	/// </summary>
	public class ExcelQueryFactory : IDisposable
	{
		private List<KeyValuePair<string, List<object[]>>> m_Sheets;

		public string FileName { get; set; }

		/// <summary>
		/// The file is only ever read; kept for the callers that set it.
		/// </summary>
		public bool ReadOnly { get; set; }

		public TrimSpacesType TrimSpaces { get; set; }

		public IEnumerable<string> GetWorksheetNames()
		{
			return sheets().Select(_sheet => _sheet.Key).ToArray();
		}

		/// <summary>
		/// Rows of the named sheet, the first row included; each is padded with empty cells or cut
		/// to the width of the first row (up to its last non-empty cell).
		/// </summary>
		public IEnumerable<RowNoHeader> WorksheetNoHeader(string worksheetName)
		{
			var rows = sheets().First(_sheet => _sheet.Key == worksheetName).Value;
			if (rows.Count == 0) { return new RowNoHeader[0]; }

			int width = rows[0].Length;
			while (width > 0 && isEmpty(rows[0][width - 1])) { width--; }

			return rows.Select(_row => new RowNoHeader(
				Enumerable.Range(0, width).Select(_i => new Cell(_i < _row.Length ? trim(_row[_i]) : null)))).ToArray();
		}

		public void Dispose()
		{
			m_Sheets = null;
		}

		private List<KeyValuePair<string, List<object[]>>> sheets()
		{
			if (m_Sheets != null) { return m_Sheets; }

			var result = new List<KeyValuePair<string, List<object[]>>>();
			using (var stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var reader = ExcelReaderFactory.CreateReader(stream))
			{
				do
				{
					var rows = new List<object[]>();
					while (reader.Read())
					{
						rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
					}
					result.Add(new KeyValuePair<string, List<object[]>>(reader.Name, rows));
				} while (reader.NextResult());
			}
			return m_Sheets = result;
		}

		private object trim(object value)
		{
			var text = value as string;
			if (text == null) { return value; }

			switch (TrimSpaces)
			{
				case TrimSpacesType.Start: text = text.TrimStart(); break;
				case TrimSpacesType.End: text = text.TrimEnd(); break;
				case TrimSpacesType.Both: text = text.Trim(); break;
			}
			return text.Length == 0 ? DBNull.Value : (object)text;
		}

		private static bool isEmpty(object value)
		{
			return value == null || value is DBNull || (value is string && ((string)value).Trim().Length == 0);
		}
	}
}

namespace LinqToExcel.Query
{
	public enum TrimSpacesType { None, Start, End, Both }
}
