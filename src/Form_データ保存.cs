/*
 * Copies the current site data into a timestamped backup folder and records that snapshot in a
 * management XML file. The constructor first loads the management file into a typed DataSet,
 * creating the file and its folder if absent. On save, the form requires a non-empty comment and a
 * Yes confirmation, then calls dataBackUp to copy files and folders under
 * ./HP_DATA_BACKUP/<yyyyMMddHHmmss>. It then appends a row with the comment, folder name and time,
 * and writes the whole DataSet back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Lanrivo.WinUI
{
	public class Form_データ保存 : System.Windows.Forms.Form
	{
		/// <summary>
		/// All paths are relative, so Path.GetFullPath resolves them against the process's current
		/// directory, which need not be the executable's folder.
		/// </summary>
		private const string SYSTEM_HP_DATA_FILE			= "./HP_DATA/HPDATA.XML"; 					// データファイル
		private const string SYSTEM_HP_CONFIG_FILE			= "./HP_DATA/HPCONFIG.XML"; 				// システム設定ファイル
		private const string SYSTEM_HP_DATA_MANAGE_FILE		= "./HP_DATA/HPMANAGE.XML"; 				// データ管理ファイル
		private const string SYSTEM_IMAGE_DATA_PATH			= "./HP_DATA/IMAGE_SYSTEM/";				// システム画像格納フォルダ
		private const string SYSTEM_TOOL_DATA_PATH			= "./HP_DATA/TOOLS/";						// ツール格納フォルダ
		/// <summary>
		/// Each save adds one subfolder here; the restore form locates it again through the
		/// 保存先フォルダ名 column.
		/// </summary>
		private const string SYSTEM_BACKUP_DATA_PATH		= "./HP_DATA_BACKUP/";						// 復元用データ格納フォルダ
		private const string HTML_TEMPLATE_DATA_PATH		= "./HP_HTML_TEMPLATE/";					// テンプレートデータ格納フォルダ

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_保存コメント;
		private System.Windows.Forms.Button btn_保存;
		private Lanrivo.WinUI.DataSet_HP_DATA_MANAGE dataSet_HP_DATA_MANAGE;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form_データ保存()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Needs the DataSet created by InitializeComponent. Loading the existing history here
			// means WriteXml on save writes old rows plus the new one, instead of only the new
			// row.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_データ保存));
			this.txt_保存コメント = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.btn_保存 = new System.Windows.Forms.Button();
			this.dataSet_HP_DATA_MANAGE = new Lanrivo.WinUI.DataSet_HP_DATA_MANAGE();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).BeginInit();
			this.SuspendLayout();
			// 
			// txt_保存コメント
			// 
			this.txt_保存コメント.AutoSize = false;
			this.txt_保存コメント.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_保存コメント.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_保存コメント.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txt_保存コメント.Location = new System.Drawing.Point(10, 25);
			this.txt_保存コメント.MaxLength = 50;
			this.txt_保存コメント.Name = "txt_保存コメント";
			this.txt_保存コメント.Size = new System.Drawing.Size(435, 25);
			this.txt_保存コメント.TabIndex = 1;
			this.txt_保存コメント.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(265, 15);
			this.label1.TabIndex = 33;
			this.label1.Text = "保存データが分かるようなコメントを記述して下さい。";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btn_保存
			// 
			this.btn_保存.Location = new System.Drawing.Point(450, 25);
			this.btn_保存.Name = "btn_保存";
			this.btn_保存.Size = new System.Drawing.Size(75, 25);
			this.btn_保存.TabIndex = 34;
			this.btn_保存.Text = "保存";
			this.btn_保存.Click += new System.EventHandler(this.btn_保存_Click);
			// 
			// dataSet_HP_DATA_MANAGE
			// 
			this.dataSet_HP_DATA_MANAGE.DataSetName = "DataSet_HP_DATA_MANAGE";
			this.dataSet_HP_DATA_MANAGE.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// Form_データ保存
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(534, 60);
			this.Controls.Add(this.btn_保存);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txt_保存コメント);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_データ保存";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " データの保存";
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_保存_Click(object sender, System.EventArgs e)
		{
			string folderName	= "";
			string message		= "";

			// Only an exactly empty string is rejected, so a comment of spaces passes; MaxLength
			// caps it at 50 characters.
			if (txt_保存コメント.Text == "")
			{
				message = "保存コメントを入力して下さい。";
				MessageBox.Show(message, "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Application.DoEvents();
				return;
			}

			// 登録しますか？
			message = "現在の設定データを保存しますか？";
			// Button2 makes No the default, so pressing Enter does not start a save.
			DialogResult result = MessageBox.Show(message, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			Application.DoEvents();
			if (result == DialogResult.Yes)
			{
				try
				{
					// 保存用フォルダ名を作成
					folderName = DateTime.Now.ToString("yyyyMMddHHmmss");

					// データのコピー
					dataBackUp(folderName);

					// データの登録
					DataSet_HP_DATA_MANAGE.M_データ管理Row newRow = dataSet_HP_DATA_MANAGE.M_データ管理.NewM_データ管理Row();
					newRow.コメント = txt_保存コメント.Text;
					// Two saves within the same second get the same name, e.g. both ending in
					// 140304, and share one backup folder.
					newRow.保存先フォルダ名 = folderName;
					// This is a separate DateTime.Now call, so it can differ slightly from the
					// folder-name timestamp; restore locates files by the folder name, not by this
					// time.
					newRow.保存日時 = DateTime.Now;
					dataSet_HP_DATA_MANAGE.M_データ管理.AddM_データ管理Row(newRow);

					Application.DoEvents();

					// 管理情報ファイル更新
					dataSet_HP_DATA_MANAGE.WriteXml(Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE), XmlWriteMode.IgnoreSchema);
					txt_保存コメント.Text = "";
					
					MessageBox.Show("データの保存が完了しました", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch(Exception ex)
				{
					MessageBox.Show("データの保存中にエラーが発生しました [" + ex.Message + "]", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void dataBackUp(string folderName)
		{
			// Appending a backslash and then taking GetDirectoryName yields the backup folder
			// itself, e.g. ./HP_DATA_BACKUP/<name>\ becomes ./HP_DATA_BACKUP/<name>.
			// CreateDirectory also creates the backup root if it is missing.
			string backupFolderName	= Path.GetDirectoryName(SYSTEM_BACKUP_DATA_PATH + folderName + @"\");
			Directory.CreateDirectory(backupFolderName);

			// バックアップファイルのコピー
			if (File.Exists(Path.GetFullPath(SYSTEM_HP_DATA_FILE)))
			{
				// The names used inside the backup folder (HPDATA.XML, HPCONFIG.XML, TOOLS,
				// IMAGE_SYSTEM, TEMPLATE) are the names dataRestore in the restore form looks for.
				File.Copy(Path.GetFullPath(SYSTEM_HP_DATA_FILE), Path.GetFullPath(SYSTEM_BACKUP_DATA_PATH + folderName + @"\HPDATA.XML"), true);
			}
			// Each item is copied only when its source exists, so a missing file or folder is
			// skipped without error and is simply absent from the backup.
			if (File.Exists(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE)))
			{
				File.Copy(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), Path.GetFullPath(SYSTEM_BACKUP_DATA_PATH + folderName + @"\HPCONFIG.XML"), true);
			}
			if (Directory.Exists(Path.GetFullPath(SYSTEM_TOOL_DATA_PATH)))
			{
				IO.CopyDirectory(Path.GetFullPath(SYSTEM_TOOL_DATA_PATH), Path.GetFullPath(SYSTEM_BACKUP_DATA_PATH + folderName + @"\TOOLS"), true);
			}
			if (Directory.Exists(Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH)))
			{
				IO.CopyDirectory(Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH), Path.GetFullPath(SYSTEM_BACKUP_DATA_PATH + folderName + @"\IMAGE_SYSTEM"), true);
			}
			if (Directory.Exists(Path.GetFullPath(HTML_TEMPLATE_DATA_PATH)))
			{
				IO.CopyDirectory(Path.GetFullPath(HTML_TEMPLATE_DATA_PATH), Path.GetFullPath(SYSTEM_BACKUP_DATA_PATH + folderName + @"\TEMPLATE"), true);
			}
		}

		/// <summary>
		/// データ管理ファイルをすべてロードする。
		/// </summary>
		private void dataLoad()
		{
			// データ管理ファイル
			dataSet_HP_DATA_MANAGE.Clear();

			// 絶対パスを取得
			string dataManageFullName =Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE);
			string dataManageFolderName = Path.GetDirectoryName(dataManageFullName);
			// Ensures the HP_DATA folder exists so the WriteXml below can create the file on first
			// run.
			Directory.CreateDirectory(dataManageFolderName);

			if (File.Exists(Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE)))
			{
				dataSet_HP_DATA_MANAGE.ReadXml(Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE), XmlReadMode.Auto);
			}
			else
			{
				// 既存のデータが無い場合は空で生成してみる
				dataSet_HP_DATA_MANAGE.WriteXml(Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE), XmlWriteMode.IgnoreSchema);
			}
		}
	}
}
