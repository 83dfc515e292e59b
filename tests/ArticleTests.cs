/*
 * Checks the article form against its data file. Each test seeds articles with Setup.記事 inside a
 * WorkFolder, opens Form_記事設定, acts on its named controls, and then re-reads HP_DATA/HPDATA.XML
 * through 記事データ. This way each assertion sees what was written to disk, not what the form holds in
 * memory. Dialogs is built with one answer string per expected prompt, and its Messages list is
 * checked where a test counts or compares the prompts shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lanrivo.WinUI;
using Xunit;

namespace EasyKiji.Tests
{
	public class ArticleTests
	{
		/// <summary>
		/// Reads HPDATA.XML into a new dataset on every call, through a relative path resolved
		/// against the current directory.
		/// </summary>
		private static DataSet_HP_DATA 記事データ()
		{
			DataSet_HP_DATA data = new DataSet_HP_DATA();
			data.ReadXml("HP_DATA/HPDATA.XML", System.Data.XmlReadMode.Auto);
			return data;
		}

		[Fact]
		public void 記事を保存し編集し削除できる()
		{
			using (WorkFolder work = new WorkFolder())
			{
				// Three days back keeps the article inside the date range the form lists, which
				// the third test shows excludes an article two years old.
				DateTime 日付 = DateTime.Today.AddDays(-3);
				File.WriteAllText(Path.Combine(work.Root, "photo.jpg"), "JPEG");
				Setup.記事(日付, "新商品のお知らせ", "本文です", Path.Combine(work.Root, "photo.jpg"));

				// The attached photo is expected as a copy under IMAGE_SYSTEM, named with the
				// article date as yyyyMMdd, the suffix _1 and the source's .jpg extension. Its
				// "JPEG" content shows it is the seeded file.
				string 画像 = "HP_DATA/IMAGE_SYSTEM/INFO_" + 日付.ToString("yyyyMMdd") + "_1.jpg";
				Assert.Equal("JPEG", File.ReadAllText(画像));
				DataSet_HP_DATA.M_インフォメーションRow row = 記事データ().M_インフォメーション.FindBy日付(日付);
				Assert.Equal("新商品のお知らせ", row.タイトル);
				Assert.Equal("本文です", row.内容);

				// Two Yes answers: one for the Save confirmation and one for Delete, which is why
				// two messages are counted at the end.
				using (Dialogs dialogs = new Dialogs("Yes", "Yes"))
				using (Form_記事設定 form = new Form_記事設定())
				{
					form.Show();
					ListBox list = Ui.Get<ListBox>(form, "listBox_登録済データ");
					// The list holds one entry per article, shown as the date in yyyy/MM/dd form.
					Assert.Equal(new object[] { 日付.ToString("yyyy/MM/dd") }, list.Items.Cast<object>());
					Assert.Equal("本文です", Ui.Get<TextBox>(form, "txt_内容").Text);

					Ui.Set(form, "txt_タイトル", "新商品の発売日");
					Ui.Click(form, "btn_保存");
					Assert.Equal("新商品の発売日", 記事データ().M_インフォメーション.FindBy日付(日付).タイトル);

					Ui.Click(form, "btn_削除");
					// After Delete, both the file and the list box must be empty.
					Assert.Equal(0, 記事データ().M_インフォメーション.Rows.Count);
					Assert.Empty(list.Items);
					Assert.Equal(2, dialogs.Messages.Count);
				}
			}
		}

		[Fact]
		public void 保存の確認や画像の参照を取り消しても入力は変わらない()
		{
			using (WorkFolder work = new WorkFolder())
			{
				string 画像 = Path.Combine(work.Root, "photo.jpg");
				File.WriteAllText(画像, "JPEG");
				using (Form_記事設定 form = new Form_記事設定())
				{
					form.Show();
					Ui.Set(form, "txt_タイトル", "書きかけの記事");
					Ui.Set(form, "txt_内容", "本文");
					// Answering No to the Save confirmation must leave the typed title in place
					// and write nothing to the file.
					using (new Dialogs("No"))
					{
						Ui.Click(form, "btn_保存");
					}
					Assert.Equal("書きかけの記事", Ui.Get<TextBox>(form, "txt_タイトル").Text);
					Assert.Equal(0, 記事データ().M_インフォメーション.Rows.Count);

					Ui.Get<OpenFileDialog>(form, "openFileDialog").FileName = 画像;
					// 一つのファイル選択画面を使い回すので、答えは一回ずつ
					using (new Dialogs("Open"))
					{
						Ui.Click(form, "btn_参照_添付画像１");
					}
					// Cancel on the second browse must leave txt_添付画像２ empty, even though the
					// shared dialog still holds the file name set for the first browse.
					using (new Dialogs("Cancel"))
					{
						Ui.Click(form, "btn_参照_添付画像２");
					}
					Assert.Equal(画像, Ui.Get<TextBox>(form, "txt_添付画像１").Text);
					Assert.Equal("", Ui.Get<TextBox>(form, "txt_添付画像２").Text);
				}
			}
		}

		[Fact]
		public void 必須項目が空なら保存せず一覧は過去1年分だけ()
		{
			using (WorkFolder work = new WorkFolder())
			{
				Setup.記事(DateTime.Today.AddYears(-2), "古い記事", "本文", "");
				using (Dialogs dialogs = new Dialogs("OK"))
				using (Form_記事設定 form = new Form_記事設定())
				{
					form.Show();
					Assert.Empty(Ui.Get<ListBox>(form, "listBox_登録済データ").Items);

					// An empty title with a body set must stop at the required-field message. That
					// message is the only prompt, answered by the single OK, and the file keeps
					// only the one old row.
					Ui.Set(form, "txt_タイトル", "");
					Ui.Set(form, "txt_内容", "本文だけ");
					Ui.Click(form, "btn_保存");

					Assert.Equal(new[] { "必須項目を入力して下さい。" }, dialogs.Messages);
					Assert.Equal(1, 記事データ().M_インフォメーション.Rows.Count);
				}
			}
		}
	}
}
