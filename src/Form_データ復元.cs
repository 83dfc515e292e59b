/*
 * Lists the backups recorded in the management XML and copies a chosen one back over the live
 * data. The constructor loads the management file, creating its folder and an empty file if
 * needed, then fills the list view newest first. Each row keeps its backup folder name in a
 * zero-width third column. A restore needs exactly one selected row and a Yes answer; dataRestore
 * then rebuilds source paths from that folder name and copies back each item the backup holds.
 * Restoring never writes the management file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace Lanrivo.WinUI
{
	public class Form_データ復元 : System.Windows.Forms.Form
	{
		private const string SYSTEM_HP_DATA_FILE			= "./HP_DATA/HPDATA.XML"; 					// データファイル
		private const string SYSTEM_HP_CONFIG_FILE			= "./HP_DATA/HPCONFIG.XML"; 				// システム設定ファイル
		private const string SYSTEM_HP_DATA_MANAGE_FILE		= "./HP_DATA/HPMANAGE.XML"; 				// データ管理ファイル
		private const string SYSTEM_IMAGE_DATA_PATH			= "./HP_DATA/IMAGE_SYSTEM/";				// システム画像格納フォルダ
		private const string SYSTEM_TOOL_DATA_PATH			= "./HP_DATA/TOOLS/";						// ツール格納フォルダ
		/// <summary>
		/// The subfolder names read under this root must match the ones the save form writes.
		/// </summary>
		private const string SYSTEM_BACKUP_DATA_PATH		= "./HP_DATA_BACKUP/";						// 復元用データ格納フォルダ
		private const string HTML_TEMPLATE_DATA_PATH		= "./HP_HTML_TEMPLATE/";					// テンプレートデータ格納フォルダ

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ListView lv_保存一覧;
		private System.Windows.Forms.Button btn_復元;
		private Lanrivo.WinUI.DataSet_HP_DATA_MANAGE dataSet_HP_DATA_MANAGE;
		/// <summary>
		/// Has width 0, so it is not visible; it holds the backup folder name, which btn_復元_Click
		/// reads as SubItems[2].
		/// </summary>
		private System.Windows.Forms.ColumnHeader columnHeader3;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form_データ復元()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Must follow InitializeComponent, which creates the list view and DataSet. The list
			// is built once per form instance, so saves made later appear only in a new instance.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_データ復元));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lv_保存一覧 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.btn_復元 = new System.Windows.Forms.Button();
			this.dataSet_HP_DATA_MANAGE = new Lanrivo.WinUI.DataSet_HP_DATA_MANAGE();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lv_保存一覧);
			this.groupBox1.Location = new System.Drawing.Point(5, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(575, 345);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "保存一覧";
			// 
			// lv_保存一覧
			// 
			this.lv_保存一覧.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.columnHeader1,
																						   this.columnHeader2,
																						   this.columnHeader3});
			this.lv_保存一覧.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lv_保存一覧.FullRowSelect = true;
			this.lv_保存一覧.GridLines = true;
			this.lv_保存一覧.HideSelection = false;
			this.lv_保存一覧.Location = new System.Drawing.Point(10, 20);
			this.lv_保存一覧.MultiSelect = false;
			this.lv_保存一覧.Name = "lv_保存一覧";
			this.lv_保存一覧.Size = new System.Drawing.Size(555, 315);
			this.lv_保存一覧.TabIndex = 9;
			this.lv_保存一覧.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "日時";
			this.columnHeader1.Width = 149;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "コメント";
			this.columnHeader2.Width = 384;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Width = 0;
			// 
			// btn_復元
			// 
			this.btn_復元.Location = new System.Drawing.Point(505, 360);
			this.btn_復元.Name = "btn_復元";
			this.btn_復元.Size = new System.Drawing.Size(75, 25);
			this.btn_復元.TabIndex = 9;
			this.btn_復元.Text = "復元";
			this.btn_復元.Click += new System.EventHandler(this.btn_復元_Click);
			// 
			// dataSet_HP_DATA_MANAGE
			// 
			this.dataSet_HP_DATA_MANAGE.DataSetName = "DataSet_HP_DATA_MANAGE";
			this.dataSet_HP_DATA_MANAGE.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// Form_データ復元
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(589, 395);
			this.Controls.Add(this.btn_復元);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_データ復元";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " データの復元";
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_復元_Click(object sender, System.EventArgs e)
		{
			string message = "";

			// MultiSelect is false, so Count is 0 or 1; 0 leads to the warning branch.
			if (lv_保存一覧.SelectedItems.Count == 1)
			{
				ListViewItem item = lv_保存一覧.SelectedItems[0];

				// 復元
				message = item.Text + "「" + item.SubItems[1].Text + "」の設定データを復元しますか？";
				// No is the default button, so pressing Enter does not overwrite the live data.
				DialogResult result = MessageBox.Show(message, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				Application.DoEvents();
				if (result == DialogResult.Yes)
				{
					try
					{
						// Copies completed before an exception stay in place, and the catch only
						// reports the error.
						dataRestore(item.SubItems[2].Text);
						// Clears the selection, so another restore needs a fresh choice.
						item.Selected = false;

						MessageBox.Show("データの復元が完了しました", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					catch(Exception ex)
					{
						MessageBox.Show("データの復元中にエラーが発生しました [" + ex.Message + "]", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
			else
			{
				message = "復元するデータを選択して下さい。";
				MessageBox.Show(message, "確認", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void dataRestore(string folderName)
		{
			string HP_DATA_FullName =Path.GetFullPath(SYSTEM_HP_DATA_FILE);
			// GetDirectoryName of the data file path gives the HP_DATA folder, which also holds
			// the config and tools destinations.
			string HP_DATA_FolderName = Path.GetDirectoryName(HP_DATA_FullName);
			Directory.CreateDirectory(HP_DATA_FolderName);

			string IMAGE_SYSTEM_FullName =Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH);
			// The path ends in a slash, so GetDirectoryName returns the folder itself rather than
			// its parent, e.g. <dir>/HP_DATA/IMAGE_SYSTEM/ becomes <dir>/HP_DATA/IMAGE_SYSTEM.
			string IMAGE_SYSTEM_FolderName = Path.GetDirectoryName(IMAGE_SYSTEM_FullName);
			Directory.CreateDirectory(IMAGE_SYSTEM_FolderName);

			string HTML_TEMPLATE_FullName =Path.GetFullPath(HTML_TEMPLATE_DATA_PATH);
			string HTML_TEMPLATE_FolderName = Path.GetDirectoryName(HTML_TEMPLATE_FullName);
			Directory.CreateDirectory(HTML_TEMPLATE_FolderName);

			// 復元用データ
			string HP_Source_FilePath = SYSTEM_BACKUP_DATA_PATH + folderName + @"\HPDATA.XML" ;
			string HP_Source_FullName = Path.GetFullPath(HP_Source_FilePath);
			if (File.Exists(HP_Source_FullName))
			{
				// Overwrites the live data file. Each item here and below is restored only if the
				// backup holds it, so the current version of a missing item is left untouched.
				File.Copy(HP_Source_FullName, Path.GetFullPath(SYSTEM_HP_DATA_FILE), true);
			}

			// 復元用CONFIG
			string HP_CONFIG_Source_FilePath = SYSTEM_BACKUP_DATA_PATH + folderName + @"\HPCONFIG.XML" ;
			string HP_CONFIG_Source_FullName = Path.GetFullPath(HP_CONFIG_Source_FilePath);
			if (File.Exists(HP_CONFIG_Source_FullName))
			{
				File.Copy(HP_CONFIG_Source_FullName, Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), true);
			}

			// 復元用画像
			string HP_Source_PhotoPath = SYSTEM_BACKUP_DATA_PATH + folderName + @"\IMAGE_SYSTEM";
 			string HP_Source_PhotoFullName = Path.GetFullPath(HP_Source_PhotoPath);
			if (Directory.Exists(HP_Source_PhotoFullName))
			{
				IO.CopyDirectory(Path.GetFullPath(HP_Source_PhotoPath), Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH), true);
			}

			// 復元用テンプレート
			string HP_Source_TemplatePath = SYSTEM_BACKUP_DATA_PATH + folderName + @"\TEMPLATE";
			string HP_Source_TemplateFullName = Path.GetFullPath(HP_Source_TemplatePath);
			if (Directory.Exists(HP_Source_TemplateFullName))
			{
				// The backup's TEMPLATE folder maps back to ./HP_HTML_TEMPLATE/, which sits
				// outside HP_DATA.
				IO.CopyDirectory(Path.GetFullPath(HP_Source_TemplatePath), Path.GetFullPath(HTML_TEMPLATE_DATA_PATH), true);
			}

			// 復元用ツール
			string HP_Source_ToolsPath = SYSTEM_BACKUP_DATA_PATH + folderName + @"\TOOLS";
			string HP_Source_ToolsFullName = Path.GetFullPath(HP_Source_ToolsPath);
			if (Directory.Exists(HP_Source_ToolsFullName))
			{
				IO.CopyDirectory(Path.GetFullPath(HP_Source_ToolsPath), Path.GetFullPath(SYSTEM_TOOL_DATA_PATH), true);
			}
		}

		/// <summary>
		/// データ管理ファイルをロードする。
		/// </summary>
		private void dataLoad()
		{
			// データ管理ファイル
			dataSet_HP_DATA_MANAGE.Clear();

			// 絶対パスを取得
			string dataManageFullName =Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE);
			string dataManageFolderName = Path.GetDirectoryName(dataManageFullName);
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

			// Items are added without clearing lv_保存一覧 first; dataLoad runs once, from the
			// constructor.
			dispHistoryData();
		}

		/// <summary>
		/// データ履歴情報を表示する。
		/// </summary>
		private void dispHistoryData()
		{
			ListViewItem lvi;

			// An empty filter selects every row, and the sort string orders by 保存日時 newest first.
			foreach (DataSet_HP_DATA_MANAGE.M_データ管理Row dr_データ管理 in dataSet_HP_DATA_MANAGE.M_データ管理.Select("", "保存日時 DESC"))
			{
				// The stored value is converted to a string and reparsed by DateTime.Parse under
				// the current culture, then shown in 24-hour form, e.g. a time of 2:03:04 PM
				// appears as 14:03:04.
				lvi = new ListViewItem(DateTime.Parse(dr_データ管理["保存日時"].ToString()).ToString("yyyy/MM/dd HH:mm:ss"));
				lvi.SubItems.Add(dr_データ管理["コメント"].ToString());
				// This goes into the zero-width third column and becomes the folder name passed to
				// dataRestore.
				lvi.SubItems.Add(dr_データ管理["保存先フォルダ名"].ToString());
				lv_保存一覧.Items.Add(lvi);
			}
		}
	}
}
