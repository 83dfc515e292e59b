/*
 * Exercises Lanrivo.Liblary.Export, which writes a DataTable, DataView or ListView as comma- or
 * tab-separated Shift_JIS text and reads such files back into a DataSet. The expected file
 * contents show the rules. In comma mode, commas and line breaks inside values are removed; in tab
 * mode a comma inside a value is kept. Reading with a header row takes column names from it, and
 * reading without one names columns by index and keeps the header lines as data.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Lanrivo.Liblary;
using Xunit;

namespace EasyKiji.Tests
{
	public class ExportTests
	{
		private static DataTable 商品()
		{
			DataTable table = new DataTable("商品");
			table.Columns.Add("名前");
			table.Columns.Add("説明");
			table.Rows.Add("りんご", "青森産,甘い");
			table.Rows.Add("みかん", "愛媛産\r\n小粒");
			return table;
		}

		[Fact]
		public void 表をCSVに書き出し見出し付きで読み戻す()
		{
			using (WorkFolder work = new WorkFolder())
			{
				Export export = new Export();
				export.RootPath = work.Root;
				// An empty string returned means the write succeeded. The file is named after the
				// table, 商品.CSV, under RootPath.
				Assert.Equal("", export.XmlToCsv(商品()));

				// Commas and CR LF inside values are removed: 青森産,甘い becomes 青森産甘い, and 愛媛産 CR LF
				// 小粒 becomes 愛媛産小粒.
				Assert.Equal("名前,説明\nりんご,青森産甘い\nみかん,愛媛産小粒\n".Replace("\n", Environment.NewLine), File.ReadAllText(work.Root + @"\商品.CSV", Encoding.GetEncoding("Shift_JIS")));
				// The first line is read as the header, so the columns are 名前 and 説明 and two data
				// rows follow.
				DataTable read = export.CsvToDataSet(work.Root + @"\商品.CSV").Tables["商品"];
				Assert.Equal("説明", read.Columns[1].ColumnName);
				Assert.Equal(2, read.Rows.Count);
				Assert.Equal("青森産甘い", read.Rows[0]["説明"]);
				Assert.Equal("愛媛産小粒", read.Rows[1]["説明"]);
			}
		}

		[Fact]
		public void タブ区切りの追記と見出しなしの読込()
		{
			using (WorkFolder work = new WorkFolder())
			{
				Export export = new Export();
				export.CsvSeparator = EnumCsvSeparatorType.TAB;
				export.XmlToCsv(new DataView(商品()), "tab.txt");
				// true appends. The three lines from the DataView write plus a second header and
				// two rows give the six rows read back.
				export.XmlToCsv(商品(), "tab.txt", true);

				// The table takes the file name without its extension. With no header, columns are
				// named 0 and 1, and both header lines become data rows 0 and 3.
				DataTable read = export.CsvToDataSet("tab.txt", false).Tables["tab"];
				Assert.Equal(6, read.Rows.Count);
				Assert.Equal("0", read.Columns[0].ColumnName);
				Assert.Equal(new object[] { "名前", "説明" }, read.Rows[3].ItemArray);
				// In tab mode the comma inside the value survives.
				Assert.Equal("青森産,甘い", read.Rows[4]["1"]);
			}
		}

		[Fact]
		public void リストビューを書き出し列の多い行や無いファイルを扱う()
		{
			using (WorkFolder work = new WorkFolder())
			{
				ListView list = new ListView();
				list.Columns.Add("日時");
				list.Columns.Add("コメント");
				list.Items.Add(new ListViewItem(new[] { "2026/12/01", "公開前" }));
				Export export = new Export();
				// No RootPath is set, so the comma file is written relative to the current
				// directory.
				export.ListViewToCsv(list, "list.csv");
				Assert.Equal("日時,コメント\n2026/12/01,公開前\n".Replace("\n", Environment.NewLine), File.ReadAllText("list.csv", Encoding.GetEncoding("Shift_JIS")));

				File.AppendAllText("list.csv", "2026/12/02,多い,列\r\n", Encoding.GetEncoding("Shift_JIS"));
				Exception error = Assert.Throws<Exception>(() => export.CsvToDataSet("list.csv"));
				Assert.Equal("3 行目のデータでエラーが発生しました", error.Message);
				// A missing file gives null instead of an exception.
				Assert.Null(export.CsvToDataSet("none.csv"));
			}
		}
	}
}
