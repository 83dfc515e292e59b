/*
 * Runs HTML generation end to end: settings and articles are registered through the same forms a
 * user would use, then the generation form is opened, its generate button is awaited and clicked.
 * The checks read the files written under HP_HTML or HP_HTML_OUTPUT and the modal messages that
 * Dialogs recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Lanrivo.WinUI;
using Xunit;

namespace EasyKiji.Tests
{
	public class HtmlTests
	{
		// 画面を開き、タイマーが Velocity を初期化して生成ボタンが押せるようになったら押す
		internal static Form_HTML生成公開 開いて生成する()
		{
			Form_HTML生成公開 form = new Form_HTML生成公開();
			form.Show();
			Button button = Ui.Get<Button>(form, "btn_HTML生成");
			// The button starts disabled, so the test waits until the form enables it and only
			// then clicks.
			Ui.WaitUntil(() => button.Enabled);
			button.PerformClick();
			return form;
		}

		[Fact]
		public void 過去1年の記事から一覧と記事ページとRSSを生成しHP_HTMLへコピーする()
		{
			using (WorkFolder work = new WorkFolder())
			{
				// Article pages are named "info" plus the date as yyyyMMdd, so these strings
				// predict the file names.
				string 新 = DateTime.Today.ToString("yyyyMMdd");
				string 旧 = DateTime.Today.AddDays(-10).ToString("yyyyMMdd");
				// Two years back lies outside the one-year window the test expects, so no page,
				// link or RSS item should appear for it.
				string 昔 = DateTime.Today.AddYears(-2).ToString("yyyyMMdd");
				// Fake image content is checked verbatim after being copied into IMAGE_SYSTEM.
				File.WriteAllText(Path.Combine(work.Root, "photo.jpg"), "JPEG");
				Setup.テンプレート設定("INFO_SUBJECT.html");
				Setup.環境設定("127.0.0.1", "user1", "pass", "/public");
				Setup.記事(DateTime.Today, "新しい記事", "<b>太字</b>です", Path.Combine(work.Root, "photo.jpg"));
				Setup.記事(DateTime.Today.AddDays(-10), "前の記事", "前の本文", "");
				Setup.記事(DateTime.Today.AddYears(-2), "昔の記事", "昔の本文", "");

				// Created before generation so any error message would be recorded, which the next
				// line rules out.
				using (Dialogs dialogs = new Dialogs())
				using (Form_HTML生成公開 form = 開いて生成する())
				{
					Assert.Empty(dialogs.Messages);
					string 一覧 = work.Read("HP_HTML/index.html");
					Assert.Contains(DateTime.Today.ToString("yyyy/MM/dd") + " <a href=\"info" + 新 + ".html\">新しい記事</a>", 一覧);
					Assert.Contains("<a href=\"info" + 旧 + ".html\">前の記事</a>", 一覧);
					Assert.DoesNotContain("昔の記事", 一覧);

					string 本文 = work.Read("HP_HTML/info" + 新 + ".html");
					Assert.Contains("<h1>新しい記事</h1>", 本文);
					// Markup in the body is escaped on the page, while the RSS description strips
					// the tags instead.
					Assert.Contains("&lt;b&gt;太字&lt;/b&gt;です", 本文);
					Assert.Contains("<img src=\"./IMAGE_SYSTEM/INFO_" + 新 + "_1.jpg\"", 本文);
					Assert.Contains("<a href=\"info" + 旧 + ".html\">前の記事</a>", 本文);
					// The newest article has no "next" link, while the older page links forward to
					// it.
					Assert.DoesNotContain("次の記事", 本文);
					Assert.Contains("<a href=\"info" + 新 + ".html\">次の記事</a>", work.Read("HP_HTML/info" + 旧 + ".html"));
					Assert.False(File.Exists("HP_HTML/info" + 昔 + ".html"));
					Assert.Equal("JPEG", work.Read("HP_HTML/IMAGE_SYSTEM/INFO_" + 新 + "_1.jpg"));

					XElement rss = XElement.Parse(work.Read("HP_HTML/rss.xml"));
					Assert.Equal("お知らせ", (string)rss.Element("channel").Element("title"));
					// RSS items come newest first and exclude the two-year-old article.
					Assert.Equal(new[] { "新しい記事", "前の記事" }, Array.ConvertAll(rss.Descendants("item").ToArray(), item => (string)item.Element("title")));
					Assert.Equal("http://www.example.jp/news/info" + 新 + ".html", (string)rss.Element("channel").Element("item").Element("link"));
					Assert.Equal("太字です", (string)rss.Element("channel").Element("item").Element("description"));

					string 生成リスト = work.Read("HP_HTML/HTMLLIST.html");
					Assert.Matches("記事一覧</td><td><a href=\"index.html\">index.html</a></td><td>正常完了", 生成リスト);
					Assert.Matches("記事RSS</td><td><a href=\"rss.xml\">rss.xml</a></td><td>正常完了", 生成リスト);

					Button 公開 = Ui.Get<Button>(form, "btn_HTML公開");
					// Publishing stays disabled until preview has been clicked.
					Assert.False(公開.Enabled);
					Ui.Click(form, "btn_HTMLプレビュー");
					Assert.True(公開.Enabled);
				}
			}
		}

		[Fact]
		public void 設定がなければ生成せずテンプレートの誤りや欠けは生成リストに残す()
		{
			using (WorkFolder work = new WorkFolder())
			{
				using (Dialogs dialogs = new Dialogs())
				using (Form_HTML生成公開 form = 開いて生成する())
				{
					// With nothing configured, the first message is the missing-settings warning
					// and no output folder is created.
					Assert.StartsWith("テンプレート設定が設定されていません", dialogs.Messages[0]);
					Assert.False(Directory.Exists("HP_HTML_OUTPUT"));
				}

				// The loop has no closing line, which the test expects to fail parsing.
				File.WriteAllText("HP_HTML_TEMPLATE/BROKEN.html", "<ul>\r\n#foreach($info in $OutputData_Info)\r\n<li>$info.Subject</li>\r\n</ul>");
				Setup.テンプレート設定("BROKEN.html");
				// Removing the RSS template checks the missing-file status in the list.
				File.Delete("HP_HTML_TEMPLATE/INFO_RSS.XML");
				using (Dialogs dialogs = new Dialogs())
				using (Form_HTML生成公開 form = 開いて生成する())
				{
					// Only the parse error raises a dialog; the missing RSS template shows up only
					// in HTMLLIST.html.
					Assert.Equal(new[] { "テンプレート[./HP_HTML_TEMPLATE/BROKEN.html]の解析時にエラーが発生しました" }, dialogs.Messages);
					Assert.False(File.Exists("HP_HTML_OUTPUT/index.html"));
					string 生成リスト = work.Read("HP_HTML_OUTPUT/HTMLLIST.html");
					Assert.Matches("記事一覧</td><td>.*</td><td>テンプレートの解析時にエラーが発生しました", 生成リスト);
					Assert.Matches("記事RSS</td><td>.*</td><td>テンプレートファイルが見つかりませんでした", 生成リスト);
				}
			}
		}
	}
}
