/*
 * Loads the site settings from ./HP_DATA/HPCONFIG.XML into a typed DataSet when the form is built,
 * shows them in the text boxes, and writes the edited values back when Save is confirmed. The
 * constructor runs InitializeComponent first and then dataLoad, because dataLoad and dispData use
 * the dataset and text boxes created there. dataLoad clears the dataset and creates the folder. It
 * then reads the file, or writes the still-empty dataset when no file exists. Save edits the first
 * M_環境設定 row, or creates one, stores the password encrypted, and replaces the whole file without
 * schema.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// Form_環境設定 の概要の説明です。
	/// </summary>
	public class Form_環境設定 : System.Windows.Forms.Form
	{
		//DBファイル名：HPCONFIG.XML

		//システムHP設定ファイル
		private const string SYSTEM_HP_CONFIG_FILE = "./HP_DATA/HPCONFIG.XML";
		//パスワード暗号化キー
		private const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_FTP_アドレス;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txt_FTP_UID;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txt_FTP_PWD;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txt_FTP_コピー先;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txt_HTML_UPLOAD_URL;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txt_HTML_TOPPAGE_URL;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txt_HTML_RSS_TITLE;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txt_HTML_RSS_DESCRIPTION;
		private System.Windows.Forms.Button btn_保存;
		/// <summary>
		/// In-memory copy of HPCONFIG.XML that dataLoad, dispData and the Save handler all use; of
		/// its M_環境設定 table, only row 0 is read or edited here.
		/// </summary>
		private DataSet_HP_CONFIG dataSet_HP_CONFIG;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form_環境設定()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// ＤＢ初期化。
			dataLoad();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Lanrivo.WinUI.Form_環境設定));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_FTP_アドレス = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txt_FTP_UID = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txt_FTP_PWD = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txt_FTP_コピー先 = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txt_HTML_UPLOAD_URL = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txt_HTML_TOPPAGE_URL = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txt_HTML_RSS_TITLE = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txt_HTML_RSS_DESCRIPTION = new System.Windows.Forms.TextBox();
			this.btn_保存 = new System.Windows.Forms.Button();
			this.dataSet_HP_CONFIG = new Lanrivo.WinUI.DataSet_HP_CONFIG();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txt_FTP_アドレス);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txt_FTP_UID);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txt_FTP_PWD);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.txt_FTP_コピー先);
			this.groupBox1.Location = new System.Drawing.Point(5, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(380, 145);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "【FTP設定】";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.txt_HTML_UPLOAD_URL);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.txt_HTML_TOPPAGE_URL);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.txt_HTML_RSS_TITLE);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.txt_HTML_RSS_DESCRIPTION);
			this.groupBox2.Location = new System.Drawing.Point(5, 155);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(380, 145);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "【ホームページ設定】";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(105, 25);
			this.label1.TabIndex = 31;
			this.label1.Text = "FTPアドレス";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_FTP_アドレス
			// 
			this.txt_FTP_アドレス.AutoSize = false;
			this.txt_FTP_アドレス.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_FTP_アドレス.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_FTP_アドレス.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_FTP_アドレス.Location = new System.Drawing.Point(120, 20);
			this.txt_FTP_アドレス.MaxLength = 100;
			this.txt_FTP_アドレス.Name = "txt_FTP_アドレス";
			this.txt_FTP_アドレス.Size = new System.Drawing.Size(250, 25);
			this.txt_FTP_アドレス.TabIndex = 0;
			this.txt_FTP_アドレス.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 50);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 25);
			this.label2.TabIndex = 32;
			this.label2.Text = "ユーザID";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_FTP_UID
			// 
			this.txt_FTP_UID.AutoSize = false;
			this.txt_FTP_UID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_FTP_UID.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_FTP_UID.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_FTP_UID.Location = new System.Drawing.Point(120, 50);
			this.txt_FTP_UID.MaxLength = 100;
			this.txt_FTP_UID.Name = "txt_FTP_UID";
			this.txt_FTP_UID.Size = new System.Drawing.Size(250, 25);
			this.txt_FTP_UID.TabIndex = 1;
			this.txt_FTP_UID.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(105, 25);
			this.label3.TabIndex = 33;
			this.label3.Text = "パスワード";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_FTP_PWD
			// 
			this.txt_FTP_PWD.AutoSize = false;
			this.txt_FTP_PWD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_FTP_PWD.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_FTP_PWD.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_FTP_PWD.Location = new System.Drawing.Point(120, 80);
			this.txt_FTP_PWD.MaxLength = 100;
			this.txt_FTP_PWD.Name = "txt_FTP_PWD";
			this.txt_FTP_PWD.PasswordChar = '*';
			this.txt_FTP_PWD.Size = new System.Drawing.Size(250, 25);
			this.txt_FTP_PWD.TabIndex = 2;
			this.txt_FTP_PWD.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(10, 110);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(105, 25);
			this.label4.TabIndex = 34;
			this.label4.Text = "コピー先フォルダ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_FTP_コピー先
			// 
			this.txt_FTP_コピー先.AutoSize = false;
			this.txt_FTP_コピー先.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_FTP_コピー先.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_FTP_コピー先.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_FTP_コピー先.Location = new System.Drawing.Point(120, 110);
			this.txt_FTP_コピー先.MaxLength = 100;
			this.txt_FTP_コピー先.Name = "txt_FTP_コピー先";
			this.txt_FTP_コピー先.Size = new System.Drawing.Size(250, 25);
			this.txt_FTP_コピー先.TabIndex = 3;
			this.txt_FTP_コピー先.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(10, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(105, 25);
			this.label5.TabIndex = 35;
			this.label5.Text = "公開URL";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_HTML_UPLOAD_URL
			// 
			this.txt_HTML_UPLOAD_URL.AutoSize = false;
			this.txt_HTML_UPLOAD_URL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_HTML_UPLOAD_URL.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_HTML_UPLOAD_URL.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_HTML_UPLOAD_URL.Location = new System.Drawing.Point(120, 20);
			this.txt_HTML_UPLOAD_URL.MaxLength = 500;
			this.txt_HTML_UPLOAD_URL.Name = "txt_HTML_UPLOAD_URL";
			this.txt_HTML_UPLOAD_URL.Size = new System.Drawing.Size(250, 25);
			this.txt_HTML_UPLOAD_URL.TabIndex = 0;
			this.txt_HTML_UPLOAD_URL.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(10, 50);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(105, 25);
			this.label6.TabIndex = 36;
			this.label6.Text = "トップページURL";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_HTML_TOPPAGE_URL
			// 
			this.txt_HTML_TOPPAGE_URL.AutoSize = false;
			this.txt_HTML_TOPPAGE_URL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_HTML_TOPPAGE_URL.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_HTML_TOPPAGE_URL.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_HTML_TOPPAGE_URL.Location = new System.Drawing.Point(120, 50);
			this.txt_HTML_TOPPAGE_URL.MaxLength = 500;
			this.txt_HTML_TOPPAGE_URL.Name = "txt_HTML_TOPPAGE_URL";
			this.txt_HTML_TOPPAGE_URL.Size = new System.Drawing.Size(250, 25);
			this.txt_HTML_TOPPAGE_URL.TabIndex = 1;
			this.txt_HTML_TOPPAGE_URL.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(10, 80);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(105, 25);
			this.label7.TabIndex = 37;
			this.label7.Text = "RSSタイトル";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_HTML_RSS_TITLE
			// 
			this.txt_HTML_RSS_TITLE.AutoSize = false;
			this.txt_HTML_RSS_TITLE.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_HTML_RSS_TITLE.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_HTML_RSS_TITLE.Location = new System.Drawing.Point(120, 80);
			this.txt_HTML_RSS_TITLE.MaxLength = 500;
			this.txt_HTML_RSS_TITLE.Name = "txt_HTML_RSS_TITLE";
			this.txt_HTML_RSS_TITLE.Size = new System.Drawing.Size(250, 25);
			this.txt_HTML_RSS_TITLE.TabIndex = 2;
			this.txt_HTML_RSS_TITLE.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 110);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(105, 25);
			this.label8.TabIndex = 38;
			this.label8.Text = "RSS説明";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_HTML_RSS_DESCRIPTION
			// 
			this.txt_HTML_RSS_DESCRIPTION.AutoSize = false;
			this.txt_HTML_RSS_DESCRIPTION.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_HTML_RSS_DESCRIPTION.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_HTML_RSS_DESCRIPTION.Location = new System.Drawing.Point(120, 110);
			this.txt_HTML_RSS_DESCRIPTION.MaxLength = 500;
			this.txt_HTML_RSS_DESCRIPTION.Name = "txt_HTML_RSS_DESCRIPTION";
			this.txt_HTML_RSS_DESCRIPTION.Size = new System.Drawing.Size(250, 25);
			this.txt_HTML_RSS_DESCRIPTION.TabIndex = 3;
			this.txt_HTML_RSS_DESCRIPTION.Text = "";
			// 
			// btn_保存
			// 
			this.btn_保存.Location = new System.Drawing.Point(310, 310);
			this.btn_保存.Name = "btn_保存";
			this.btn_保存.Size = new System.Drawing.Size(75, 25);
			this.btn_保存.TabIndex = 2;
			this.btn_保存.Text = "保存";
			this.btn_保存.Click += new System.EventHandler(this.btn_保存_Click);
			// 
			// dataSet_HP_CONFIG
			// 
			this.dataSet_HP_CONFIG.DataSetName = "DataSet_HP_CONFIG";
			this.dataSet_HP_CONFIG.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// Form_環境設定
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(389, 345);
			this.Controls.Add(this.btn_保存);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_環境設定";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 環境設定";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_保存_Click(object sender, System.EventArgs e)
		{
			string strMsg = "";
			strMsg = "データを保存しますか？";

			// メッセージボックス表示
			System.Windows.Forms.DialogResult result;
			result = MessageBox.Show(strMsg, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			// Processes pending window messages, such as the repaint of the area the message box
			// covered, before the row is edited and the file is written.
			System.Windows.Forms.Application.DoEvents();

			// Any answer other than Yes leaves the dataset and the file unchanged. No is the
			// default button.
			if (result == DialogResult.Yes)
			{
				DataSet_HP_CONFIG.M_環境設定Row editRow;
				// With no row yet, for example on the first save after dataLoad wrote an empty
				// file, a new row is made. Its six template and output columns get empty strings
				// because this form fills only the eight FTP and page columns.
				if (dataSet_HP_CONFIG.M_環境設定.Rows.Count == 0)
				{
					editRow = dataSet_HP_CONFIG.M_環境設定.NewM_環境設定Row();

					editRow.TEMPLATE_HTML_INFO_BODY = "";
					editRow.TEMPLATE_HTML_INFO_SUBJECT = "";
					editRow.TEMPLATE_HTML_INFO_RSS = "";
					editRow.OUT_HTML_INFO_BODY = "";
					editRow.OUT_HTML_INFO_SUBJECT = "";
					editRow.OUT_HTML_INFO_RSS = "";

					dataSet_HP_CONFIG.M_環境設定.AddM_環境設定Row(editRow);
				}
				else
				{
					// Otherwise only the first row is edited, and any further rows are written
					// back as they are.
					editRow = dataSet_HP_CONFIG.M_環境設定[0];
				}

				editRow.FTP_アドレス = txt_FTP_アドレス.Text;
				editRow.FTP_UID = txt_FTP_UID.Text;
				// The stored value is encrypted with ENCRYPTION_KEY, and dispData decrypts it with
				// the same key, so the key must stay the same for both.
				editRow.FTP_PWD = Password.EncryptString(txt_FTP_PWD.Text, ENCRYPTION_KEY);
				editRow.FTP_コピー先 = txt_FTP_コピー先.Text;
				editRow.HTML_UPLOAD_URL = txt_HTML_UPLOAD_URL.Text;
				editRow.HTML_TOPPAGE_URL = txt_HTML_TOPPAGE_URL.Text;
				editRow.HTML_RSS_TITLE = txt_HTML_RSS_TITLE.Text;
				editRow.HTML_RSS_DESCRIPTION = txt_HTML_RSS_DESCRIPTION.Text;

				System.Windows.Forms.Application.DoEvents();
				// IgnoreSchema writes only the data and replaces the file. GetFullPath resolves
				// the relative path against the current directory, so the file's location follows
				// the working folder.
				dataSet_HP_CONFIG.WriteXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), XmlWriteMode.IgnoreSchema);//保存先
			}
		}

		/// <summary>
		/// データ表示
		/// </summary>
		private void dispData()
		{
			// The boxes are filled only when exactly one row exists. With zero or several rows
			// they keep the empty designer text.
			if (dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				DataSet_HP_CONFIG.M_環境設定Row currRow = dataSet_HP_CONFIG.M_環境設定[0];

				txt_FTP_アドレス.Text = currRow.FTP_アドレス;
				txt_FTP_UID.Text = currRow.FTP_UID;
				// テンプレート設定で作られた行のパスワードは空
				if (currRow.FTP_PWD != "")
				{
					txt_FTP_PWD.Text = Password.DecryptString(currRow.FTP_PWD, ENCRYPTION_KEY);
				}
				txt_FTP_コピー先.Text = currRow.FTP_コピー先;
				txt_HTML_UPLOAD_URL.Text = currRow.HTML_UPLOAD_URL;
				txt_HTML_TOPPAGE_URL.Text = currRow.HTML_TOPPAGE_URL;
				txt_HTML_RSS_TITLE.Text = currRow.HTML_RSS_TITLE;
				txt_HTML_RSS_DESCRIPTION.Text = currRow.HTML_RSS_DESCRIPTION;
			}
		}

		/// <summary>
		/// データのロード及び編集コントロールの初期化
		/// </summary>
		private void dataLoad()
		{
			// DB初期化
			dataSet_HP_CONFIG.Clear();

			// 保存先フォルダを作る
			string foldar = Path.GetDirectoryName(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE));
			// CreateDirectory does not fail when the folder already exists, so this step can run
			// on every load.
			Directory.CreateDirectory(foldar);

			// 保存先にファイルが存在しなければ、ファイルを作ります。
			if (File.Exists(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE)) == true)
			{
				// Auto mode reads the file's rows into the dataset that was just cleared.
				dataSet_HP_CONFIG.ReadXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), XmlReadMode.Auto);
			}
			else
			{
				// Writes the cleared dataset, which has no rows, so a file exists for later loads.
				// dispData then fills nothing.
				dataSet_HP_CONFIG.WriteXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), XmlWriteMode.IgnoreSchema);//保存先
			}

			dispData();
		}
	}
}
