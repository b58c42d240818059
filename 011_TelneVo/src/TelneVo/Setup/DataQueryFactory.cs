/*
 * Holds the DataQuery objects for a data file and for any workbooks it links to, and produces that
 * file's tables after applying the extended notation found in their first cells. LoadAll
 * preprocesses the query whose name matches Name once and caches the result, and DataTables,
 * GetDataTable and SaveAs all read that cache. Preprocessing drops skipped rows and columns, joins
 * continuation rows to the row above, and splices in tables pulled by !EXTERNAL_LINK. A linked
 * workbook is loaded from WorkingDirectory on first use and kept in the list, so Dispose releases
 * it too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using LinqToExcel;
using TelneVo.Library;
using Description = System.ComponentModel.DescriptionAttribute;

namespace TelneVo.Setup
{
	internal class DataQueryFactory:
		IDisposable
	{
		#region Declare Members

		/// <summary>
		/// DataQuery単位のリスト
		/// （DataQueryは、シートまたはドキュメント単位の情報）
		/// </summary>
		private List<DataQuery> m_DataQueries =
			new List<DataQuery>();

		/// <summary>
		/// 拡張記法適用後のDataTable配列
		/// </summary>
		private DataTable[] m_DataTables = null;

		#endregion // Declare Members

		#region Accessor

		/// <summary>
		/// 作業ディレクトリを取得する。
		/// </summary>
		public string WorkingDirectory { get; private set; }

		/// <summary>
		/// dataフォーマットのファイル名（プレフィックス）を取得する。
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// DataQueryの列挙子を取得する。
		/// </summary>
		public IEnumerable<DataQuery> DataQueries
		{
			get
			{
				return m_DataQueries;
			}
		}

		/// <summary>
		/// ［拡張記法適用後の］DataTable配列を取得する。
		/// </summary>
		public DataTable[] DataTables
		{
			get
			{
				LoadAll();
				return m_DataTables;
			}
		}


		#endregion // Accessor

		#region Constructor & Destructor

		/// <summary>
		/// パス指定でインスタンス化。
		/// </summary>
		public DataQueryFactory(DataFileDescriptor desc, string filepath)
		{
			//
			// WorkingDirectory
			//
			WorkingDirectory = Path.GetDirectoryName(filepath);


			//
			// プレフィックスの代入
			//
			Name = DataFileDescriptor.DefaultFrontEnd.DefaultFileName(filepath);


			var dataQueries = desc.CreateDataQueries(filepath);

			m_DataQueries.AddRange(dataQueries);
		}

		#endregion // Constructor & Destructor

		#region Function

		/// <summary>
		/// 自身の名前に一致するDataQueryのDataTable配列に拡張記法を適用して読み込む。
		/// </summary>
		public void LoadAll()
		{
			if (m_DataTables != null) { return; }  // 二度読み防止


			DataQuery dq = findQuery(this.Name);

			if (dq == null)
			{
				m_DataTables = new DataTable[] { };
				return;
			}

			// preprocessDataTable edits the query's cached tables in place, and a linked sheet is
			// replaced by the table it links to, so this array can hold tables from other
			// workbooks.
			m_DataTables = dq.DataTables.Select(preprocessDataTable).ToArray();
		}

		public void SaveAs(DataFileDescriptor desc, string dirpath, out string[] outputFiles)
		{
			//
			// 対象ファイルへのSave
			//
			LoadAll();
			// LoadAll runs first so the serializer sees the preprocessed tables.
			desc.SerializeDataQueries(this, dirpath, out outputFiles);
		}

		public void Dispose()
		{
			// Queries added by external links are in this list too, so they are disposed as well.
			while (m_DataQueries.Count > 0)
			{
				m_DataQueries[0].Dispose();
				m_DataQueries.RemoveAt(0);
			}
		}

		/// <summary>
		/// 指定のクエリ名（Name）のDataQueryが指定のシート名を持つかを取得する。
		/// </summary>
		public bool ContainsTable(string queryName, string tableName)
		{
			DataQuery dq = findQuery(queryName);
			// Checks the raw sheet names, so @-prefixed sheets count even though they are not
			// loaded as tables.
			return (dq != null)
				&& dq.DataTableNames.InsensitivelyContains(tableName);
		}

		/// <summary>
		/// 自身の名前に一致するDataQueryが指定のシート名を持つかを取得する。
		/// </summary>
		public bool ContainsTable(string tableName)
		{
			return this.ContainsTable(this.Name, tableName);
		}

		/// <summary>
		/// 拡張記法適用後のDataTableから、指定のテーブル名のDataTableを取得する。
		/// </summary>
		public DataTable GetDataTable(string tableName)
		{
			// SingleOrDefault returns null when no table matches and throws when more than one
			// does.
			return findDataTable(DataTables, tableName.GetPatternLineMatching(true));
		}

		/// <summary>
		/// 引数に与えたクエリ名（Name）に一致するDataQueryを検索する。
		/// </summary>
		private DataQuery findQuery(string queryName)
		{
			// Two queries whose names match without regard to case make SingleOrDefault throw.
			return DataQueries
				.SingleOrDefault(_query => _query.Name.InsensitivelyEquals(queryName));
		}

		/// <summary>
		/// 引数に与えたテーブル名（TableName）に一致するDataTableを検索する。
		/// </summary>
		private DataTable findDataTable(IEnumerable<DataTable> dataTables, string tableNamePattern)
		{
			return dataTables
				.SingleOrDefault(_dataTable => _dataTable.TableName.RegexMatchSuccess(tableNamePattern, true));
		}

		/// <summary>
		/// 拡張記法「!EXTERNAL_LINK」を実行する。
		/// </summary>
		/// <returns>
		/// リンク先の、拡張記法適用後のDataTable
		/// </returns>
		private DataTable handleExternalLinkRow(string value)
		{
			//
			// 検索文字列を取得
			//
			string expr = value.TrimArraySymbols();
			DataTable dtRef = this.processExternalLink(expr);


			if (dtRef == null)
			{
				throw Exceptions.New<FileNotFoundException>("Couldn't resolve an extern link \"{0}\".", expr);
			}

			// The linked table is preprocessed too, so links inside it are followed in turn.
			return this.preprocessDataTable(dtRef);
		}

		/// <summary>
		/// 拡張記法を適用する。
		/// </summary>
		private DataTable preprocessDataTable(DataTable dataTable)
		{
			string firstColumnName = dataTable.ColumnNames().FirstOrDefault();

			// A marker in the first header cell makes the whole sheet a link: the linked table is
			// returned, and the sheet's own rows are not processed.
			if (firstColumnName != null && firstColumnName.StartsWith("!"))
			{
				//
				// シートの１行目に与えた場合
				//
				string act;
				string arg;
				dataTable.ColumnNames().First().TryParseDefinition(out act, out arg);

				if (act.InsensitivelyEquals("!EXTERNAL_LINK"))
				{
					return handleExternalLinkRow(arg);
				}
				else
				{
					throw Exceptions.New<NotSupportedException>("\"{0}\" is unsupported preprocessor.", act);
				}
			}


			// i advances only when a row is kept; after a removal the same index holds the next
			// row.
			for (int i = 0; i < dataTable.Rows.Count; )
			{
				DataRow row = dataTable.Rows[i];
				string firstCell = (row[0] == null) ? "" : row[0].ToString();

				if (firstCell.StartsWith(DataQuery.ObsoleteRowPrefix))
				{
					dataTable.Rows.RemoveAt(i);
				}
				else if (firstCell.StartsWith(DataQuery.SubRowPrefix))
				{
					DataRow prevRow;
					if (i < 1) { throw Exceptions.New<IndexOutOfRangeException>(); }

					// Removed rows are already gone, so this is the last kept row, and consecutive
					// ^ rows all append to it. For example, x,foo followed by ^,bar and ^,baz ends
					// as x,foobarbaz.
					prevRow = dataTable.Rows[i - 1];
					for (int j = 1; j < dataTable.Columns.Count; j++)
					{
						prevRow[j] = prevRow[j].ToString() + row[j].ToString();
					}

					dataTable.Rows.RemoveAt(i);
				}
				else if (firstCell.StartsWith(DataQuery.ActionRowPrefix))
				{
					//
					// 外部リンク
					//
					dataTable.Rows.RemoveAt(i);

					string act;
					string arg;
					firstCell.TryParseDefinition(out act, out arg);

					if (act.InsensitivelyEquals("!EXTERNAL_LINK"))
					{
						//
						// リンク先のテーブルを入れ込む
						//
						DataTable attached = handleExternalLinkRow(arg);
						// The linked table is merged at the position of the removed action row; i
						// is not advanced, so whatever now sits at that index is examined next.
						dataTable.MergeAt(i, attached);
					}
					else
					{
						throw Exceptions.New<NotSupportedException>("\"{0}\" is unsupported preprocessor.", act);
					}
				}
				else if (row.ItemArray
					.All(_item => (_item == null)
						|| _item.ToString().IsNotMeaningful()))
				{
					//
					// 空行の削除
					//
					dataTable.Rows.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}

			//
			// 出力不要なカラムの削除
			// （例：$xxx など）
			//
			for (int i = 0; i < dataTable.Columns.Count; )
			{
				// Columns are dropped only after the row pass, so ^ rows have already merged text
				// into these columns, and the header names generated by DataQuery are removed
				// here.
				if (dataTable.Columns[i].ColumnName.StartsWith(DataQuery.ObsoleteColumnPrefix))
				{
					dataTable.Columns.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}

			return dataTable;
		}



		/// <summary>
		/// 外部リンクの処理。
		/// </summary>
		private DataTable processExternalLink(string expr)
		{
			var actParam = expr.CommaedToDictionary();

			// FILE serves both as the query name searched for and as the file name under
			// WorkingDirectory.
			string fileName = actParam["FILE"].TrimDoubleQutoes();
			string tableName = actParam["TABLE"].TrimDoubleQutoes();

			string foreignQueryName = fileName;
			DataQuery foreignQuery = findQuery(foreignQueryName);

			if (foreignQuery == null)
			{
				DataFileDescriptor desc = DataFileDescriptor.DefaultFrontEnd;
				var refFilePath = FileTool.CombilePath(new[] { WorkingDirectory, fileName });


				var dataQueries = desc.CreateDataQueries(refFilePath);

				// Added before the lookup so the new queries are found now and reused by later
				// links.
				m_DataQueries.AddRange(dataQueries);
				foreignQuery = findQuery(foreignQueryName);

				if (foreignQuery == null)
				{
					// This null, like a failed sheet match below, makes handleExternalLinkRow
					// throw FileNotFoundException.
					return null;
				}
			}
			
			return (foreignQuery == null)
				? null
				: findDataTable(foreignQuery.DataTables, tableName.GetPatternLineMatching(true));
		}

		#endregion // Functions
	}
}
