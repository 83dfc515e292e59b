/*
 * Checks startup: showing Form1 in a fresh folder creates both data files and raises exactly one
 * modal window, a wrong license key adds no license rows, and the help documents sit beside the
 * program.
 */
using System.IO;
using System.Text;
using Lanrivo.WinUI;
using Xunit;

namespace EasyKiji.Tests
{
	public class StartTests
	{
		[Fact]
		public void 起動するとデータファイルを作りシェアウェアの案内を出す()
		{
			using (WorkFolder work = new WorkFolder())
			using (Dialogs dialogs = new Dialogs("OK"))
			using (Form1 form = new Form1())
			{
				form.Show();

				// Showing the form is what creates the data files and raises the single notice.
				Assert.Equal(new[] { "ライセンス確認" }, dialogs.Messages);
				Assert.True(form.Visible);
				Assert.True(File.Exists("HP_DATA/HPMANAGE.XML"));
				Assert.True(File.Exists("HP_DATA/HPCONFIG.XML"));
			}
		}

		[Fact]
		public void 誤ったライセンスキーは登録しない()
		{
			using (WorkFolder work = new WorkFolder())
			using (Dialogs dialogs = new Dialogs("OK"))
			using (Form_ライセンスキー入力 form = new Form_ライセンスキー入力())
			{
				form.Show();
				Ui.Set(form, "txt_ライセンスキー", "ABCD-1234-EFGH");
				Ui.Click(form, "button_入力");

				Assert.Equal(new[] { "ライセンスキーが正しくありません" }, dialogs.Messages);
				DataSet_HP_DATA_MANAGE manage = new DataSet_HP_DATA_MANAGE();
				manage.ReadXml("HP_DATA/HPMANAGE.XML");
				// The key was rejected, so the license table has no rows.
				Assert.Equal(0, manage.M_ライセンス.Rows.Count);
			}
		}

		[Fact]
		public void ヘルプの説明書がプログラムのフォルダにある()
		{
			// Paths begin with a backslash because they are appended straight to ProgramFolder;
			// the files are read as Shift_JIS.
			foreach (string name in new[] { @"\DOC\README.TXT", @"\DOC\プログラム説明書.txt", @"\DOC\テンプレート説明書.txt" })
			{
				string text = File.ReadAllText(WorkFolder.ProgramFolder + name, Encoding.GetEncoding("Shift_JIS"));
				Assert.Contains("EASY！記事制作", text);
			}
		}
	}
}
