using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Lanrivo.WinUI;
using Xunit;

namespace EasyKiji.Tests
{
	/// <summary>
	/// Debian の pyftpdlib による本物の FTP サーバ (127.0.0.1:21、/public を用意)。
	/// </summary>
	public class FtpServer : IDisposable
	{
		/// <summary>
		/// Each instance gets its own GUID-named folder, so servers started one after another never
		/// share files.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "easykiji_ftp_" + Guid.NewGuid().ToString("N"));
		private readonly Process process;

		public FtpServer(string user, string password)
		{
			Directory.CreateDirectory(Path.Combine(Root, "public"));
			// -w allows writes, -u and -P set the single login, and -d sets the served root. Port
			// 21 is fixed, so only one server can be running at a time.
			ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -w -u " + user + " -P " + password + " -d " + Root);
			start.UseShellExecute = false;
			start.RedirectStandardError = true;
			process = Process.Start(start);
			// stderr is redirected and drained by an empty handler, so the server's log output is
			// consumed and the child does not stall on a full pipe.
			process.ErrorDataReceived += delegate { };
			process.BeginErrorReadLine();
			Ui.WaitUntil(Listening);
		}

		/// <summary>
		/// True as soon as a TCP connect to port 21 is accepted; a refused connection raises
		/// SocketException and gives false.
		/// </summary>
		private static bool Listening()
		{
			try
			{
				new TcpClient("127.0.0.1", 21).Close();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			// The process is killed only while still running, and the wait ensures it has exited
			// before its root folder is deleted.
			if (!process.HasExited)
			{
				process.Kill();
				process.WaitForExit();
			}
			Directory.Delete(Root, true);
		}
	}

	public class FtpTests
	{
		private static void 設定と記事(WorkFolder work, string パスワード)
		{
			File.WriteAllText(Path.Combine(work.Root, "photo.jpg"), "JPEG");
			Setup.テンプレート設定("INFO_SUBJECT.html");
			// The password given here is what the settings hold. The servers in these tests always
			// use pass123, so passing "wrong" forces the login to fail.
			Setup.環境設定("127.0.0.1", "kiji", パスワード, "/public");
			Setup.記事(DateTime.Today, "転送する記事", "本文", Path.Combine(work.Root, "photo.jpg"));
		}

		[Fact]
		public void 生成したHTMLと画像をFTPでコピー先へ転送する()
		{
			using (WorkFolder work = new WorkFolder())
			using (FtpServer server = new FtpServer("kiji", "pass123"))
			{
				設定と記事(work, "pass123");
				using (Dialogs dialogs = new Dialogs("Yes", "OK"))
				using (Form_HTML生成公開 form = HtmlTests.開いて生成する())
				{
					Ui.Click(form, "btn_HTMLプレビュー");
					Ui.Click(form, "btn_HTML公開");

					// Two prompts only: the publish confirmation and the completion message.
					Assert.Equal(new[] { "ホームページを更新しますか？", "ホームページの更新が完了しました" }, dialogs.Messages);
					string[] files = Directory.GetFiles("HP_HTML_OUTPUT");
					// Every file generated into HP_HTML_OUTPUT, four here, must arrive in /public
					// with the same text.
					Assert.Equal(4, files.Length);
					foreach (string file in files)
					{
						Assert.Equal(File.ReadAllText(file), File.ReadAllText(Path.Combine(server.Root, "public", Path.GetFileName(file))));
					}
					// The article image is uploaded into an IMAGE_SYSTEM folder under the copy
					// target.
					Assert.Equal("JPEG", File.ReadAllText(Path.Combine(server.Root, "public", "IMAGE_SYSTEM", "INFO_" + DateTime.Today.ToString("yyyyMMdd") + "_1.jpg")));
					string log = Ui.Get<RichTextBox>(form, "richTextBox_メッセージ").Text;
					// The log box shows the USER command with the 331 reply on the next line, and
					// later the 230 login reply, but never the password text.
					Assert.Contains("USER kiji" + Environment.NewLine + "331", log);
					Assert.Contains("230", log);
					Assert.DoesNotContain("pass123", log);
				}
			}
		}

		[Fact]
		public void 転送中にエラーになった後の転送は接続し直す()
		{
			using (WorkFolder work = new WorkFolder())
			{
				設定と記事(work, "pass123");
				// Two publishes, each answered with Yes and then OK.
				using (Dialogs dialogs = new Dialogs("Yes", "OK", "Yes", "OK"))
				using (Form_HTML生成公開 form = HtmlTests.開いて生成する())
				{
					Ui.Click(form, "btn_HTMLプレビュー");
					using (FtpServer server = new FtpServer("kiji", "pass123"))
					{
						// Without /public on the first server the transfer fails partway, giving
						// the FTP error at Messages[1].
						Directory.Delete(Path.Combine(server.Root, "public"));
						Ui.Click(form, "btn_HTML公開");
					}
					using (FtpServer server = new FtpServer("kiji", "pass123"))
					{
						// The second publish, against a fresh server, must connect again and
						// upload index.html.
						Ui.Click(form, "btn_HTML公開");
						Assert.True(File.Exists(Path.Combine(server.Root, "public", "index.html")));
					}

					Assert.StartsWith("FTP処理中にエラーが発生しました", dialogs.Messages[1]);
					Assert.Equal("ホームページの更新が完了しました", dialogs.Messages[3]);
				}
			}
		}

		[Fact]
		public void パスワード違いやサーバがなければ接続に失敗し何も転送しない()
		{
			using (WorkFolder work = new WorkFolder())
			{
				設定と記事(work, "wrong");
				using (Dialogs dialogs = new Dialogs("Yes", "OK", "Yes", "OK"))
				using (Form_HTML生成公開 form = HtmlTests.開いて生成する())
				{
					Ui.Click(form, "btn_HTMLプレビュー");
					using (FtpServer server = new FtpServer("kiji", "pass123"))
					{
						// The wrong password against a running server must fail to log in and
						// leave /public empty.
						Ui.Click(form, "btn_HTML公開");
						Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(server.Root, "public")));
					}
					// The server is gone by now, so this publish fails to connect at all. Both
					// failures show the connection error, at Messages[1] and Messages[3].
					Ui.Click(form, "btn_HTML公開");

					Assert.StartsWith("FTP接続に失敗しました", dialogs.Messages[1]);
					Assert.StartsWith("FTP接続に失敗しました", dialogs.Messages[3]);
				}
			}
		}
	}
}
