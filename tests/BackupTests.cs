/*
 * Checks that a backup made with Form_データ保存 brings back both data files and the attached image
 * when restored through Form_データ復元. It also checks that both forms only warn, and write nothing,
 * when the comment or the selection is missing. The round-trip test captures HPDATA.XML,
 * HPCONFIG.XML and the image before the backup, changes all three afterwards, restores the single
 * listed backup, and compares each with its captured state.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Lanrivo.WinUI;
using Xunit;

namespace EasyKiji.Tests
{
	public class BackupTests
	{
		[Fact]
		public void 保存したデータを一覧から復元する()
		{
			using (WorkFolder work = new WorkFolder())
			{
				File.WriteAllText(Path.Combine(work.Root, "photo.gif"), "GIF");
				Setup.記事(DateTime.Today, "保存前の記事", "本文", Path.Combine(work.Root, "photo.gif"));
				Setup.テンプレート設定("INFO_SUBJECT.html");
				// These snapshots, taken before the backup, are the expected contents after the
				// restore.
				string 記事 = work.Read("HP_DATA/HPDATA.XML");
				string 設定 = work.Read("HP_DATA/HPCONFIG.XML");
				string 画像 = "HP_DATA/IMAGE_SYSTEM/INFO_" + DateTime.Today.ToString("yyyyMMdd") + "_1.gif";

				// Yes confirms and OK dismisses the result, so Messages[1] is the completion text.
				using (Dialogs dialogs = new Dialogs("Yes", "OK"))
				using (Form_データ保存 form = new Form_データ保存())
				{
					form.Show();
					Ui.Set(form, "txt_保存コメント", "公開前");
					Ui.Click(form, "btn_保存");
					Assert.Equal("データの保存が完了しました", dialogs.Messages[1]);
				}

				// Changes the article, replaces the settings and deletes the image, so the restore
				// has something to undo in each.
				Setup.記事(DateTime.Today, "保存後の記事", "本文", "");
				Setup.環境設定("ftp.example.jp", "user1", "pass", "/");
				File.Delete(画像);

				using (Dialogs dialogs = new Dialogs("Yes", "OK"))
				using (Form_データ復元 form = new Form_データ復元())
				{
					form.Show();
					ListView list = Ui.Get<ListView>(form, "lv_保存一覧");
					Assert.Single(list.Items);
					// Column 1 of the backup entry shows the comment typed at save time.
					Assert.Equal("公開前", list.Items[0].SubItems[1].Text);
					list.Items[0].Selected = true;
					Ui.Click(form, "btn_復元");
					Assert.Equal("データの復元が完了しました", dialogs.Messages[1]);
				}
				Assert.Equal(記事, work.Read("HP_DATA/HPDATA.XML"));
				Assert.Equal(設定, work.Read("HP_DATA/HPCONFIG.XML"));
				Assert.Equal("GIF", File.ReadAllText(画像));
			}
		}

		[Fact]
		public void コメントが空か未選択なら警告だけする()
		{
			using (WorkFolder work = new WorkFolder())
			using (Dialogs dialogs = new Dialogs("OK", "OK"))
			{
				using (Form_データ保存 form = new Form_データ保存())
				{
					form.Show();
					Ui.Click(form, "btn_保存");
				}
				using (Form_データ復元 form = new Form_データ復元())
				{
					form.Show();
					Ui.Click(form, "btn_復元");
				}
				Assert.Equal(new[] { "保存コメントを入力して下さい。", "復元するデータを選択して下さい。" }, dialogs.Messages);
				// A refused save must not even create the backup folder.
				Assert.False(Directory.Exists("HP_DATA_BACKUP"));
			}
		}
	}
}
