/*
 * Defines a typed DataSet with one table, M_インフォメーション, of eleven columns: 日付, 記事日時 and 更新日時 hold
 * DateTime values and the other eight hold strings. 日付 is the primary key, which lets FindBy日付
 * look rows up through Rows.Find and makes the table reject a second row with an equal date. Row
 * creation is overridden so every row is an M_インフォメーションRow whose properties cast the stored
 * values.
 */
using System;
using System.Data;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// 記事データ (HPDATA.XML) の型指定データセットです。
	/// </summary>
	public class DataSet_HP_DATA : DataSet
	{
		private M_インフォメーションDataTable tableM_インフォメーション;

		public DataSet_HP_DATA()
		{
			this.DataSetName = "DataSet_HP_DATA";
			this.tableM_インフォメーション = new M_インフォメーションDataTable();
			this.Tables.Add(this.tableM_インフォメーション);
		}

		public M_インフォメーションDataTable M_インフォメーション
		{
			get { return this.tableM_インフォメーション; }
		}

		//********************************************
		// テーブル [M_インフォメーション]
		//********************************************
		public class M_インフォメーションDataTable : DataTable
		{
			public M_インフォメーションDataTable() : base("M_インフォメーション")
			{
				DataColumn column日付 = this.Columns.Add("日付", typeof(DateTime));
				this.Columns.Add("タイトル", typeof(string));
				this.Columns.Add("内容", typeof(string));
				this.Columns.Add("記事日時", typeof(DateTime));
				this.Columns.Add("更新日時", typeof(DateTime));
				this.Columns.Add("URLリンク1", typeof(string));
				this.Columns.Add("URLリンク2", typeof(string));
				this.Columns.Add("URLリンク3", typeof(string));
				this.Columns.Add("画像1ファイル名", typeof(string));
				this.Columns.Add("画像2ファイル名", typeof(string));
				this.Columns.Add("画像3ファイル名", typeof(string));
				// Setting the key also makes 日付 unique and non-nullable: adding a row with DBNull
				// 日付 throws NoNullAllowedException, and a row whose 日付 equals an existing one tick
				// for tick throws ConstraintException; 10:00:00.000 and 10:00:00.001 are distinct
				// keys.
				this.PrimaryKey = new DataColumn[] { column日付 };
			}

			public M_インフォメーションRow FindBy日付(DateTime 日付)
			{
				// Rows.Find returns null when no row has that date, and the cast keeps null, so
				// the caller gets null rather than an exception.
				return (M_インフォメーションRow)this.Rows.Find(日付);
			}

			public M_インフォメーションRow NewM_インフォメーションRow()
			{
				return (M_インフォメーションRow)this.NewRow();
			}

			public void AddM_インフォメーションRow(M_インフォメーションRow row)
			{
				this.Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(M_インフォメーションRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new M_インフォメーションRow(builder);
			}
		}

		//********************************************
		// 行 [M_インフォメーション]
		//********************************************
		public class M_インフォメーションRow : DataRow
		{
			internal M_インフォメーションRow(DataRowBuilder builder) : base(builder)
			{
			}

			public DateTime 日付
			{
				// Unboxing DBNull.Value to DateTime throws InvalidCastException; 日付 cannot be
				// DBNull in an added row, but 記事日時 and 更新日時 can, and this row class offers no null
				// tests.
				get { return (DateTime)this["日付"]; }
				set { this["日付"] = value; }
			}

			public string タイトル
			{
				get { return (string)this["タイトル"]; }
				set { this["タイトル"] = value; }
			}

			public string 内容
			{
				get { return (string)this["内容"]; }
				set { this["内容"] = value; }
			}

			public DateTime 記事日時
			{
				get { return (DateTime)this["記事日時"]; }
				set { this["記事日時"] = value; }
			}

			public DateTime 更新日時
			{
				get { return (DateTime)this["更新日時"]; }
				set { this["更新日時"] = value; }
			}

			public string URLリンク1
			{
				get { return (string)this["URLリンク1"]; }
				set { this["URLリンク1"] = value; }
			}

			public string URLリンク2
			{
				get { return (string)this["URLリンク2"]; }
				set { this["URLリンク2"] = value; }
			}

			public string URLリンク3
			{
				get { return (string)this["URLリンク3"]; }
				set { this["URLリンク3"] = value; }
			}

			public string 画像1ファイル名
			{
				get { return (string)this["画像1ファイル名"]; }
				set { this["画像1ファイル名"] = value; }
			}

			public string 画像2ファイル名
			{
				get { return (string)this["画像2ファイル名"]; }
				set { this["画像2ファイル名"] = value; }
			}

			public string 画像3ファイル名
			{
				get { return (string)this["画像3ファイル名"]; }
				set { this["画像3ファイル名"] = value; }
			}
		}
	}
}
