/*
 * Defines a typed DataSet with one table, M_環境設定, whose fourteen columns all hold strings and
 * which has no primary key. The constructor builds the table once and adds it to Tables, and the
 * M_環境設定 property returns that same instance. The nested table class creates its columns from a
 * name list and overrides row creation so every row it makes is an M_環境設定Row, which is what lets
 * its indexer and NewM_環境設定Row cast without failing.
 */
using System;
using System.Data;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// 環境設定 (HPCONFIG.XML) の型指定データセットです。
	/// </summary>
	public class DataSet_HP_CONFIG : DataSet
	{
		private M_環境設定DataTable tableM_環境設定;

		public DataSet_HP_CONFIG()
		{
			this.DataSetName = "DataSet_HP_CONFIG";
			// The table must exist before it is added; adding it registers it under the name
			// "M_環境設定" from its base constructor, so Tables["M_環境設定"] and the property return the
			// same object.
			this.tableM_環境設定 = new M_環境設定DataTable();
			this.Tables.Add(this.tableM_環境設定);
		}

		public M_環境設定DataTable M_環境設定
		{
			get { return this.tableM_環境設定; }
		}

		//********************************************
		// テーブル [M_環境設定]
		//********************************************
		public class M_環境設定DataTable : DataTable
		{
			public M_環境設定DataTable() : base("M_環境設定")
			{
				// These strings must match the names used by the row properties exactly; a name
				// missing here makes the matching property throw ArgumentException from the
				// DataRow indexer.
				string[] columnNames = new string[] {
					"TEMPLATE_HTML_INFO_BODY", "TEMPLATE_HTML_INFO_SUBJECT", "TEMPLATE_HTML_INFO_RSS",
					"OUT_HTML_INFO_BODY", "OUT_HTML_INFO_SUBJECT", "OUT_HTML_INFO_RSS",
					"FTP_アドレス", "FTP_UID", "FTP_PWD", "FTP_コピー先",
					"HTML_UPLOAD_URL", "HTML_TOPPAGE_URL", "HTML_RSS_TITLE", "HTML_RSS_DESCRIPTION"};
				foreach (string columnName in columnNames)
				{
					// Columns keep the default AllowDBNull of true, so a new row holds
					// DBNull.Value in every column until it is set.
					this.Columns.Add(columnName, typeof(string));
				}
			}

			public M_環境設定Row this[int index]
			{
				get { return (M_環境設定Row)this.Rows[index]; }
			}

			public M_環境設定Row NewM_環境設定Row()
			{
				return (M_環境設定Row)this.NewRow();
			}

			public void AddM_環境設定Row(M_環境設定Row row)
			{
				this.Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(M_環境設定Row);
			}

			/// <summary>
			/// Without this override NewRow would build plain DataRow objects, and the casts in the
			/// indexer and NewM_環境設定Row would throw InvalidCastException.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new M_環境設定Row(builder);
			}
		}

		//********************************************
		// 行 [M_環境設定]
		//********************************************
		public class M_環境設定Row : DataRow
		{
			internal M_環境設定Row(DataRowBuilder builder) : base(builder)
			{
			}

			public bool IsHTML_TOPPAGE_URLNull()
			{
				return this.IsNull("HTML_TOPPAGE_URL");
			}

			public string TEMPLATE_HTML_INFO_BODY
			{
				// Casting DBNull.Value to string throws InvalidCastException, so reading any
				// column never set fails; only HTML_TOPPAGE_URL has a null test to check first.
				get { return (string)this["TEMPLATE_HTML_INFO_BODY"]; }
				set { this["TEMPLATE_HTML_INFO_BODY"] = value; }
			}

			public string TEMPLATE_HTML_INFO_SUBJECT
			{
				get { return (string)this["TEMPLATE_HTML_INFO_SUBJECT"]; }
				set { this["TEMPLATE_HTML_INFO_SUBJECT"] = value; }
			}

			public string TEMPLATE_HTML_INFO_RSS
			{
				get { return (string)this["TEMPLATE_HTML_INFO_RSS"]; }
				set { this["TEMPLATE_HTML_INFO_RSS"] = value; }
			}

			public string OUT_HTML_INFO_BODY
			{
				get { return (string)this["OUT_HTML_INFO_BODY"]; }
				set { this["OUT_HTML_INFO_BODY"] = value; }
			}

			public string OUT_HTML_INFO_SUBJECT
			{
				get { return (string)this["OUT_HTML_INFO_SUBJECT"]; }
				set { this["OUT_HTML_INFO_SUBJECT"] = value; }
			}

			public string OUT_HTML_INFO_RSS
			{
				get { return (string)this["OUT_HTML_INFO_RSS"]; }
				set { this["OUT_HTML_INFO_RSS"] = value; }
			}

			public string FTP_アドレス
			{
				get { return (string)this["FTP_アドレス"]; }
				set { this["FTP_アドレス"] = value; }
			}

			public string FTP_UID
			{
				get { return (string)this["FTP_UID"]; }
				set { this["FTP_UID"] = value; }
			}

			public string FTP_PWD
			{
				get { return (string)this["FTP_PWD"]; }
				set { this["FTP_PWD"] = value; }
			}

			public string FTP_コピー先
			{
				get { return (string)this["FTP_コピー先"]; }
				set { this["FTP_コピー先"] = value; }
			}

			public string HTML_UPLOAD_URL
			{
				get { return (string)this["HTML_UPLOAD_URL"]; }
				set { this["HTML_UPLOAD_URL"] = value; }
			}

			public string HTML_TOPPAGE_URL
			{
				get { return (string)this["HTML_TOPPAGE_URL"]; }
				set { this["HTML_TOPPAGE_URL"] = value; }
			}

			public string HTML_RSS_TITLE
			{
				get { return (string)this["HTML_RSS_TITLE"]; }
				set { this["HTML_RSS_TITLE"] = value; }
			}

			public string HTML_RSS_DESCRIPTION
			{
				get { return (string)this["HTML_RSS_DESCRIPTION"]; }
				set { this["HTML_RSS_DESCRIPTION"] = value; }
			}
		}
	}
}
