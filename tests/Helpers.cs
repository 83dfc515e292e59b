/*
 * Gives each test its own temporary working folder seeded with the program's HP_HTML_TEMPLATE
 * files, answers modal windows automatically from a timer, and reaches private form fields and
 * handlers by reflection. The Setup methods combine these pieces: they open a form, fill its
 * private text boxes, click its save button and let a Dialogs instance answer "Yes". The current
 * directory and Application.OpenForms are shared by the whole process. So a WorkFolder must exist
 * before any form reads or writes relative paths, and a Dialogs must exist before the action that
 * opens a modal window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lanrivo.WinUI;
using Xunit;

// フォームと作業フォルダ (カレントディレクトリ) はプロセスで一つなので、テストは順に実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EasyKiji.Tests
{
	/// <summary>
	/// 新しい一時フォルダを作業フォルダにし、プログラムに添付のテンプレートを置く。
	/// </summary>
	public class WorkFolder : IDisposable
	{
		/// <summary>
		/// Uses the directory of the assembly that holds Form1, taken from its CodeBase URI as a
		/// local path, so templates and DOC files are found beside the program even after the
		/// current directory moves to Root.
		/// </summary>
		public static readonly string ProgramFolder = Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath);
		private readonly string previous = Environment.CurrentDirectory;
		/// <summary>
		/// The GUID in "N" format (32 hex digits, no hyphens) makes every instance's folder name
		/// unique, so folders left by earlier runs never collide.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "easykiji_" + Guid.NewGuid().ToString("N"));

		public WorkFolder()
		{
			// Templates are copied before the directory switch; File.Copy without overwrite cannot
			// clash because the folder was just created.
			Directory.CreateDirectory(Path.Combine(Root, "HP_HTML_TEMPLATE"));
			foreach (string file in Directory.GetFiles(Path.Combine(ProgramFolder, "HP_HTML_TEMPLATE")))
			{
				File.Copy(file, Path.Combine(Root, "HP_HTML_TEMPLATE", Path.GetFileName(file)));
			}
			// Switched last so the program's relative paths such as HP_DATA, HP_HTML and
			// HP_HTML_TEMPLATE resolve inside Root.
			Environment.CurrentDirectory = Root;
		}

		public string Read(string relativePath)
		{
			return File.ReadAllText(Path.Combine(Root, relativePath));
		}

		public void Dispose()
		{
			// Restoring first means Root is no longer the current directory when it and everything
			// the test wrote are deleted recursively.
			Environment.CurrentDirectory = previous;
			Directory.Delete(Root, true);
		}
	}

	/// <summary>
	/// 開いたモーダル画面 (MessageBox と ShowDialog の画面) に順に答え、その文言を記録する。
	/// </summary>
	public class Dialogs : IDisposable
	{
		/// <summary>
		/// One entry per answered modal window, in the order they were answered.
		/// </summary>
		public readonly List<string> Messages = new List<string>();
		/// <summary>
		/// Answers are used in order; once the queue is empty, "OK" is used.
		/// </summary>
		private readonly Queue<string> answers;
		/// <summary>
		/// Keeps a window that stays open for a tick after its click from being answered twice and
		/// using up a second answer.
		/// </summary>
		private readonly HashSet<Form> answered = new HashSet<Form>();
		private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		public Dialogs(params string[] answers)
		{
			this.answers = new Queue<string>(answers);
			// A WinForms timer ticks on the UI thread only while messages are pumped, such as
			// inside a modal loop or Application.DoEvents, every 100 ms.
			timer.Interval = 100;
			timer.Tick += Tick;
			timer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			// Copied into a list because clicking or closing a form changes Application.OpenForms
			// while it is being enumerated.
			foreach (Form form in new List<Form>(GetOpenForms()))
			{
				if (!form.Modal || !form.Visible || answered.Contains(form))
				{
					continue;
				}
				// If the form's type has a private instance field msgbox_text, its value is
				// recorded; otherwise the window caption is recorded.
				FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				Messages.Add(text != null ? (string)text.GetValue(form) : form.Text);
				answered.Add(form);
				string answer = answers.Count > 0 ? answers.Dequeue() : "OK";
				// Takes the first nested button whose text equals the answer exactly, then ends
				// the tick, so at most one window is handled per tick.
				foreach (Button button in Buttons(form))
				{
					if (button.Text == answer)
					{
						button.PerformClick();
						return;
					}
				}
				// With no matching button, the window is closed instead.
				form.Close();
				return;
			}
		}

		private static IEnumerable<Form> GetOpenForms()
		{
			foreach (Form form in Application.OpenForms)
			{
				yield return form;
			}
		}

		/// <summary>
		/// Depth-first: a button is yielded and then its own children are searched as well.
		/// </summary>
		private static IEnumerable<Button> Buttons(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button)
				{
					yield return (Button)control;
				}
				foreach (Button button in Buttons(control))
				{
					yield return button;
				}
			}
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}

	/// <summary>
	/// フォームの private な部品を名前で扱う。
	/// </summary>
	public static class Ui
	{
		public static T Get<T>(object form, string name)
		{
			// Looks up a private instance field on the runtime type; an unknown name leaves
			// GetField null and the call throws, and a wrong T fails the cast.
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		public static void Set(object form, string name, string text)
		{
			Get<Control>(form, name).Text = text;
		}

		public static void Click(object form, string name)
		{
			Get<Button>(form, name).PerformClick();
		}

		public static void Call(object form, string name)
		{
			// Passes the form itself as sender plus EventArgs.Empty, so it fits only handlers
			// shaped (object, EventArgs).
			form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		public static void WaitUntil(Func<bool> condition)
		{
			// Polls every 20 ms and pumps messages in between so form timers can run; after 20
			// seconds the assertion fails the test.
			DateTime limit = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				Assert.True(DateTime.Now < limit, "待ち時間切れ");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}
	}

	/// <summary>
	/// 利用者と同じ画面操作で設定と記事を登録する。
	/// </summary>
	public static class Setup
	{
		public static void テンプレート設定(string 記事一覧テンプレート)
		{
			// Show creates the controls before they are filled; the Dialogs answers the first
			// modal window after saving with "Yes", if one appears.
			using (new Dialogs("Yes"))
			using (Form_テンプレート設定 form = new Form_テンプレート設定())
			{
				form.Show();
				Ui.Set(form, "txt_テンプレート_INFO_SUBJECT", 記事一覧テンプレート);
				Ui.Set(form, "txt_テンプレート_INFO_BODY", "INFO_BODY.html");
				Ui.Set(form, "txt_テンプレート_INFO_RSS", "INFO_RSS.XML");
				Ui.Set(form, "txt_出力_INFO_SUBJECT", "index");
				Ui.Set(form, "txt_出力_INFO_BODY", "info");
				Ui.Set(form, "txt_出力_INFO_RSS", "rss");
				Ui.Click(form, "btn_保存");
			}
		}

		public static void 環境設定(string ftpアドレス, string ユーザID, string パスワード, string コピー先)
		{
			using (new Dialogs("Yes"))
			using (Form_環境設定 form = new Form_環境設定())
			{
				form.Show();
				Ui.Set(form, "txt_FTP_アドレス", ftpアドレス);
				Ui.Set(form, "txt_FTP_UID", ユーザID);
				Ui.Set(form, "txt_FTP_PWD", パスワード);
				Ui.Set(form, "txt_FTP_コピー先", コピー先);
				Ui.Set(form, "txt_HTML_UPLOAD_URL", "http://www.example.jp/news");
				Ui.Set(form, "txt_HTML_TOPPAGE_URL", "http://www.example.jp/");
				Ui.Set(form, "txt_HTML_RSS_TITLE", "お知らせ");
				Ui.Set(form, "txt_HTML_RSS_DESCRIPTION", "新着情報");
				Ui.Click(form, "btn_保存");
			}
		}

		public static void 記事(DateTime 日付, string タイトル, string 内容, string 画像)
		{
			using (new Dialogs("Yes"))
			using (Form_記事設定 form = new Form_記事設定())
			{
				form.Show();
				// An empty image path is passed through as "" for articles without a picture.
				Ui.Get<DateTimePicker>(form, "dateTimePicker_日付").Value = 日付;
				Ui.Set(form, "txt_タイトル", タイトル);
				Ui.Set(form, "txt_内容", 内容);
				Ui.Set(form, "txt_添付画像１", 画像);
				Ui.Click(form, "btn_保存");
			}
		}
	}
}
