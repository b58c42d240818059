/*
 * Reads one Excel workbook through a read-only LinqToExcel query factory that trims spaces on both
 * sides of cell values, and turns each worksheet into a DataTable of strings whose first row gives
 * the column names. Sheet names and tables are read on first access and then cached for the life
 * of the instance. The prefix constants are the markers DataQueryFactory acts on when it
 * post-processes these tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using LinqToExcel;
using LinqToExcel.Query;
using TelneVo.Library;
using Description = System.ComponentModel.DescriptionAttribute;

namespace TelneVo.Setup
{
	/// <summary>
	/// クエリファイルのシート単位の情報を保持するクラス。
	/// </summary>
	internal class DataQuery:
		IDisposable
	{
		#region Public Constant

		/// <summary>
		/// Sheets whose name begins with this marker are left out of DataTables, though they still
		/// appear in DataTableNames.
		/// </summary>
		internal const string TableIndexSpecifier = "@";


		/// <summary>
		/// 廃止されたシートの接頭辞。
		/// </summary>
		internal const string ObsoleteTablePrefix = "@";


		/// <summary>
		/// 読み飛ばすカラムの接頭辞。
		/// </summary>
		internal const string ObsoleteColumnPrefix = "$";


		/// <summary>
		/// 読み飛ばす行の接頭辞。
		/// </summary>
		internal const string ObsoleteRowPrefix = "$";

		/// <summary>
		/// 行分解された列を行に戻す。
		/// （先頭が`^`のレコードに対し、前レコードの２カラム目以降に文字列をマージする）
		/// </summary>
		internal const string SubRowPrefix = "^";

		/// <summary>
		/// A first cell starting with this marker is parsed as a preprocessor action by
		/// DataQueryFactory, which accepts only !EXTERNAL_LINK.
		/// </summary>
		internal const string ActionRowPrefix = "!";


		/// <summary>
		/// Excelの一部エラーを空白に置き換える。
		/// </summary>
		static readonly string[] s_XlsErrorStrings = { "#N/A" };

		#endregion // Public Constants


		#region Declare Member

		/// <summary>
		/// テーブル名列挙子。
		/// </summary>
		private string[] m_DataTableNames;
					
		/// <summary>
		/// DataTableのキャッシュ
		/// </summary>
		private DataTable[] m_DataTables;


		/// <summary>
		/// エクセルファイルとDataTableを結ぶ場所
		/// </summary>
		private ExcelQueryFactory m_ExcelQueryFactory =
			new ExcelQueryFactory();

		#endregion // Member


		#region Accessor

		/// <summary>
		/// クエリ名を取得する。
		/// </summary>
		public string Name { get; internal set; }

		/// <summary>
		/// クエリファイルのパスを取得する。
		/// </summary>
		public string FilePath { get; private set; }

		/// <summary>
		/// 破棄時にファイルを削除する場合はtrue、そうでなければfalse。
		/// </summary>
		public bool RemoveFileOnDisposing { get; private set; }

		/// <summary>
		/// シート名の列挙子。
		/// </summary>
		public string[] DataTableNames
		{
			get
			{
				if (m_DataTableNames == null)
				{
					// Lists every sheet, including those getDataTables skips, so this array can be
					// longer than DataTables.
					m_DataTableNames = this.getDataTableNames().ToArray();
				}
				return m_DataTableNames;
			}
		}

		/// <summary>
		/// DataTable配列を取得する。
		/// </summary>
		public DataTable[] DataTables
		{
			get
			{
				if (m_DataTables == null)
				{
					// ToArray runs the lazy iterator once; the same DataTable objects are returned
					// on every later call, so edits made by callers change the cache.
					m_DataTables = getDataTables().ToArray();
				}
				return m_DataTables;
			}
		}

		#endregion // Accessor


		#region Initialize & Termination

		/// <summary>
		/// クエリファイルを指定してインスタンス化。
		/// </summary>
		/// <param name="name"></param>
		/// <param name="filepath"></param>
		/// <param name="removeFileOnDisposing"></param>
		public DataQuery(string name, string filepath, bool removeFileOnDisposing)
		{
			m_ExcelQueryFactory.TrimSpaces = TrimSpacesType.Both;
			m_ExcelQueryFactory.ReadOnly = true;

			m_ExcelQueryFactory.FileName = filepath;

			this.Name = name;
			this.FilePath = filepath;
			this.RemoveFileOnDisposing = removeFileOnDisposing;
		}

		/// <summary>
		/// リソースを解放し、必要であればクエリファイルを削除する。
		/// </summary>
		public void Dispose()
		{
			if (m_ExcelQueryFactory != null)
			{
				m_ExcelQueryFactory.Dispose();
				m_ExcelQueryFactory = null;
			}

			if (this.RemoveFileOnDisposing)
			{
				File.Delete(this.FilePath);
			}
		}

		#endregion // Constructor & Destructor


		#region Function

		/// <summary>
		/// ワークシートのシート名を列挙する。
		/// </summary>
		private IEnumerable<string> getDataTableNames()
		{
			return
				m_ExcelQueryFactory.GetWorksheetNames();
		}

		/// <summary>
		/// ワークシートをDataTableに反映する。
		/// </summary>
		private IEnumerable<DataTable> getDataTables()
		{
			foreach (string tableName in m_ExcelQueryFactory.GetWorksheetNames())
			{
				if (tableName.StartsWith(TableIndexSpecifier)) { continue; }

				DataTable table = new DataTable(tableName);

				using (var xlsRowEnum = m_ExcelQueryFactory.WorksheetNoHeader(tableName).GetEnumerator())
				{
					if (xlsRowEnum.MoveNext())
					{
						//
						// カラム定義
						//
						int columnIndex = 0;
						foreach (Cell headerCell in xlsRowEnum.Current)
						{
							string columnName = headerCell.Value as string;
							// Empty or non-string header cells get a generated name that starts
							// with the skip-column marker. For example, an empty third header
							// becomes $ObsoleteColumn2, so the column is dropped later, and the
							// index keeps generated names distinct.
							columnName = columnName ?? "$ObsoleteColumn" + columnIndex;
							table.Columns.Add(columnName.RemoveNewLine().Trim());
							columnIndex++;
						}


						//
						// レコード入力
						//
						while (xlsRowEnum.MoveNext())
						{
							// Each later row becomes a record of strings; a sheet with only a
							// header row gives columns and no rows, and an empty sheet gives
							// neither.
							table.Rows.Add(
								xlsRowEnum.Current
									.Select(selectColumn)
									.ToArray()
							);
						}
					}
				}

				yield return table;
			}
		}

		/// <summary>
		/// セルの値を文字列に変換する。
		/// Excelのエラー値は空文字列に置き換える。
		/// </summary>
		private string selectColumn(Cell cell)
		{
			// Every value is stored as text, and values matching an entry of s_XlsErrorStrings,
			// compared without regard to case, become an empty string.
			string cellValue = cell.Value.ToString();

			if (s_XlsErrorStrings.InsensitivelyContains(cellValue))
			{
				return string.Empty;
			}

			return cellValue;
		}
		#endregion // Function
	}
}
