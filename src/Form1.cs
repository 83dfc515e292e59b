/*
 * Acts as the main window and hub of the app: the constructor loads two XML-backed DataSets
 * through dataLoad before the Load event runs the license check that depends on them. Each button
 * or menu item opens a modal child form and then calls dataLoad again, because the child may have
 * rewritten the XML files and the in-memory copies would otherwise be stale. The homepage button
 * reads the top page URL from the single config row and hands it to Process.Start. The help items
 * open text files from the DOC folder in Notepad.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using NVelocity.App;
using NVelocity.Runtime;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// Form1 の概模説明です。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region システム定数
		/// <summary>
		/// Both paths are relative, so GetFullPath resolves them against the current working
		/// directory rather than the executable's folder; both files share the HP_DATA directory.
		/// </summary>
		private const string SYSTEM_HP_CONFIG_FILE			="./HP_DATA/HPCONFIG.XML"			;	// 環境設定ファイル
		private const string SYSTEM_HP_DATA_MANAGE_FILE		="./HP_DATA/HPMANAGE.XML"			;	// 情報データファイル
		#endregion

		private System.Windows.Forms.Button btn_HTML生成公開;
		private System.Windows.Forms.Button btn_ホームページ確認;
		/// <summary>
		/// Holds the M_環境設定 table; the top page URL is read from its single row.
		/// </summary>
		private Lanrivo.WinUI.DataSet_HP_CONFIG dataSet_HP_CONFIG;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem_データの保存;
		private System.Windows.Forms.MenuItem menuItem_データの復元;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem_環境設定;
		private System.Windows.Forms.MenuItem menuItem_テンプレート設定;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem_終了;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem_ライセンスキーの入力;
		private System.Windows.Forms.MenuItem menuItem_制作者ホームページ;
		private System.Windows.Forms.MenuItem menuItem3;
		private Button btn_記事設定;
		/// <summary>
		/// Holds the M_ライセンス table that Form1_Load inspects.
		/// </summary>
		private Lanrivo.WinUI.DataSet_HP_DATA_MANAGE dataSet_HP_DATA_MANAGE;
		private System.Windows.Forms.MenuItem menuItem_プログラム説明書;
		private System.Windows.Forms.MenuItem menuItem_テンプレート説明書;
		private System.Windows.Forms.MenuItem menuItem_はじめに;
		private System.Windows.Forms.MenuItem menuItem8;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Windows フォーム デザイナ サポートに必要なメソッドです。
			//
			InitializeComponent();
			// Loading here fills the DataSets before the Load event fires, which Form1_Load relies
			// on when it counts the license rows.
			dataLoad();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.btn_記事設定 = new System.Windows.Forms.Button();
            this.btn_HTML生成公開 = new System.Windows.Forms.Button();
            this.btn_ホームページ確認 = new System.Windows.Forms.Button();
            this.dataSet_HP_CONFIG = new Lanrivo.WinUI.DataSet_HP_CONFIG();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem_環境設定 = new System.Windows.Forms.MenuItem();
            this.menuItem_テンプレート設定 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem_データの保存 = new System.Windows.Forms.MenuItem();
            this.menuItem_データの復元 = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItem_終了 = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem_制作者ホームページ = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem_ライセンスキーの入力 = new System.Windows.Forms.MenuItem();
            this.dataSet_HP_DATA_MANAGE = new Lanrivo.WinUI.DataSet_HP_DATA_MANAGE();
            this.menuItem_プログラム説明書 = new System.Windows.Forms.MenuItem();
            this.menuItem_テンプレート説明書 = new System.Windows.Forms.MenuItem();
            this.menuItem_はじめに = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_記事設定
            // 
            this.btn_記事設定.BackColor = System.Drawing.SystemColors.Control;
            this.btn_記事設定.Location = new System.Drawing.Point(5, 5);
            this.btn_記事設定.Name = "btn_記事設定";
            this.btn_記事設定.Size = new System.Drawing.Size(190, 30);
            this.btn_記事設定.TabIndex = 0;
            this.btn_記事設定.Text = "記事の編集";
            this.btn_記事設定.Click += new System.EventHandler(this.btn_記事設定_Click);
            // 
            // btn_HTML生成公開
            // 
            this.btn_HTML生成公開.BackColor = System.Drawing.SystemColors.Control;
            this.btn_HTML生成公開.Location = new System.Drawing.Point(5, 45);
            this.btn_HTML生成公開.Name = "btn_HTML生成公開";
            this.btn_HTML生成公開.Size = new System.Drawing.Size(190, 30);
            this.btn_HTML生成公開.TabIndex = 1;
            this.btn_HTML生成公開.Text = "HTML生成 ＆ FTP転送";
            this.btn_HTML生成公開.Click += new System.EventHandler(this.btn_HTML生成公開_Click);
            // 
            // btn_ホームページ確認
            // 
            this.btn_ホームページ確認.BackColor = System.Drawing.SystemColors.Control;
            this.btn_ホームページ確認.Location = new System.Drawing.Point(5, 85);
            this.btn_ホームページ確認.Name = "btn_ホームページ確認";
            this.btn_ホームページ確認.Size = new System.Drawing.Size(190, 30);
            this.btn_ホームページ確認.TabIndex = 2;
            this.btn_ホームページ確認.Text = "ホームページ確認";
            this.btn_ホームページ確認.Click += new System.EventHandler(this.btn_ホームページ確認_Click);
            // 
            // dataSet_HP_CONFIG
            // 
            this.dataSet_HP_CONFIG.DataSetName = "DataSet_HP_CONFIG";
            this.dataSet_HP_CONFIG.Locale = new System.Globalization.CultureInfo("ja-JP");
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem9});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_環境設定,
            this.menuItem_テンプレート設定,
            this.menuItem4,
            this.menuItem_データの保存,
            this.menuItem_データの復元,
            this.menuItem7,
            this.menuItem_終了});
            this.menuItem1.Text = "ファイル(&F)";
            // 
            // menuItem_環境設定
            // 
            this.menuItem_環境設定.Index = 0;
            this.menuItem_環境設定.Text = "環境設定(&C)";
            this.menuItem_環境設定.Click += new System.EventHandler(this.menuItem_環境設定_Click);
            // 
            // menuItem_テンプレート設定
            // 
            this.menuItem_テンプレート設定.Index = 1;
            this.menuItem_テンプレート設定.Text = "テンプレート設定(&T)";
            this.menuItem_テンプレート設定.Click += new System.EventHandler(this.menuItem_テンプレート設定_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // menuItem_データの保存
            // 
            this.menuItem_データの保存.Index = 3;
            this.menuItem_データの保存.Text = "データの保存(&S)";
            this.menuItem_データの保存.Click += new System.EventHandler(this.menuItem_データの保存_Click);
            // 
            // menuItem_データの復元
            // 
            this.menuItem_データの復元.Index = 4;
            this.menuItem_データの復元.Text = "データの復元(&O)";
            this.menuItem_データの復元.Click += new System.EventHandler(this.menuItem_データの復元_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 5;
            this.menuItem7.Text = "-";
            // 
            // menuItem_終了
            // 
            this.menuItem_終了.Index = 6;
            this.menuItem_終了.Text = "終了(&X)";
            this.menuItem_終了.Click += new System.EventHandler(this.menuItem_終了_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 1;
            this.menuItem9.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem_はじめに,
            this.menuItem_プログラム説明書,
            this.menuItem_テンプレート説明書,
            this.menuItem8,
            this.menuItem_制作者ホームページ,
            this.menuItem3,
            this.menuItem_ライセンスキーの入力});
            this.menuItem9.Text = "ヘルプ(&H)";
            // 
            // menuItem_制作者ホームページ
            // 
            this.menuItem_制作者ホームページ.Index = 4;
            this.menuItem_制作者ホームページ.Text = "作者のホームページ";
            this.menuItem_制作者ホームページ.Click += new System.EventHandler(this.menuItem_制作者ホームページ_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // menuItem_ライセンスキーの入力
            // 
            this.menuItem_ライセンスキーの入力.Index = 6;
            this.menuItem_ライセンスキーの入力.Text = "ユーザ登録(&S)";
            this.menuItem_ライセンスキーの入力.Click += new System.EventHandler(this.menuItem_ライセンスキーの入力_Click);
            // 
            // dataSet_HP_DATA_MANAGE
            // 
            this.dataSet_HP_DATA_MANAGE.DataSetName = "DataSet_HP_DATA_MANAGE";
            this.dataSet_HP_DATA_MANAGE.Locale = new System.Globalization.CultureInfo("ja-JP");
            // 
            // menuItem_プログラム説明書
            // 
            this.menuItem_プログラム説明書.Index = 1;
            this.menuItem_プログラム説明書.Text = "プログラム説明書";
            this.menuItem_プログラム説明書.Click += new System.EventHandler(this.menuItem_プログラム説明書_Click);
            // 
            // menuItem_テンプレート説明書
            // 
            this.menuItem_テンプレート説明書.Index = 2;
            this.menuItem_テンプレート説明書.Text = "テンプレート説明書";
            this.menuItem_テンプレート説明書.Click += new System.EventHandler(this.menuItem_テンプレート説明書_Click);
            // 
            // menuItem_はじめに
            // 
            this.menuItem_はじめに.Index = 0;
            this.menuItem_はじめに.Text = "はじめに";
            this.menuItem_はじめに.Click += new System.EventHandler(this.menuItem_はじめに_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 3;
            this.menuItem8.Text = "-";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(199, 125);
            this.Controls.Add(this.btn_記事設定);
            this.Controls.Add(this.btn_HTML生成公開);
            this.Controls.Add(this.btn_ホームページ確認);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " EASY！ 記事制作";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		//********************************************
		// × ファイルが開く前に
		//********************************************
		private void Form1_Load(object sender, System.EventArgs e)
		{
			//---------------------------------
			// ライセンス登録チェック
			// 日付：2005/03/22
			//---------------------------------
			Boolean BLN_LICFLG = false;
			// The license counts as registered only when the table has exactly one row; zero rows
			// or several rows both fall through to the dialog.
			if(dataSet_HP_DATA_MANAGE.M_ライセンス.Rows.Count == 1)
			{
				DataSet_HP_DATA_MANAGE.M_ライセンスRow drLIC = dataSet_HP_DATA_MANAGE.M_ライセンス[0];
				// Decrypts the stored KEY with the same passphrase that Form_ライセンスキー入力 uses in
				// EncryptString, and the result must equal the expected key text exactly.
				String EKEY = Password.DecryptString(drLIC.KEY, "LICENSE_KEY_PLACEHOLDER");
				if (EKEY == "LICENSE_KEY_PLACEHOLDER")
				{
					BLN_LICFLG = true;
				}
			}
			if (!BLN_LICFLG)
			{
				// The dialog is shown modally and nothing in this method changes the license state
				// after it closes.
				Form form = new Form_ダイアログ();
				form.ShowDialog();
			}
		}
		//********************************************
		// × ボタン [記事編集]
		//********************************************
		private void btn_記事設定_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_記事設定();
			frm.ShowDialog();
			frm.Dispose();
			// Reloads after the child closes, since the child may have saved changes to the XML
			// files.
			dataLoad();
		}

		//********************************************
		// × ボタン [HTML生成＆公開]
		//********************************************
		private void btn_HTML生成公開_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_HTML生成公開();
			frm.ShowDialog();
			frm.Dispose();
			dataLoad();
		}

		//********************************************
		// ○ ボタン [ホームページ確認]
		//********************************************
		private void btn_ホームページ確認_Click(object sender, System.EventArgs e)
		{
			Boolean BLN_ERRFLG = false;

			//-------------------------------
			// HTML設定 トップページURLエラーチェック
			//-------------------------------
			if (dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				// A null URL and an empty URL are both treated as not set.
				Lanrivo.WinUI.DataSet_HP_CONFIG.M_環境設定Row drSYS = this.dataSet_HP_CONFIG.M_環境設定[0];

				if (drSYS.IsHTML_TOPPAGE_URLNull())
				{
					BLN_ERRFLG = true;
				}
				else if (drSYS.HTML_TOPPAGE_URL == "")
				{
					BLN_ERRFLG = true;
				}
			}
			else
			{
				// A missing config row, or more than one, is reported the same way as an empty
				// URL.
				BLN_ERRFLG = true;
			}

			//-------------------------------
			// エラー表示
			//-------------------------------

			if (!BLN_ERRFLG)
			{
				//------------------------------------------
				// 確認表示
				//------------------------------------------
				Application.DoEvents();

				// Indexing [0] is valid here because the no-error path requires exactly one row.
				Lanrivo.WinUI.DataSet_HP_CONFIG.M_環境設定Row drSYS = this.dataSet_HP_CONFIG.M_環境設定[0];

				try
				{
					// Any exception from launching the URL, such as a malformed value, is caught
					// below and ignored without a message.
					Process.Start(drSYS.HTML_TOPPAGE_URL);

					Application.DoEvents();
				}
				catch
				{
					return;
				}
			}
			else
			{
				// Shown for every error case, including a missing or duplicated config row and not
				// only an empty URL.
				string strMSG = "";
				strMSG  = "トップページURLが設定されていません" + Environment.NewLine;
				strMSG += "[ファイル]→[環境設定]にて設定して下さい";

				MessageBox.Show(strMSG,"設定エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}

		}

		//********************************************
		// × メニュー [環境設定]
		//********************************************
		private void menuItem_環境設定_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_環境設定();
			frm.ShowDialog();
			frm.Dispose();
			dataLoad();
		}

		//********************************************
		// × メニュー [テンプレート設定]
		//********************************************
		private void menuItem_テンプレート設定_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_テンプレート設定();
			frm.ShowDialog();
			frm.Dispose();
			dataLoad();
		}

		//********************************************
		// × メニュー [データの保存]
		//********************************************
		private void menuItem_データの保存_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_データ保存();
			frm.ShowDialog();
			frm.Dispose();
			dataLoad();
		}

		//********************************************
		// × メニュー [データの復元]
		//********************************************
		private void menuItem_データの復元_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_データ復元();
			frm.ShowDialog();
			frm.Dispose();
			dataLoad();
		}

		//********************************************
		// × メニュー [終了]
		//********************************************
		private void menuItem_終了_Click(object sender, System.EventArgs e)
		{
			// Closing the form passed to Application.Run ends the message loop and the
			// application.
			this.Close();
		}

		//********************************************
		// × メニュー [ライセンスキーの入力]
		//********************************************
		private void menuItem_ライセンスキーの入力_Click(object sender, System.EventArgs e)
		{
			Form frm = new Form_ライセンスキー入力();
			frm.ShowDialog();
			// Reloading lets this form see a license row the dialog may have just written.
			dataLoad();
		}

		//********************************************
		// ○ メニュー [制作者ホームページ]
		//********************************************
		private void menuItem_制作者ホームページ_Click(object sender, System.EventArgs e)
		{
			try
			{
				Application.DoEvents();

				// A failure to launch is swallowed, so the menu item simply does nothing.
				Process.Start("http://www.maker-site.example/");	

				Application.DoEvents();
			}
			catch
			{
				return;
			}
		}

		//********************************************
		// ○ メニュー [はじめに]
		//********************************************
		private void menuItem_はじめに_Click(object sender, EventArgs e)
		{
			try
			{
				Application.DoEvents();

				// Help files are located relative to Application.StartupPath, unlike the data
				// files, which depend on the working directory.
				Process.Start("notepad.exe", Application.StartupPath + @"\DOC\README.TXT");

				Application.DoEvents();
			}
			catch
			{
				return;
			}
		}

		//********************************************
		// ○ メニュー [プログラム説明書]
		//********************************************
		private void menuItem_プログラム説明書_Click(object sender, System.EventArgs e)
		{
			try
			{
				Application.DoEvents();

				Process.Start("NOTEPAD.exe", Application.StartupPath + @"\DOC\プログラム説明書.txt");

				Application.DoEvents();
			}
			catch
			{
				return;
			}
		}

		//********************************************
		// ○ メニュー [テンプレート説明書]
		//********************************************
		private void menuItem_テンプレート説明書_Click(object sender, System.EventArgs e)
		{
			try
			{
				Application.DoEvents();

				Process.Start("NOTEPAD.exe", Application.StartupPath + @"\DOC\テンプレート説明書.txt");

				Application.DoEvents();
			}
			catch
			{
				return;
			}
		}

		//********************************************
		// ○ データ読込処理
		//********************************************
		private void dataLoad()
		{
			//------------------------------------------
			// 情報データ
			//------------------------------------------
			this.dataSet_HP_DATA_MANAGE.Clear();
			// ReadXml adds to whatever rows are already present, so the Clear above keeps repeated
			// reloads from piling up copies, which would also break the Rows.Count == 1 checks.
			String PATH_DATA = Path.GetDirectoryName(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE));
			// CreateDirectory does nothing if HP_DATA already exists, so this is cheap on every
			// reload.
			Directory.CreateDirectory(PATH_DATA);
			if (File.Exists(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE)))
			{
				this.dataSet_HP_DATA_MANAGE.ReadXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE));
			}
			else
			{
				// On first run this writes the empty DataSet with its schema, so the file exists
				// for later reads here and in the child forms.
				this.dataSet_HP_DATA_MANAGE.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE),XmlWriteMode.WriteSchema);
			}
	
			//------------------------------------------
			// 設定情報
			//------------------------------------------
			this.dataSet_HP_CONFIG.Clear();
			String PATH_SYSTEM = Path.GetDirectoryName(System.IO.Path.GetFullPath(SYSTEM_HP_CONFIG_FILE));
			Directory.CreateDirectory(PATH_SYSTEM);
			if (File.Exists(System.IO.Path.GetFullPath(SYSTEM_HP_CONFIG_FILE)))
			{
				this.dataSet_HP_CONFIG.ReadXml(System.IO.Path.GetFullPath(SYSTEM_HP_CONFIG_FILE));
			}
			else
			{
				// Same first-run handling as above for the config file.
				this.dataSet_HP_CONFIG.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_CONFIG_FILE),XmlWriteMode.WriteSchema);
			}
		}
	}
}
