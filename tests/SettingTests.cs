/*
 * Saves settings through the Setup helpers, then reopens the forms to see the values reloaded, or
 * reads HP_DATA/HPCONFIG.XML directly to inspect what was stored.
 */
using System;
using Lanrivo.WinUI;
using Xunit;

namespace EasyKiji.Tests
{
	public class SettingTests
	{
		/// <summary>
		/// Reads the first row of M_環境設定; a missing file or row throws.
		/// </summary>
		private static DataSet_HP_CONFIG.M_環境設定Row 設定()
		{
			DataSet_HP_CONFIG config = new DataSet_HP_CONFIG();
			config.ReadXml("HP_DATA/HPCONFIG.XML", System.Data.XmlReadMode.Auto);
			return config.M_環境設定[0];
		}

		[Fact]
		public void テンプレート設定を保存し再表示する()
		{
			using (WorkFolder work = new WorkFolder())
			{
				Setup.テンプレート設定("INFO_SUBJECT.html");
				using (Form_テンプレート設定 form = new Form_テンプレート設定())
				{
					Assert.Equal("INFO_SUBJECT.html", Ui.Get<System.Windows.Forms.TextBox>(form, "txt_テンプレート_INFO_SUBJECT").Text);
					Assert.Equal("INFO_RSS.XML", Ui.Get<System.Windows.Forms.TextBox>(form, "txt_テンプレート_INFO_RSS").Text);
					Assert.Equal("info", Ui.Get<System.Windows.Forms.TextBox>(form, "txt_出力_INFO_BODY").Text);
				}
			}
		}

		[Fact]
		public void 環境設定を保存し再表示しテンプレート設定を残す()
		{
			using (WorkFolder work = new WorkFolder())
			{
				Setup.テンプレート設定("INFO_SUBJECT.html");
				using (Form_環境設定 form = new Form_環境設定())
				{
					// Before environment settings are saved, the password box opens empty.
					Assert.Equal("", Ui.Get<System.Windows.Forms.TextBox>(form, "txt_FTP_PWD").Text);
				}
				Setup.環境設定("ftp.example.jp", "user1", "秘密pass", "/public");

				// The stored password differs from the typed text, yet the reopened form shows the
				// typed text again.
				Assert.NotEqual("秘密pass", 設定().FTP_PWD);
				// Saving environment settings keeps the template columns saved earlier.
				Assert.Equal("INFO_SUBJECT.html", 設定().TEMPLATE_HTML_INFO_SUBJECT);
				using (Form_環境設定 form = new Form_環境設定())
				{
					string[] expected = { "ftp.example.jp", "user1", "秘密pass", "/public", "http://www.example.jp/news", "http://www.example.jp/", "お知らせ", "新着情報" };
					string[] names = { "FTP_アドレス", "FTP_UID", "FTP_PWD", "FTP_コピー先", "HTML_UPLOAD_URL", "HTML_TOPPAGE_URL", "HTML_RSS_TITLE", "HTML_RSS_DESCRIPTION" };
					for (int i = 0; i < names.Length; i++)
					{
						Assert.Equal(expected[i], Ui.Get<System.Windows.Forms.TextBox>(form, "txt_" + names[i]).Text);
					}
				}
			}
		}

		[Fact]
		public void 新しい環境設定の行はテンプレート欄を空にする()
		{
			using (WorkFolder work = new WorkFolder())
			{
				Setup.環境設定("ftp.example.jp", "user1", "pass", "/");
				// Without saved template settings, the new row's template columns are empty
				// strings rather than null.
				Assert.Equal("", 設定().TEMPLATE_HTML_INFO_BODY);
				Assert.Equal("", 設定().OUT_HTML_INFO_RSS);
			}
		}

		[Fact]
		public void ホームページ確認はトップページURLを開き未設定なら警告する()
		{
			using (WorkFolder work = new WorkFolder())
			{
				using (Dialogs dialogs = new Dialogs("OK"))
				using (Form1 form = new Form1())
				{
					// The handler is invoked directly, without showing Form1, and answered "OK" by
					// Dialogs.
					Ui.Call(form, "btn_ホームページ確認_Click");
					Assert.StartsWith("トップページURLが設定されていません", dialogs.Messages[0]);
				}

				Setup.環境設定("ftp.example.jp", "user1", "pass", "/");
				using (Dialogs dialogs = new Dialogs())
				using (Form1 form = new Form1())
				{
					// Mono は URL をブラウザに渡せないが、開けなくても例外で止まらない
					Ui.Call(form, "btn_ホームページ確認_Click");
					Assert.Empty(dialogs.Messages);
				}
			}
		}
	}
}
