/*
 * Writes DataTable, DataView and ListView contents to Shift_JIS delimited text files and reads
 * such a file back into a DataSet of string columns. Each writer builds a header line from column
 * names or header texts, then one line per row. Every value passes through AddData, which strips
 * line breaks and the active separator and then appends that separator, so the trailing separator
 * is trimmed before each WriteLine. The shorter overloads only supply an empty file name and
 * append=false, then forward to the three-argument writers. Writers read RootPath, and both
 * directions read CsvSeparator, so set these before calling.
 */
using System;
using System.IO;
using System.Text;
using System.Data;

namespace Lanrivo.Liblary
{

	/// <summary>
	/// CSVファイル入出力
	/// </summary>
	public class Export
	{
		/// <summary>
		/// Folder used to build default output paths when no file name is given; "." places files
		/// in the process's current directory.
		/// </summary>
		private string _rootPath = ".";
		/// <summary>
		/// Separator used for both writing and reading; every branch tests only for COMMA, so any
		/// other value is handled as tab.
		/// </summary>
		private EnumCsvSeparatorType _csvSeparator = EnumCsvSeparatorType.COMMA;

		public Export()
		{
		}

		/// <summary>
		/// CSV出力ルート
		/// </summary>
		public string RootPath
		{
			set
			{
				this._rootPath = value;
			}
			get
			{
				return this._rootPath;
			}
		}

		/// <summary>
		/// CSV出力セパレータ種別プロパティ
		/// </summary>
		public EnumCsvSeparatorType CsvSeparator
		{
			set
			{
				this._csvSeparator = value;
			}
			get
			{
				return this._csvSeparator;
			}
		}

		/// <summary>
		/// XmlToCsv:データセット置き換え(初回処理 既存ファイル上書き)
		/// </summary>
		/// <param name="ds">対象データセット</param>
		/// <returns>エラーメッセージ</returns>
		public string XmlToCsv(DataSet ds)
		{
			string reVal = "";
			// Each table goes to its own default file named after the table, overwriting it. The
			// loop stops at the first table whose write returns a message, so later tables are not
			// written. An empty DataSet returns "".
			foreach(DataTable table in ds.Tables)
			{
				reVal = XmlToCsv(table);
				if(reVal != "")
				{
					break;
				}
			}
			return reVal;
		}

		/// <summary>
		/// XmlToCsv:テーブル置き換え(初回処理 既存ファイル上書き)
		/// </summary>
		/// <param name="dt">対象テーブル</param>
		/// <returns>エラーメッセージ</returns>
		public string XmlToCsv(DataTable dt)
		{
			return XmlToCsv(dt,"");
		}

		/// <summary>
		/// XmlToCsv:ビュー置き換え(初回処理 既存ファイル上書き)
		/// </summary>
		/// <param name="dv">対象ビュー</param>
		/// <returns>エラーメッセージ</returns>
		public string XmlToCsv(DataView dv)
		{
			return XmlToCsv(dv,"");
		}

		public string XmlToCsv(DataTable dt, bool append)
		{
			return XmlToCsv(dt, "", append);
		}

		public string XmlToCsv(DataView dv, bool append)
		{
			return XmlToCsv(dv, "", append);
		}

		public string XmlToCsv(DataTable dt, string fname)
		{
			return XmlToCsv(dt, fname, false);
		}

		public string XmlToCsv(DataView dv, string fname)
		{
			return XmlToCsv(dv, fname, false);
		}

		/// <summary>
		/// DataTableデータをCSVファイルへ出力
		/// </summary>
		/// <param name="dt">対象テーブル</param>
		/// <param name="fname">ファイル名</param>
		/// <param name="append">コンテンツ追加/初期化  ( true - コンテンツ追加 / false - 初期化 )</param>
		/// <returns>エラーメッセージ</returns>
		public string XmlToCsv(DataTable dt, string fname, bool append)
		{
			string str = "";
			string reVal = "";

			// Only an empty string triggers the default name; with RootPath "." and table "Orders"
			// the path becomes .\Orders.CSV.
			if(fname == "")
			{
				fname = this._rootPath + "\\" + dt.TableName + ".CSV";
			}
			// The writer is opened before the try block, so a failure to open the file is thrown
			// to the caller instead of being returned as a message. With append=false an existing
			// file is truncated; with true the header and rows are added after its current
			// content, header included.
			StreamWriter sw = new StreamWriter(fname, append, System.Text.Encoding.GetEncoding("Shift_JIS"));
			try
			{
				str = "";
				foreach(DataColumn dc in dt.Columns)
				{
					if(EnumCsvSeparatorType.COMMA == this._csvSeparator)
					{
						str = AddData(str,dc.ColumnName, EnumCsvSeparatorType.COMMA);
					}
					else
					{
						str = AddData(str,dc.ColumnName, EnumCsvSeparatorType.TAB);
					}
				}
				// Removes the separator that AddData left after the last header name.
				if(EnumCsvSeparatorType.COMMA == this._csvSeparator)
				{
					sw.WriteLine(str.TrimEnd(','));
				}
				else
				{
					sw.WriteLine(str.TrimEnd('\t'));
				}

				foreach (DataRow dr in dt.Rows)
				{
					str = "";
					// ItemArray holds the row's values in column order; DBNull becomes an empty
					// string through ToString.
					object[] target = dr.ItemArray;
					foreach(object data in target)
					{
						if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
						{
							str = AddData(str,data.ToString(), EnumCsvSeparatorType.COMMA);
						}
						else
						{
							str = AddData(str,data.ToString(), EnumCsvSeparatorType.TAB);
						}
					}
					// TrimEnd strips every trailing separator, not just one, so empty values at
					// the end of a row also vanish: values "a", "", "" build "a,,," and are
					// written as "a".
					if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
					{
						sw.WriteLine(str.TrimEnd(','));
					}
					else
					{
						sw.WriteLine(str.TrimEnd('\t'));
					}
				}
			}
			catch(Exception ex)
			{
				// Any error while writing becomes the return value; an empty string means success.
				reVal = ex.Message;
			}
			finally
			{
				sw.Close();
			}
			return reVal;
		}

		/// <summary>
		/// DataViewデータをCSVファイルへ出力
		/// </summary>
		/// <param name="dv">対象ビュー</param>
		/// <param name="fname">ファイル名</param>
		/// <param name="append">コンテンツ追加/初期化  ( true - コンテンツ追加 / false - 初期化 )</param>
		/// <returns>エラーメッセージ</returns>
		public string XmlToCsv(DataView dv, string fname, bool append)
		{
			string str = "";
			string reVal = "";

			if(fname == "")
			{
				// The default name comes from the view's underlying table, so several views of one
				// table share the same default file.
				fname = this._rootPath + "\\" + dv.Table.TableName + ".CSV";
			}
			StreamWriter sw = new StreamWriter(fname, append, System.Text.Encoding.GetEncoding("Shift_JIS"));
			try
			{
				str = "";
				foreach(DataColumn dc in dv.Table.Columns)
				{
					if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
					{
						str = AddData(str,dc.ColumnName, EnumCsvSeparatorType.COMMA);
					}
					else
					{
						str = AddData(str,dc.ColumnName, EnumCsvSeparatorType.TAB);
					}
				}
				if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
				{
					sw.WriteLine(str.TrimEnd(','));
				}
				else
				{
					sw.WriteLine(str.TrimEnd('\t'));
				}
				// Iterating the view yields only the rows its filter admits, in its sort order,
				// while the header still lists every column of the table.
				foreach (DataRowView drv in dv)
				{
					str = "";
					object[] target = drv.Row.ItemArray;
					foreach(object data in target)
					{
						if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
						{
							str = AddData(str,data.ToString(), EnumCsvSeparatorType.COMMA);
						}
						else
						{
							str = AddData(str,data.ToString(), EnumCsvSeparatorType.TAB);
						}
					}
					if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
					{
						sw.WriteLine(str.TrimEnd(','));
					}
					else
					{
						sw.WriteLine(str.TrimEnd('\t'));
					}
				}
			}
			catch(Exception ex)
			{
				reVal = ex.Message;
			}
			finally
			{
				sw.Close();
			}
			return reVal;
		}

		/// <summary>
		/// ListViewデータをCSVファイルへ出力
		/// </summary>
		/// <param name="lvi">対象リスト</param>
		/// <returns>エラーメッセージ</returns>
		public string ListViewToCsv(System.Windows.Forms.ListView lvi)
		{
			return ListViewToCsv(lvi,"");
		}
		/// <summary>
		/// ListViewデータをCSVファイルへ出力
		/// </summary>
		/// <param name="lvi">対象リスト</param>
		/// <param name="append">コンテンツ追加/初期化  ( true - コンテンツ追加 / false - 初期化 )</param>
		/// <returns>エラーメッセージ</returns>
		public string ListViewToCsv(System.Windows.Forms.ListView lvi, bool append)
		{
			return ListViewToCsv(lvi, "", append);
		}
		/// <summary>
		/// ListViewデータをCSVファイルへ出力
		/// </summary>
		/// <param name="lvi">対象リスト</param>
		/// <param name="fname">ファイル名</param>
		/// <returns>エラーメッセージ</returns>
		public string ListViewToCsv(System.Windows.Forms.ListView lvi, string fname)
		{
			return ListViewToCsv(lvi,fname,false);
		}

		/// <summary>
		/// ListViewデータをCSVファイルへ出力
		/// </summary>
		/// <param name="lvi">対象リスト</param>
		/// <param name="fname">ファイル名</param>
		/// <param name="append">コンテンツ追加/初期化  ( true - コンテンツ追加 / false - 初期化 )</param>
		/// <returns>エラーメッセージ</returns>
		public string ListViewToCsv(System.Windows.Forms.ListView lvi, string fname, bool append)
		{
			string str = "";
			string reVal = "";

			if(fname == "")
			{
				// The default file is named after the control's Name property.
				fname = this._rootPath + "\\" + lvi.Name + ".CSV";
			}
			StreamWriter sw = new StreamWriter(fname, append, System.Text.Encoding.GetEncoding("Shift_JIS"));
			try
			{
				str = "";
				// Header texts come from the column headers and row lines from each item's
				// SubItems, so a row can hold more or fewer fields than the header when items
				// carry a different number of sub-items.
				foreach (System.Windows.Forms.ColumnHeader ch in lvi.Columns)
				{
					if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
					{
						str = AddData(str, ch.Text , EnumCsvSeparatorType.COMMA);
					}
					else
					{
						str = AddData(str, ch.Text , EnumCsvSeparatorType.TAB);
					}
				}
				if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
				{
					sw.WriteLine(str.TrimEnd(','));
				}
				else
				{
					sw.WriteLine(str.TrimEnd('\t'));
				}
				foreach(System.Windows.Forms.ListViewItem dv in lvi.Items)
				{
					str = ""; //SubItemsに先頭列も含まれる

					foreach(System.Windows.Forms.ListViewItem.ListViewSubItem sv in dv.SubItems)
					{
						if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
						{
							str = AddData(str, sv.Text , EnumCsvSeparatorType.COMMA);
						}
						else
						{
							str = AddData(str, sv.Text , EnumCsvSeparatorType.TAB);
						}
					}
						
					if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
					{
						sw.WriteLine(str.TrimEnd(','));
					}
					else
					{
						sw.WriteLine(str.TrimEnd('\t'));
					}
				}
			}
			catch(Exception ex)
			{
				reVal = ex.Message;
			}
			finally
			{
				sw.Close();
			}
			return reVal;
		}

		/// <summary>
		/// CSVファイルをデータセットへ出力
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <returns>読込結果データセット(ファイルなしの場合 null)</returns>
		public System.Data.DataSet CsvToDataSet(string fname)
		{
			return CsvToDataSet(fname,true);
		}

		/// <summary>
		/// CSVファイルをデータセットへ出力
		/// </summary>
		/// <param name="fname">ファイル名</param>
		/// <param name="headerFlg">ヘッダーの見方 ( true - コンテンツ先頭行 / false - コンテンツ行)</param>
		/// <returns>読込結果データセット(ファイルなしの場合 null)</returns>
		public System.Data.DataSet CsvToDataSet(string fname, bool headerFlg)
		{
			System.Data.DataSet ds = new System.Data.DataSet("CsvToDataSet");
			string strTable = "";
			string[] ary, ary2;
			string str = "";
			int lineCnt = 0;
			// A missing file returns null rather than throwing, so callers must check for it.
			if(File.Exists(fname))
			{
				StreamReader sr = new StreamReader(fname, System.Text.Encoding.GetEncoding("Shift_JIS"));
				try
				{
					while ((str = sr.ReadLine()) != null)
					{
						//１行ずつ読み込む
						lineCnt += 1;
						// Without a header, columns are named "0", "1", ... by the field count of
						// the first line. That line then also falls through to the else branch
						// below and becomes the first data row: "x,y,z" gives columns 0, 1, 2 and
						// one row.
						if (lineCnt == 1 && headerFlg == false)
						{
							//１行目かつ、ヘッダコンテンツが１行目にない場合
							//カンマで分解する
							if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
							{
								ary = str.Split(',');
							}
							else
							{
								ary = str.Split('\t');
							}
							//テーブルを定義
							strTable = System.IO.Path.GetFileNameWithoutExtension(fname);
							System.Data.DataTable dt = ds.Tables.Add(strTable);
							//項目名サイズ分繰り返す
							for(int col = 0; col < ary.GetLength(0); col++)
							{
								//項目数分項目を作成
								dt.Columns.Add(col.ToString(),typeof(System.String));
							}
						}
						// With a header, the first line only names the columns and is not stored
						// as data. Duplicate names make Columns.Add throw, which reaches the catch
						// below.
						if (lineCnt == 1 && headerFlg != false)
						{
							//１行目かつ、ヘッダコンテンツが１行目にある場合
							//カンマで分解する
							if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
							{
								ary = str.Split(',');
							}
							else
							{
								ary = str.Split('\t');
							}
							//テーブルを定義
							strTable = System.IO.Path.GetFileNameWithoutExtension(fname);
							System.Data.DataTable dt = ds.Tables.Add(strTable);
							//項目名サイズ分繰り返す
							foreach(string sHead in ary)
							{
								//項目数分項目を作成
								dt.Columns.Add(sHead,typeof(System.String));
							}
							//２行目以降はコンテンツ
							headerFlg = true;   //次からはデータとして読む
						}
						else
						{
							//カンマで分解する
							if (EnumCsvSeparatorType.COMMA == this._csvSeparator)
							{
								ary2 = str.Split(',');
							}
							else
							{
								ary2 = str.Split('\t');
							}
							// Fields fill columns by position. A line with fewer fields leaves the
							// remaining columns DBNull, an empty line yields one empty field, and
							// a line with more fields than columns throws and is reported with its
							// line number.
							int row = 0;
							System.Data.DataRow dr = ds.Tables[strTable].NewRow();
							foreach(string str2 in ary2)
							{
								dr[row++] = str2;
							}
							ds.Tables[strTable].Rows.Add(dr);
						}
					}
					// Marks all loaded rows Unchanged, so the returned DataSet starts without
					// pending changes.
					ds.AcceptChanges();
				}
				catch(Exception ex)
				{
					// The original message only goes to the console. The partial DataSet is
					// discarded, and the caller receives a new exception whose message carries
					// lineCnt, the number of the line that failed.
					System.Console.WriteLine(ex.Message);
					sr.Close();
					ds.Clear();
					ds = null;
					throw(new Exception(lineCnt.ToString() + " 行目のデータでエラーが発生しました"));
				}
				finally
				{
					sr.Close();
				}
			}
			else
			{
				ds = null;
			}
			return ds;
		}

		/// <summary>
		/// CSV用カンマ付加
		/// </summary>
		/// <param name="oldData">付加対象文字列</param>
		/// <param name="addData">付加データ</param>
		/// <param name="separatorType">付加セパレータ</param>
		/// <returns>付加後文字列</returns>
		public string AddData(string oldData, string addData, EnumCsvSeparatorType separatorType)
		{
			string str = "";

			// Line breaks are removed first, so a value cannot split a record across lines.
			addData = addData.Replace("\r", "").Replace("\n", "");
			// The separator comes from the argument, not from CsvSeparator.
			if (EnumCsvSeparatorType.COMMA == separatorType)
			{
				// There is no quoting: the separator is deleted from the value instead. For
				// example, oldData "a," with addData "x,y" gives "a,xy,". In tab mode only tabs
				// are removed, so commas survive.
				str = oldData + addData.Replace(",", "") + ",";
			}
			else
			{
				str = oldData + addData.Replace("\t", "") + "\t";
			}
			return str;
		}
	}
}
