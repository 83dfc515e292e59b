/*
 * Defines a typed DataSet with two unrelated tables: M_データ管理, with a DateTime 保存日時 and two string
 * columns, and M_ライセンス, with one string column KEY. Neither table has a primary key or a relation,
 * so duplicates are allowed and rows are reached by position. Both tables are built once in the
 * constructor and exposed through properties, and each overrides row creation so its rows are its
 * own typed row class.
 */
using System;
using System.Data;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// データ管理 (HPMANAGE.XML) の型指定データセットです。
	/// </summary>
	public class DataSet_HP_DATA_MANAGE : DataSet
	{
		private M_データ管理DataTable tableM_データ管理;
		private M_ライセンスDataTable tableM_ライセンス;

		public DataSet_HP_DATA_MANAGE()
		{
			this.DataSetName = "DataSet_HP_DATA_MANAGE";
			this.tableM_データ管理 = new M_データ管理DataTable();
			this.tableM_ライセンス = new M_ライセンスDataTable();
			// Add order fixes the Tables positions: M_データ管理 is Tables[0] and M_ライセンス is Tables[1].
			this.Tables.Add(this.tableM_データ管理);
			this.Tables.Add(this.tableM_ライセンス);
		}

		public M_データ管理DataTable M_データ管理
		{
			get { return this.tableM_データ管理; }
		}

		public M_ライセンスDataTable M_ライセンス
		{
			get { return this.tableM_ライセンス; }
		}

		//********************************************
		// テーブル [M_データ管理]
		//********************************************
		public class M_データ管理DataTable : DataTable
		{
			public M_データ管理DataTable() : base("M_データ管理")
			{
				// No PrimaryKey is set, so two rows with the same 保存日時 can coexist and Rows.Find
				// on this table throws MissingPrimaryKeyException.
				this.Columns.Add("保存日時", typeof(DateTime));
				this.Columns.Add("コメント", typeof(string));
				this.Columns.Add("保存先フォルダ名", typeof(string));
			}

			public M_データ管理Row NewM_データ管理Row()
			{
				return (M_データ管理Row)this.NewRow();
			}

			public void AddM_データ管理Row(M_データ管理Row row)
			{
				this.Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(M_データ管理Row);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new M_データ管理Row(builder);
			}
		}

		//********************************************
		// 行 [M_データ管理]
		//********************************************
		public class M_データ管理Row : DataRow
		{
			internal M_データ管理Row(DataRowBuilder builder) : base(builder)
			{
			}

			public DateTime 保存日時
			{
				// Reading an unset column throws InvalidCastException, because DBNull.Value cannot
				// be cast to DateTime or string.
				get { return (DateTime)this["保存日時"]; }
				set { this["保存日時"] = value; }
			}

			public string コメント
			{
				get { return (string)this["コメント"]; }
				set { this["コメント"] = value; }
			}

			public string 保存先フォルダ名
			{
				get { return (string)this["保存先フォルダ名"]; }
				set { this["保存先フォルダ名"] = value; }
			}
		}

		//********************************************
		// テーブル [M_ライセンス]
		//********************************************
		public class M_ライセンスDataTable : DataTable
		{
			public M_ライセンスDataTable() : base("M_ライセンス")
			{
				this.Columns.Add("KEY", typeof(string));
			}

			public M_ライセンスRow this[int index]
			{
				// Throws IndexOutOfRangeException when the table has fewer than index + 1 rows,
				// for example this[0] on an empty table.
				get { return (M_ライセンスRow)this.Rows[index]; }
			}

			public M_ライセンスRow NewM_ライセンスRow()
			{
				return (M_ライセンスRow)this.NewRow();
			}

			public void AddM_ライセンスRow(M_ライセンスRow row)
			{
				this.Rows.Add(row);
			}

			protected override Type GetRowType()
			{
				return typeof(M_ライセンスRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new M_ライセンスRow(builder);
			}
		}

		//********************************************
		// 行 [M_ライセンス]
		//********************************************
		public class M_ライセンスRow : DataRow
		{
			internal M_ライセンスRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string KEY
			{
				get { return (string)this["KEY"]; }
				set { this["KEY"] = value; }
			}
		}
	}
}
