/*
 * Runs a dialog that registers a license key. Its constructor loads HPMANAGE.XML into its own
 * DataSet and, if a matching stored key is already present, swaps the entry panel for the
 * thank-you panel. The register button checks the typed text, then either stores an encrypted row
 * and writes the file, or shows an error and closes the dialog. Form1 reloads its own copy of the
 * data once this dialog closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;


namespace Lanrivo.WinUI
{
	/// <summary>
	/// ライセンスキー入力 の概要の説明です。
	/// </summary>
	public class Form_ライセンスキー入力 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Must name the same file as the constant in Form1, since both forms read and write it.
		/// </summary>
		private const string SYSTEM_HP_DATA_MANAGE_FILE		="./HP_DATA/HPMANAGE.XML"			;	// 情報データファイル

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txt_ライセンスキー;
		private System.Windows.Forms.Button button_入力;
		/// <summary>
		/// panel1 and panel2 are both docked Fill over the same area; panel1 is added first, so it
		/// sits on top, and hiding it reveals panel2.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label2;
		private Lanrivo.WinUI.DataSet_HP_DATA_MANAGE dataSet_HP_DATA_MANAGE;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form_ライセンスキー入力()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_ライセンスキー入力));
            this.label1 = new System.Windows.Forms.Label();
            this.txt_ライセンスキー = new System.Windows.Forms.TextBox();
            this.button_入力 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.dataSet_HP_DATA_MANAGE = new Lanrivo.WinUI.DataSet_HP_DATA_MANAGE();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "解除キー：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_ライセンスキー
            // 
            this.txt_ライセンスキー.AutoSize = false;
            this.txt_ライセンスキー.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txt_ライセンスキー.Location = new System.Drawing.Point(65, 10);
            this.txt_ライセンスキー.Name = "txt_ライセンスキー";
            this.txt_ライセンスキー.Size = new System.Drawing.Size(160, 25);
            this.txt_ライセンスキー.TabIndex = 1;
            this.txt_ライセンスキー.Text = "";
            // 
            // button_入力
            // 
            this.button_入力.Location = new System.Drawing.Point(230, 10);
            this.button_入力.Name = "button_入力";
            this.button_入力.Size = new System.Drawing.Size(55, 25);
            this.button_入力.TabIndex = 2;
            this.button_入力.Text = "登録";
            this.button_入力.Click += new System.EventHandler(this.button_入力_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txt_ライセンスキー);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.button_入力);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 45);
            this.panel1.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(294, 45);
            this.panel2.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(15, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(265, 23);
            this.label2.TabIndex = 1;
            this.label2.Text = "ライセンスキーのご購入ありがとうございました。";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataSet_HP_DATA_MANAGE
            // 
            this.dataSet_HP_DATA_MANAGE.DataSetName = "DataSet_HP_DATA_MANAGE";
            this.dataSet_HP_DATA_MANAGE.Locale = new System.Globalization.CultureInfo("ja-JP");
            // 
            // Form_ライセンスキー入力
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(294, 45);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ライセンスキー入力";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ユーザ登録";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA_MANAGE)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		//********************************************
		// ○ ボタン [入力]
		//********************************************
		private void button_入力_Click(object sender, System.EventArgs e)
		{
			// An exact, case-sensitive comparison with no trimming, so surrounding spaces make the
			// key fail.
			if (txt_ライセンスキー.Text == "LICENSE_KEY_PLACEHOLDER")
			{
				// Rows are appended, not replaced, while the readers accept only a table with
				// exactly one row.
				DataSet_HP_DATA_MANAGE.M_ライセンスRow drLIC = dataSet_HP_DATA_MANAGE.M_ライセンス.NewM_ライセンスRow();
				// Encrypted with the same passphrase that dispData and Form1_Load use to decrypt.
				drLIC.KEY = Password.EncryptString(txt_ライセンスキー.Text.ToString(), "LICENSE_KEY_PLACEHOLDER");
				dataSet_HP_DATA_MANAGE.M_ライセンス.AddM_ライセンスRow(drLIC);
				// Writes the whole DataSet with schema, replacing the file's contents with what is
				// currently loaded.
				dataSet_HP_DATA_MANAGE.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE),XmlWriteMode.WriteSchema);

				this.panel1.Visible = false;
				this.panel2.Visible = true;
			}
			else 
			{
				MessageBox.Show("ライセンスキーが正しくありません",
					"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
				// A wrong key closes the dialog at once, so the user must reopen it to try again.
				this.Close();
			}
		}

		//********************************************
		// ○ 表示
		//********************************************
		private void dispData()
		{
			// Follows the same exactly-one-row rule as Form1_Load.
			if(dataSet_HP_DATA_MANAGE.M_ライセンス.Rows.Count == 1)
			{
				DataSet_HP_DATA_MANAGE.M_ライセンスRow drLIC = dataSet_HP_DATA_MANAGE.M_ライセンス[0];
				String EKEY = Password.DecryptString(drLIC.KEY, "LICENSE_KEY_PLACEHOLDER");
				if (EKEY == "LICENSE_KEY_PLACEHOLDER")
				{
					this.panel1.Visible = false;
					this.panel2.Visible = true;
				}
			}
		}

		//********************************************
		// × データ読込処理
		//********************************************
		private void dataLoad()
		{
			//------------------------------------------
			// 情報データ
			//------------------------------------------
			this.dataSet_HP_DATA_MANAGE.Clear();
			String PATH_DATA = Path.GetDirectoryName(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE));
			Directory.CreateDirectory(PATH_DATA);
			if (File.Exists(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE)))
			{
				this.dataSet_HP_DATA_MANAGE.ReadXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE));
			}
			else
			{
				this.dataSet_HP_DATA_MANAGE.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_MANAGE_FILE),XmlWriteMode.WriteSchema);
			}

			// Called after loading so the panel state reflects what is already stored in the file.
			this.dispData();
	
		}
	}
}
