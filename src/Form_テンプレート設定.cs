/*
 * Edits and saves six page-generation settings: the template file names and output names for the
 * article list, the article body and the RSS feed. The constructor calls dataLoad, which reads the
 * settings XML into the typed dataset, or creates the folder and an empty file if none exists, and
 * then shows row 0 in the text boxes. The three browse handlers share one OpenFileDialog and put
 * only the chosen file's name into read-only boxes. The save handler copies the boxes back into
 * row 0, adding the row if the table is empty, and rewrites the whole file. Both paths are
 * relative, so Path.GetFullPath resolves them against the process's current directory.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using TKFP;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// Form_テンプレート設定 の概要の説明です。
	/// </summary>
	public class Form_テンプレート設定 : System.Windows.Forms.Form
	{
		//DBファイル名：HPCONFIG.XML


        //システムHP設定ファイル
		private const string SYSTEM_HP_CONFIG_FILE = "./HP_DATA/HPCONFIG.XML";
        //HTMLテンプレート格納参照先
        private const string HTML_TEMPLATE_DATA_PATH = "./HP_HTML_TEMPLATE/";

        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.Button btn_参照_INFO_BODY;
        private System.Windows.Forms.TextBox txt_テンプレート_INFO_BODY;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txt_出力_INFO_BODY;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txt_出力_INFO_SUBJECT;
        private System.Windows.Forms.Button btn_参照_INFO_SUBJECT;
        private System.Windows.Forms.TextBox txt_テンプレート_INFO_SUBJECT;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button btn_保存;
        /// <summary>
        /// In-memory copy of the settings file between load and save; the code reads and writes
        /// only row 0 of its M_環境設定 table.
        /// </summary>
        private DataSet_HP_CONFIG dataSet_HP_CONFIG;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btn_参照_INFO_RSS;
        private System.Windows.Forms.TextBox txt_テンプレート_INFO_RSS;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txt_出力_INFO_RSS;
        private System.Windows.Forms.Label label1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// dataLoad has to follow InitializeComponent, because it uses the dataset and the text
		/// boxes created there.
		/// </summary>
		public Form_テンプレート設定()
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
		private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Lanrivo.WinUI.Form_テンプレート設定));
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.btn_参照_INFO_BODY = new System.Windows.Forms.Button();
            this.txt_テンプレート_INFO_BODY = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txt_出力_INFO_BODY = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txt_出力_INFO_SUBJECT = new System.Windows.Forms.TextBox();
            this.btn_参照_INFO_SUBJECT = new System.Windows.Forms.Button();
            this.txt_テンプレート_INFO_SUBJECT = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.btn_保存 = new System.Windows.Forms.Button();
            this.dataSet_HP_CONFIG = new Lanrivo.WinUI.DataSet_HP_CONFIG();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_参照_INFO_RSS = new System.Windows.Forms.Button();
            this.txt_テンプレート_INFO_RSS = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_出力_INFO_RSS = new System.Windows.Forms.TextBox();
            this.groupBox8.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.btn_参照_INFO_BODY);
            this.groupBox8.Controls.Add(this.txt_テンプレート_INFO_BODY);
            this.groupBox8.Controls.Add(this.label8);
            this.groupBox8.Controls.Add(this.label9);
            this.groupBox8.Controls.Add(this.txt_出力_INFO_BODY);
            this.groupBox8.Location = new System.Drawing.Point(5, 110);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(380, 95);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "【記事内容】";
            // 
            // btn_参照_INFO_BODY
            // 
            this.btn_参照_INFO_BODY.Location = new System.Drawing.Point(290, 20);
            this.btn_参照_INFO_BODY.Name = "btn_参照_INFO_BODY";
            this.btn_参照_INFO_BODY.Size = new System.Drawing.Size(55, 25);
            this.btn_参照_INFO_BODY.TabIndex = 0;
            this.btn_参照_INFO_BODY.TabStop = false;
            this.btn_参照_INFO_BODY.Text = "参照";
            this.btn_参照_INFO_BODY.Click += new System.EventHandler(this.btn_参照_INFO_BODY_Click);
            // 
            // txt_テンプレート_INFO_BODY
            // 
            this.txt_テンプレート_INFO_BODY.AutoSize = false;
            this.txt_テンプレート_INFO_BODY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_テンプレート_INFO_BODY.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txt_テンプレート_INFO_BODY.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_テンプレート_INFO_BODY.Location = new System.Drawing.Point(10, 20);
            this.txt_テンプレート_INFO_BODY.MaxLength = 1000;
            this.txt_テンプレート_INFO_BODY.Name = "txt_テンプレート_INFO_BODY";
            this.txt_テンプレート_INFO_BODY.ReadOnly = true;
            this.txt_テンプレート_INFO_BODY.Size = new System.Drawing.Size(275, 25);
            this.txt_テンプレート_INFO_BODY.TabIndex = 40;
            this.txt_テンプレート_INFO_BODY.TabStop = false;
            this.txt_テンプレート_INFO_BODY.Text = "";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label8.Location = new System.Drawing.Point(290, 60);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(85, 25);
            this.label8.TabIndex = 38;
            this.label8.Text = "yyyymmdd.html";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(10, 45);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(140, 15);
            this.label9.TabIndex = 37;
            this.label9.Text = "生成されるHTML名";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_出力_INFO_BODY
            // 
            this.txt_出力_INFO_BODY.AutoSize = false;
            this.txt_出力_INFO_BODY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_出力_INFO_BODY.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txt_出力_INFO_BODY.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_出力_INFO_BODY.Location = new System.Drawing.Point(10, 60);
            this.txt_出力_INFO_BODY.MaxLength = 20;
            this.txt_出力_INFO_BODY.Name = "txt_出力_INFO_BODY";
            this.txt_出力_INFO_BODY.Size = new System.Drawing.Size(275, 25);
            this.txt_出力_INFO_BODY.TabIndex = 1;
            this.txt_出力_INFO_BODY.Text = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txt_出力_INFO_SUBJECT);
            this.groupBox1.Controls.Add(this.btn_参照_INFO_SUBJECT);
            this.groupBox1.Controls.Add(this.txt_テンプレート_INFO_SUBJECT);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(380, 95);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "【記事一覧】";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label7.Location = new System.Drawing.Point(290, 60);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 25);
            this.label7.TabIndex = 35;
            this.label7.Text = ".html";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_出力_INFO_SUBJECT
            // 
            this.txt_出力_INFO_SUBJECT.AutoSize = false;
            this.txt_出力_INFO_SUBJECT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_出力_INFO_SUBJECT.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txt_出力_INFO_SUBJECT.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_出力_INFO_SUBJECT.Location = new System.Drawing.Point(10, 60);
            this.txt_出力_INFO_SUBJECT.MaxLength = 20;
            this.txt_出力_INFO_SUBJECT.Name = "txt_出力_INFO_SUBJECT";
            this.txt_出力_INFO_SUBJECT.Size = new System.Drawing.Size(275, 25);
            this.txt_出力_INFO_SUBJECT.TabIndex = 1;
            this.txt_出力_INFO_SUBJECT.Text = "";
            // 
            // btn_参照_INFO_SUBJECT
            // 
            this.btn_参照_INFO_SUBJECT.Location = new System.Drawing.Point(290, 20);
            this.btn_参照_INFO_SUBJECT.Name = "btn_参照_INFO_SUBJECT";
            this.btn_参照_INFO_SUBJECT.Size = new System.Drawing.Size(55, 25);
            this.btn_参照_INFO_SUBJECT.TabIndex = 0;
            this.btn_参照_INFO_SUBJECT.TabStop = false;
            this.btn_参照_INFO_SUBJECT.Text = "参照";
            this.btn_参照_INFO_SUBJECT.Click += new System.EventHandler(this.btn_参照_INFO_SUBJECT_Click);
            // 
            // txt_テンプレート_INFO_SUBJECT
            // 
            this.txt_テンプレート_INFO_SUBJECT.AutoSize = false;
            this.txt_テンプレート_INFO_SUBJECT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_テンプレート_INFO_SUBJECT.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txt_テンプレート_INFO_SUBJECT.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_テンプレート_INFO_SUBJECT.Location = new System.Drawing.Point(10, 20);
            this.txt_テンプレート_INFO_SUBJECT.MaxLength = 1000;
            this.txt_テンプレート_INFO_SUBJECT.Name = "txt_テンプレート_INFO_SUBJECT";
            this.txt_テンプレート_INFO_SUBJECT.ReadOnly = true;
            this.txt_テンプレート_INFO_SUBJECT.Size = new System.Drawing.Size(275, 25);
            this.txt_テンプレート_INFO_SUBJECT.TabIndex = 0;
            this.txt_テンプレート_INFO_SUBJECT.TabStop = false;
            this.txt_テンプレート_INFO_SUBJECT.Text = "";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(10, 45);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 15);
            this.label6.TabIndex = 34;
            this.label6.Text = "生成されるHTML名";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "テンプレートHTMLファイル(*.html)|*.html";
            this.openFileDialog.RestoreDirectory = true;
            // 
            // btn_保存
            // 
            this.btn_保存.Location = new System.Drawing.Point(310, 320);
            this.btn_保存.Name = "btn_保存";
            this.btn_保存.Size = new System.Drawing.Size(75, 25);
            this.btn_保存.TabIndex = 8;
            this.btn_保存.Text = "保存";
            this.btn_保存.Click += new System.EventHandler(this.btn_保存_Click);
            // 
            // dataSet_HP_CONFIG
            // 
            this.dataSet_HP_CONFIG.DataSetName = "DataSet_HP_CONFIG";
            this.dataSet_HP_CONFIG.Locale = new System.Globalization.CultureInfo("ja-JP");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btn_参照_INFO_RSS);
            this.groupBox2.Controls.Add(this.txt_テンプレート_INFO_RSS);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txt_出力_INFO_RSS);
            this.groupBox2.Location = new System.Drawing.Point(5, 215);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(380, 95);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "【記事RSS】";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label1.Location = new System.Drawing.Point(290, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(30, 25);
            this.label1.TabIndex = 41;
            this.label1.Text = ".xml";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_参照_INFO_RSS
            // 
            this.btn_参照_INFO_RSS.Location = new System.Drawing.Point(290, 20);
            this.btn_参照_INFO_RSS.Name = "btn_参照_INFO_RSS";
            this.btn_参照_INFO_RSS.Size = new System.Drawing.Size(55, 25);
            this.btn_参照_INFO_RSS.TabIndex = 0;
            this.btn_参照_INFO_RSS.TabStop = false;
            this.btn_参照_INFO_RSS.Text = "参照";
            this.btn_参照_INFO_RSS.Click += new System.EventHandler(this.btn_参照_INFO_RSS_Click);
            // 
            // txt_テンプレート_INFO_RSS
            // 
            this.txt_テンプレート_INFO_RSS.AutoSize = false;
            this.txt_テンプレート_INFO_RSS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_テンプレート_INFO_RSS.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txt_テンプレート_INFO_RSS.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txt_テンプレート_INFO_RSS.Location = new System.Drawing.Point(10, 20);
            this.txt_テンプレート_INFO_RSS.MaxLength = 1000;
            this.txt_テンプレート_INFO_RSS.Name = "txt_テンプレート_INFO_RSS";
            this.txt_テンプレート_INFO_RSS.ReadOnly = true;
            this.txt_テンプレート_INFO_RSS.Size = new System.Drawing.Size(275, 25);
            this.txt_テンプレート_INFO_RSS.TabIndex = 40;
            this.txt_テンプレート_INFO_RSS.TabStop = false;
            this.txt_テンプレート_INFO_RSS.Text = "";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 15);
            this.label3.TabIndex = 37;
            this.label3.Text = "生成されるRSS名";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_出力_INFO_RSS
            // 
            this.txt_出力_INFO_RSS.AutoSize = false;
            this.txt_出力_INFO_RSS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_出力_INFO_RSS.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.txt_出力_INFO_RSS.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_出力_INFO_RSS.Location = new System.Drawing.Point(10, 60);
            this.txt_出力_INFO_RSS.MaxLength = 20;
            this.txt_出力_INFO_RSS.Name = "txt_出力_INFO_RSS";
            this.txt_出力_INFO_RSS.Size = new System.Drawing.Size(275, 25);
            this.txt_出力_INFO_RSS.TabIndex = 1;
            this.txt_出力_INFO_RSS.Text = "";
            // 
            // Form_テンプレート設定
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(389, 355);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btn_保存);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_テンプレート設定";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " テンプレート設定";
            this.groupBox8.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void btn_保存_Click(object sender, System.EventArgs e)
        {
            string strMsg = "";
            strMsg = "データを保存しますか？";

            // メッセージボックス表示
            System.Windows.Forms.DialogResult result;
            // Button2 makes "No" the default, so pressing Enter does not save.
            result = MessageBox.Show(strMsg, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            System.Windows.Forms.Application.DoEvents();

            if (result == DialogResult.Yes)
            {

                // A brand-new file has no rows, so the first save takes this branch and later
                // saves update row 0.
                if (dataSet_HP_CONFIG.M_環境設定.Rows.Count == 0)
                {
                    DataSet_HP_CONFIG.M_環境設定Row newRow = dataSet_HP_CONFIG.M_環境設定.NewM_環境設定Row();

                    newRow.TEMPLATE_HTML_INFO_BODY = txt_テンプレート_INFO_BODY.Text;
                    newRow.TEMPLATE_HTML_INFO_SUBJECT = txt_テンプレート_INFO_SUBJECT.Text;
                    newRow.TEMPLATE_HTML_INFO_RSS = txt_テンプレート_INFO_RSS.Text;
                    newRow.OUT_HTML_INFO_BODY = txt_出力_INFO_BODY.Text;
                    newRow.OUT_HTML_INFO_SUBJECT = txt_出力_INFO_SUBJECT.Text;
                    newRow.OUT_HTML_INFO_RSS = txt_出力_INFO_RSS.Text;

                    // The new row also holds columns this form does not edit; they get empty
                    // strings so that none is left unset in the saved file.
                    newRow.FTP_アドレス = "";
                    newRow.FTP_UID = "";
                    newRow.FTP_PWD = "";
                    newRow.FTP_コピー先 = "";
                    newRow.HTML_UPLOAD_URL = "";
                    newRow.HTML_TOPPAGE_URL = "";
                    newRow.HTML_RSS_TITLE = "";
                    newRow.HTML_RSS_DESCRIPTION = "";

                    dataSet_HP_CONFIG.M_環境設定.AddM_環境設定Row(newRow);
                }
                else
                {
                    // Only the six template and output columns change, and the other columns keep
                    // their loaded values. Any rows after row 0 are written back as they are.
                    DataSet_HP_CONFIG.M_環境設定Row editRow = dataSet_HP_CONFIG.M_環境設定[0];

                    editRow.TEMPLATE_HTML_INFO_BODY = txt_テンプレート_INFO_BODY.Text;
                    editRow.TEMPLATE_HTML_INFO_SUBJECT = txt_テンプレート_INFO_SUBJECT.Text;
                    editRow.TEMPLATE_HTML_INFO_RSS = txt_テンプレート_INFO_RSS.Text;
                    editRow.OUT_HTML_INFO_BODY = txt_出力_INFO_BODY.Text;
                    editRow.OUT_HTML_INFO_SUBJECT = txt_出力_INFO_SUBJECT.Text;
                    editRow.OUT_HTML_INFO_RSS = txt_出力_INFO_RSS.Text;
                }

                System.Windows.Forms.Application.DoEvents();
                // The file is overwritten with data only and no schema. The typed dataset already
                // carries the schema when dataLoad reads the file back.
                dataSet_HP_CONFIG.WriteXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), XmlWriteMode.IgnoreSchema);//保存先
            }
        }

		/// <summary>
		/// データ表示
		/// </summary>
		private void dispData()
		{
			// The boxes are filled only when there is exactly one row. With 0 rows, as in a
			// just-created file, they keep their empty designer text.
			if (dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				DataSet_HP_CONFIG.M_環境設定Row currRow = dataSet_HP_CONFIG.M_環境設定[0];

                txt_テンプレート_INFO_BODY.Text = currRow.TEMPLATE_HTML_INFO_BODY;
                txt_テンプレート_INFO_SUBJECT.Text = currRow.TEMPLATE_HTML_INFO_SUBJECT;
                txt_テンプレート_INFO_RSS.Text = currRow.TEMPLATE_HTML_INFO_RSS;
                txt_出力_INFO_BODY.Text = currRow.OUT_HTML_INFO_BODY;
                txt_出力_INFO_SUBJECT.Text = currRow.OUT_HTML_INFO_SUBJECT;
                txt_出力_INFO_RSS.Text = currRow.OUT_HTML_INFO_RSS;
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
            // CreateDirectory does nothing if the folder already exists, so this is harmless on
            // every load.
            Directory.CreateDirectory(foldar);

            // 保存先にファイルが存在しなければ、ファイルを作ります。
            if (File.Exists(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE)) == true)
            {
                // ReadXml adds to the dataset, which is why Clear runs first.
                dataSet_HP_CONFIG.ReadXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), XmlReadMode.Auto);
            }
            else
            {
                // Writes the empty dataset, so the file exists afterwards with no rows.
                dataSet_HP_CONFIG.WriteXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE), XmlWriteMode.IgnoreSchema);//保存先
            }

			dispData();
		}


        private void btn_参照_INFO_SUBJECT_Click(object sender, System.EventArgs e)
        {
            // ディレクトリ指定
            openFileDialog.Filter = "テンプレートHTMLファイル(*.html)|*.html";
            openFileDialog.InitialDirectory = Path.GetFullPath(HTML_TEMPLATE_DATA_PATH);
            openFileDialog.FileName = "";

            // The dialog's result is ignored. If it is cancelled, FileName keeps the "" set just
            // above, and the check below leaves the box unchanged.
            openFileDialog.ShowDialog();
            // 選択ファイル格納
            if (openFileDialog.FileName != "")
            {
                // Only the bare file name is kept and the folder is dropped, even if the user
                // browsed outside the template folder.
                txt_テンプレート_INFO_SUBJECT.Text = Path.GetFileName(openFileDialog.FileName);
            }
        }

        private void btn_参照_INFO_BODY_Click(object sender, System.EventArgs e)
        {
            // ディレクトリ指定
            openFileDialog.Filter = "テンプレートHTMLファイル(*.html)|*.html";
            openFileDialog.InitialDirectory = Path.GetFullPath(HTML_TEMPLATE_DATA_PATH);
            openFileDialog.FileName = "";

            openFileDialog.ShowDialog();
            // 選択ファイル格納
            if (openFileDialog.FileName != "")
            {
                txt_テンプレート_INFO_BODY.Text = Path.GetFileName(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// This handler sets an XML filter on the shared dialog. The two HTML handlers set their
        /// own filter on each click, so the dialog never keeps the wrong one.
        /// </summary>
        private void btn_参照_INFO_RSS_Click(object sender, System.EventArgs e)
        {
            // ディレクトリ指定
            openFileDialog.Filter = "テンプレートXMLファイル(*.XML)|*.XML";
            openFileDialog.InitialDirectory = Path.GetFullPath(HTML_TEMPLATE_DATA_PATH);
            openFileDialog.FileName = "";

            openFileDialog.ShowDialog();
            // 選択ファイル格納
            if (openFileDialog.FileName != "")
            {
                txt_テンプレート_INFO_RSS.Text = Path.GetFileName(openFileDialog.FileName);
            }
        }
	}
}
