/*
 * Edits dated articles kept in one XML file, where each row is keyed by its date and holds a
 * title, body, three URLs and three image file names. The constructor builds the controls and then
 * calls dataLoad, which reads the file (or creates it) and fills the list through dispHistoryData.
 * Picking a list entry and changing the date picker both end in dispSelectData, which fills the
 * edit fields from the row for that date or clears them. Save and delete change the in-memory data
 * set, rewrite the whole file from it, and rebuild the list, which then reselects its newest
 * entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.IO;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// フォーム 記事設定 の概要の説明です。
	/// </summary>
	public class Form_記事設定 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox_登録済データ;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.DateTimePicker dateTimePicker_日付;
		private System.Windows.Forms.Button btn_保存;
		private System.Windows.Forms.TextBox txt_内容;
		private System.Windows.Forms.TextBox txt_タイトル;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btn_削除;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txt_添付画像１;
		private System.Windows.Forms.Button btn_参照_添付画像１;
		private System.Windows.Forms.Button btn_プレビュー_添付画像１;
		private System.Windows.Forms.Button btn_プレビュー_添付画像２;
		private System.Windows.Forms.Button btn_参照_添付画像２;
		private System.Windows.Forms.TextBox txt_添付画像２;
		private System.Windows.Forms.Button btn_プレビュー_添付画像３;
		private System.Windows.Forms.Button btn_参照_添付画像３;
		private System.Windows.Forms.TextBox txt_添付画像３;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		/// <summary>
		/// In-memory copy of the whole XML file; every save and delete writes all of it back.
		/// </summary>
		private DataSet_HP_DATA dataSet_HP_DATA;
		private System.Windows.Forms.Label label8;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Relative paths are resolved by GetFullPath against the process's current directory, not
		/// the executable's folder.
		/// </summary>
		private const string SYSTEM_HP_DATA_FILE = "./HP_DATA/HPDATA.XML";
		/// <summary>
		/// The trailing slash matters: GetDirectoryName of this full path returns the IMAGE_SYSTEM
		/// folder itself, so CreateDirectory makes that folder; without the slash it would return
		/// HP_DATA.
		/// </summary>
		private const string SYSTEM_IMAGE_DATA_PATH = "./HP_DATA/IMAGE_SYSTEM/";
		private System.Windows.Forms.TextBox txt_URLリンク2;
		private System.Windows.Forms.TextBox txt_URLリンク1;
		private System.Windows.Forms.TextBox txt_URLリンク3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;


		public Form_記事設定()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			// Must follow InitializeComponent because it sets the picker and fills the list box;
			// the picker change it makes fires ValueChanged before the file is read, which finds
			// no row and only clears the fields.
			dataLoad();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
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

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_記事設定));
			this.listBox_登録済データ = new System.Windows.Forms.ListBox();
			this.dataSet_HP_DATA = new DataSet_HP_DATA();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePicker_日付 = new System.Windows.Forms.DateTimePicker();
			this.btn_保存 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btn_プレビュー_添付画像２ = new System.Windows.Forms.Button();
			this.btn_参照_添付画像２ = new System.Windows.Forms.Button();
			this.btn_参照_添付画像１ = new System.Windows.Forms.Button();
			this.btn_プレビュー_添付画像１ = new System.Windows.Forms.Button();
			this.txt_添付画像２ = new System.Windows.Forms.TextBox();
			this.btn_プレビュー_添付画像３ = new System.Windows.Forms.Button();
			this.btn_参照_添付画像３ = new System.Windows.Forms.Button();
			this.txt_添付画像１ = new System.Windows.Forms.TextBox();
			this.txt_添付画像３ = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.btn_削除 = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txt_タイトル = new System.Windows.Forms.TextBox();
			this.txt_内容 = new System.Windows.Forms.TextBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.txt_URLリンク2 = new System.Windows.Forms.TextBox();
			this.txt_URLリンク1 = new System.Windows.Forms.TextBox();
			this.txt_URLリンク3 = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBox_登録済データ
			// 
			this.listBox_登録済データ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBox_登録済データ.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.listBox_登録済データ.ItemHeight = 16;
			this.listBox_登録済データ.Location = new System.Drawing.Point(10, 20);
			this.listBox_登録済データ.Name = "listBox_登録済データ";
			this.listBox_登録済データ.Size = new System.Drawing.Size(150, 498);
			this.listBox_登録済データ.TabIndex = 1;
			this.listBox_登録済データ.TabStop = false;
			this.listBox_登録済データ.SelectedIndexChanged += new System.EventHandler(this.listBox_登録済データ_SelectedIndexChanged);
			// 
			// dataSet_HP_DATA
			// 
			this.dataSet_HP_DATA.DataSetName = "DataSet_HP_DATA";
			this.dataSet_HP_DATA.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 15);
			this.label2.TabIndex = 4;
			this.label2.Text = "日付";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTimePicker_日付
			// 
			this.dateTimePicker_日付.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.dateTimePicker_日付.Location = new System.Drawing.Point(10, 35);
			this.dateTimePicker_日付.Name = "dateTimePicker_日付";
			this.dateTimePicker_日付.TabIndex = 0;
			this.dateTimePicker_日付.ValueChanged += new System.EventHandler(this.dateTimePicker_日付_ValueChanged);
			// 
			// btn_保存
			// 
			this.btn_保存.Location = new System.Drawing.Point(525, 525);
			this.btn_保存.Name = "btn_保存";
			this.btn_保存.Size = new System.Drawing.Size(75, 25);
			this.btn_保存.TabIndex = 3;
			this.btn_保存.Text = "保存";
			this.btn_保存.Click += new System.EventHandler(this.btn_保存_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listBox_登録済データ);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Location = new System.Drawing.Point(5, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(170, 560);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "登録一覧";
			// 
			// label8
			// 
			this.label8.ForeColor = System.Drawing.Color.Red;
			this.label8.Location = new System.Drawing.Point(10, 525);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(125, 30);
			this.label8.TabIndex = 53;
			this.label8.Text = "過去１年分のデータのみ編集可能";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Controls.Add(this.groupBox3);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.btn_削除);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.txt_タイトル);
			this.groupBox2.Controls.Add(this.txt_内容);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.dateTimePicker_日付);
			this.groupBox2.Controls.Add(this.btn_保存);
			this.groupBox2.Location = new System.Drawing.Point(180, 5);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(610, 560);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "編集欄";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btn_プレビュー_添付画像２);
			this.groupBox3.Controls.Add(this.btn_参照_添付画像２);
			this.groupBox3.Controls.Add(this.btn_参照_添付画像１);
			this.groupBox3.Controls.Add(this.btn_プレビュー_添付画像１);
			this.groupBox3.Controls.Add(this.txt_添付画像２);
			this.groupBox3.Controls.Add(this.btn_プレビュー_添付画像３);
			this.groupBox3.Controls.Add(this.btn_参照_添付画像３);
			this.groupBox3.Controls.Add(this.txt_添付画像１);
			this.groupBox3.Controls.Add(this.txt_添付画像３);
			this.groupBox3.Location = new System.Drawing.Point(10, 410);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(590, 105);
			this.groupBox3.TabIndex = 52;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "関連画像";
			// 
			// btn_プレビュー_添付画像２
			// 
			this.btn_プレビュー_添付画像２.Location = new System.Drawing.Point(505, 45);
			this.btn_プレビュー_添付画像２.Name = "btn_プレビュー_添付画像２";
			this.btn_プレビュー_添付画像２.Size = new System.Drawing.Size(75, 25);
			this.btn_プレビュー_添付画像２.TabIndex = 47;
			this.btn_プレビュー_添付画像２.TabStop = false;
			this.btn_プレビュー_添付画像２.Text = "プレビュー";
			this.btn_プレビュー_添付画像２.Click += new System.EventHandler(this.btn_プレビュー_添付画像２_Click);
			// 
			// btn_参照_添付画像２
			// 
			this.btn_参照_添付画像２.Location = new System.Drawing.Point(10, 45);
			this.btn_参照_添付画像２.Name = "btn_参照_添付画像２";
			this.btn_参照_添付画像２.Size = new System.Drawing.Size(100, 25);
			this.btn_参照_添付画像２.TabIndex = 46;
			this.btn_参照_添付画像２.TabStop = false;
			this.btn_参照_添付画像２.Text = "画像２の参照";
			this.btn_参照_添付画像２.Click += new System.EventHandler(this.btn_参照_添付画像２_Click);
			// 
			// btn_参照_添付画像１
			// 
			this.btn_参照_添付画像１.Location = new System.Drawing.Point(10, 20);
			this.btn_参照_添付画像１.Name = "btn_参照_添付画像１";
			this.btn_参照_添付画像１.Size = new System.Drawing.Size(100, 25);
			this.btn_参照_添付画像１.TabIndex = 42;
			this.btn_参照_添付画像１.TabStop = false;
			this.btn_参照_添付画像１.Text = "画像１の参照";
			this.btn_参照_添付画像１.Click += new System.EventHandler(this.btn_参照_添付画像１_Click);
			// 
			// btn_プレビュー_添付画像１
			// 
			this.btn_プレビュー_添付画像１.Location = new System.Drawing.Point(505, 20);
			this.btn_プレビュー_添付画像１.Name = "btn_プレビュー_添付画像１";
			this.btn_プレビュー_添付画像１.Size = new System.Drawing.Size(75, 25);
			this.btn_プレビュー_添付画像１.TabIndex = 43;
			this.btn_プレビュー_添付画像１.TabStop = false;
			this.btn_プレビュー_添付画像１.Text = "プレビュー";
			this.btn_プレビュー_添付画像１.Click += new System.EventHandler(this.btn_プレビュー_添付画像１_Click);
			// 
			// txt_添付画像２
			// 
			this.txt_添付画像２.AutoSize = false;
			this.txt_添付画像２.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_添付画像２.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_添付画像２.Location = new System.Drawing.Point(115, 45);
			this.txt_添付画像２.MaxLength = 300;
			this.txt_添付画像２.Name = "txt_添付画像２";
			this.txt_添付画像２.ReadOnly = true;
			this.txt_添付画像２.Size = new System.Drawing.Size(385, 25);
			this.txt_添付画像２.TabIndex = 44;
			this.txt_添付画像２.TabStop = false;
			this.txt_添付画像２.Text = "";
			// 
			// btn_プレビュー_添付画像３
			// 
			this.btn_プレビュー_添付画像３.Location = new System.Drawing.Point(505, 70);
			this.btn_プレビュー_添付画像３.Name = "btn_プレビュー_添付画像３";
			this.btn_プレビュー_添付画像３.Size = new System.Drawing.Size(75, 25);
			this.btn_プレビュー_添付画像３.TabIndex = 51;
			this.btn_プレビュー_添付画像３.TabStop = false;
			this.btn_プレビュー_添付画像３.Text = "プレビュー";
			this.btn_プレビュー_添付画像３.Click += new System.EventHandler(this.btn_プレビュー_添付画像３_Click);
			// 
			// btn_参照_添付画像３
			// 
			this.btn_参照_添付画像３.Location = new System.Drawing.Point(10, 70);
			this.btn_参照_添付画像３.Name = "btn_参照_添付画像３";
			this.btn_参照_添付画像３.Size = new System.Drawing.Size(100, 23);
			this.btn_参照_添付画像３.TabIndex = 50;
			this.btn_参照_添付画像３.TabStop = false;
			this.btn_参照_添付画像３.Text = "画像３の参照";
			this.btn_参照_添付画像３.Click += new System.EventHandler(this.btn_参照_添付画像３_Click);
			// 
			// txt_添付画像１
			// 
			this.txt_添付画像１.AutoSize = false;
			this.txt_添付画像１.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_添付画像１.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_添付画像１.Location = new System.Drawing.Point(115, 20);
			this.txt_添付画像１.MaxLength = 300;
			this.txt_添付画像１.Name = "txt_添付画像１";
			this.txt_添付画像１.ReadOnly = true;
			this.txt_添付画像１.Size = new System.Drawing.Size(385, 25);
			this.txt_添付画像１.TabIndex = 40;
			this.txt_添付画像１.TabStop = false;
			this.txt_添付画像１.Text = "";
			// 
			// txt_添付画像３
			// 
			this.txt_添付画像３.AutoSize = false;
			this.txt_添付画像３.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_添付画像３.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_添付画像３.Location = new System.Drawing.Point(115, 70);
			this.txt_添付画像３.MaxLength = 300;
			this.txt_添付画像３.Name = "txt_添付画像３";
			this.txt_添付画像３.ReadOnly = true;
			this.txt_添付画像３.Size = new System.Drawing.Size(385, 25);
			this.txt_添付画像３.TabIndex = 48;
			this.txt_添付画像３.TabStop = false;
			this.txt_添付画像３.Text = "";
			// 
			// label14
			// 
			this.label14.ForeColor = System.Drawing.Color.Red;
			this.label14.Location = new System.Drawing.Point(5, 535);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(85, 15);
			this.label14.TabIndex = 37;
			this.label14.Text = "＊は必須項目";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.ForeColor = System.Drawing.Color.Red;
			this.label6.Location = new System.Drawing.Point(35, 100);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(15, 15);
			this.label6.TabIndex = 35;
			this.label6.Text = "＊";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.Color.Red;
			this.label5.Location = new System.Drawing.Point(45, 60);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(15, 15);
			this.label5.TabIndex = 34;
			this.label5.Text = "＊";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.ForeColor = System.Drawing.Color.Red;
			this.label4.Location = new System.Drawing.Point(35, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(15, 15);
			this.label4.TabIndex = 33;
			this.label4.Text = "＊";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btn_削除
			// 
			this.btn_削除.Location = new System.Drawing.Point(445, 525);
			this.btn_削除.Name = "btn_削除";
			this.btn_削除.Size = new System.Drawing.Size(75, 25);
			this.btn_削除.TabIndex = 11;
			this.btn_削除.TabStop = false;
			this.btn_削除.Text = "削除";
			this.btn_削除.Click += new System.EventHandler(this.btn_削除_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(10, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(30, 15);
			this.label3.TabIndex = 10;
			this.label3.Text = "内容";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 60);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 15);
			this.label1.TabIndex = 9;
			this.label1.Text = "タイトル";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txt_タイトル
			// 
			this.txt_タイトル.AutoSize = false;
			this.txt_タイトル.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_タイトル.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_タイトル.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txt_タイトル.Location = new System.Drawing.Point(10, 75);
			this.txt_タイトル.MaxLength = 40;
			this.txt_タイトル.Name = "txt_タイトル";
			this.txt_タイトル.Size = new System.Drawing.Size(590, 25);
			this.txt_タイトル.TabIndex = 1;
			this.txt_タイトル.Text = "";
			// 
			// txt_内容
			// 
			this.txt_内容.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txt_内容.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_内容.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
			this.txt_内容.Location = new System.Drawing.Point(10, 115);
			this.txt_内容.Multiline = true;
			this.txt_内容.Name = "txt_内容";
			this.txt_内容.Size = new System.Drawing.Size(590, 180);
			this.txt_内容.TabIndex = 2;
			this.txt_内容.Text = "";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Image Files(*.JPG;*.GIF)|*.JPG;*.GIF";
			this.openFileDialog.RestoreDirectory = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.txt_URLリンク2);
			this.groupBox4.Controls.Add(this.txt_URLリンク1);
			this.groupBox4.Controls.Add(this.txt_URLリンク3);
			this.groupBox4.Location = new System.Drawing.Point(10, 300);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(590, 105);
			this.groupBox4.TabIndex = 53;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "関連URL";
			// 
			// txt_URLリンク2
			// 
			this.txt_URLリンク2.AutoSize = false;
			this.txt_URLリンク2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_URLリンク2.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_URLリンク2.Location = new System.Drawing.Point(10, 45);
			this.txt_URLリンク2.MaxLength = 500;
			this.txt_URLリンク2.Name = "txt_URLリンク2";
			this.txt_URLリンク2.Size = new System.Drawing.Size(570, 25);
			this.txt_URLリンク2.TabIndex = 44;
			this.txt_URLリンク2.TabStop = false;
			this.txt_URLリンク2.Text = "";
			// 
			// txt_URLリンク1
			// 
			this.txt_URLリンク1.AutoSize = false;
			this.txt_URLリンク1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txt_URLリンク1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_URLリンク1.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_URLリンク1.Location = new System.Drawing.Point(10, 20);
			this.txt_URLリンク1.MaxLength = 500;
			this.txt_URLリンク1.Name = "txt_URLリンク1";
			this.txt_URLリンク1.Size = new System.Drawing.Size(570, 25);
			this.txt_URLリンク1.TabIndex = 40;
			this.txt_URLリンク1.TabStop = false;
			this.txt_URLリンク1.Text = "";
			// 
			// txt_URLリンク3
			// 
			this.txt_URLリンク3.AutoSize = false;
			this.txt_URLリンク3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txt_URLリンク3.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.txt_URLリンク3.Location = new System.Drawing.Point(10, 70);
			this.txt_URLリンク3.MaxLength = 500;
			this.txt_URLリンク3.Name = "txt_URLリンク3";
			this.txt_URLリンク3.Size = new System.Drawing.Size(570, 25);
			this.txt_URLリンク3.TabIndex = 48;
			this.txt_URLリンク3.TabStop = false;
			this.txt_URLリンク3.Text = "";
			// 
			// Form_記事設定
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(794, 575);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_記事設定";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " 記事設定";
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.ResumeLayout(false);

		}		

		#endregion

		


		private void listBox_登録済データ_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			object myitem = listBox_登録済データ.SelectedItem;
			// List items are "yyyy/MM/dd" strings, so they are parsed back into a date key;
			// SelectedItem is null when Items.Clear drops the selection.
			if(myitem != null) dispSelectData(DateTime.Parse(myitem.ToString()));
		}

		private void dateTimePicker_日付_ValueChanged(object sender, System.EventArgs e)
		{
			// Formatting and reparsing drops the time of day, so a picker at 14:30 looks up the
			// row stored at midnight of that day; when dispSelectData then sets the picker to that
			// midnight value, ValueChanged fires once more and finds the same row.
			dispSelectData(DateTime.Parse(dateTimePicker_日付.Value.ToString("yyyy/MM/dd")));
		}

		private void btn_削除_Click(object sender, System.EventArgs e)
		{
			string msg = "";

			// Nothing happens when no row exists for the picked date.
			DataSet_HP_DATA.M_インフォメーションRow myRow = dataSet_HP_DATA.M_インフォメーション.FindBy日付(DateTime.Parse(dateTimePicker_日付.Value.ToString("yyyy/MM/dd")));
			if(myRow != null)
			{
				msg = dateTimePicker_日付.Value.ToString("yyyy/MM/dd") + "分のデータを削除しますか？";
				// Button2 makes "No" the default answer.
				DialogResult res = MessageBox.Show(msg,"確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				Application.DoEvents();
				if(res == DialogResult.Yes)
				{
					// The second lookup uses the same key, so it finds the same row as myRow.
					dataSet_HP_DATA.M_インフォメーション.FindBy日付(DateTime.Parse(dateTimePicker_日付.Value.ToString("yyyy/MM/dd"))).Delete();
					dataSet_HP_DATA.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_FILE),XmlWriteMode.IgnoreSchema);
					dispEditClear();
					// Rebuilding the list reselects its newest entry, so the cleared fields are
					// refilled when any entry remains.
					dispHistoryData();
				}
			}
		}

		private void btn_保存_Click(object sender, System.EventArgs e)
		{
			string msg = "";
			string newImagePath = "";
			//必須項目のチェック
			if(txt_内容.Text == "" || txt_タイトル.Text == "")
			{
				msg = "必須項目を入力して下さい。";
				MessageBox.Show(msg,"確認",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				Application.DoEvents();
				return;
			}
			msg = dateTimePicker_日付.Value.ToString("yyyy/MM/dd") + "分のデータを保存しますか？";
			DialogResult res = MessageBox.Show(msg,"確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			Application.DoEvents();
			if(res == DialogResult.Yes)
			{
				// The date is the key, so saving on a date that already has a row updates it
				// instead of adding a second one.
				DataSet_HP_DATA.M_インフォメーションRow myRow = dataSet_HP_DATA.M_インフォメーション.FindBy日付(DateTime.Parse(dateTimePicker_日付.Value.ToString("yyyy/MM/dd")));
				if(myRow == null)
				{
					DataSet_HP_DATA.M_インフォメーションRow newRow = dataSet_HP_DATA.M_インフォメーション.NewM_インフォメーションRow();
					//入力された値を格納
					newRow.日付 = DateTime.Parse(dateTimePicker_日付.Value.ToString("yyyy/MM/dd"));
					newRow.タイトル = txt_タイトル.Text;
					newRow.内容	 = txt_内容.Text;
					// 記事日時 is set only here, so updates keep the original creation time.
					newRow.記事日時 = DateTime.Now;
					newRow.更新日時 = DateTime.Now;
					newRow.URLリンク1	= txt_URLリンク1.Text;
					newRow.URLリンク2	= txt_URLリンク2.Text;
					newRow.URLリンク3	= txt_URLリンク3.Text;
					string ImagePath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH));
					// Ensures the image folder exists before any copy into it.
					System.IO.Directory.CreateDirectory(ImagePath);
					newImagePath = "";
					if(txt_添付画像１.Text != "")
					{
						try
						{
							// Target is "./HP_DATA/IMAGE_SYSTEM/INFO_" + yyyyMMdd + "_1" + the
							// source extension; for example, "C:\pics\a.JPG" becomes
							// INFO_<yyyyMMdd>_1.JPG, and this relative path is what the row
							// stores.
							newImagePath = SYSTEM_IMAGE_DATA_PATH + "INFO_" + dateTimePicker_日付.Value.ToString("yyyyMMdd") + "_1" + System.IO.Path.GetExtension(txt_添付画像１.Text);
							// A reloaded row shows the stored path, so re-saving would copy the
							// file onto itself; that copy is skipped, since the throw it raises
							// would land in the catch and drop the image.
							if(System.IO.Path.GetFullPath(txt_添付画像１.Text) != System.IO.Path.GetFullPath(newImagePath))
							{
								// Overwrite is on, so a new image replaces the old one in the same
								// slot and date.
								System.IO.File.Copy(System.IO.Path.GetFullPath(txt_添付画像１.Text),System.IO.Path.GetFullPath(newImagePath),true);
							}
						}
						catch
						{
							//コピーできなかった画像は登録しない
							newImagePath = "";
						}
					}
					// On insert, a failed copy stores "", so the slot stays empty.
					newRow.画像1ファイル名	 = newImagePath;
					newImagePath = "";
					if(txt_添付画像２.Text != "")
					{
						try
						{
							newImagePath = SYSTEM_IMAGE_DATA_PATH + "INFO_" + dateTimePicker_日付.Value.ToString("yyyyMMdd") + "_2" + System.IO.Path.GetExtension(txt_添付画像２.Text);
							if(System.IO.Path.GetFullPath(txt_添付画像２.Text) != System.IO.Path.GetFullPath(newImagePath))
							{
								System.IO.File.Copy(System.IO.Path.GetFullPath(txt_添付画像２.Text),System.IO.Path.GetFullPath(newImagePath),true);
							}
						}
						catch
						{
							//コピーできなかった画像は登録しない
							newImagePath = "";
						}
					}
					newRow.画像2ファイル名	 = newImagePath;
					newImagePath = "";
					if(txt_添付画像３.Text != "")
					{
						try
						{
							newImagePath = SYSTEM_IMAGE_DATA_PATH + "INFO_" + dateTimePicker_日付.Value.ToString("yyyyMMdd") + "_3" + System.IO.Path.GetExtension(txt_添付画像３.Text);
							if(System.IO.Path.GetFullPath(txt_添付画像３.Text) != System.IO.Path.GetFullPath(newImagePath))
							{
								System.IO.File.Copy(System.IO.Path.GetFullPath(txt_添付画像３.Text),System.IO.Path.GetFullPath(newImagePath),true);
							}
						}
						catch
						{
							//コピーできなかった画像は登録しない
							newImagePath = "";
						}
					}
					newRow.画像3ファイル名	 = newImagePath;
					dataSet_HP_DATA.M_インフォメーション.AddM_インフォメーションRow(newRow);
				}
				else
				{
					//入力された値を格納
					myRow.日付 = DateTime.Parse(dateTimePicker_日付.Value.ToString("yyyy/MM/dd"));
					myRow.タイトル = txt_タイトル.Text;
					myRow.内容	 = txt_内容.Text;
					myRow.更新日時 = DateTime.Now;
					myRow.URLリンク1	= txt_URLリンク1.Text;
					myRow.URLリンク2	= txt_URLリンク2.Text;
					myRow.URLリンク3	= txt_URLリンク3.Text;
					// The update path copies images just like the insert path, but a failed copy
					// keeps the row's previous file name.
					string ImagePath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH));
					System.IO.Directory.CreateDirectory(ImagePath);
					newImagePath = "";
					if(txt_添付画像１.Text != "")
					{
						try
						{
							newImagePath = SYSTEM_IMAGE_DATA_PATH + "INFO_" + dateTimePicker_日付.Value.ToString("yyyyMMdd") + "_1" + System.IO.Path.GetExtension(txt_添付画像１.Text);
							if(System.IO.Path.GetFullPath(txt_添付画像１.Text) != System.IO.Path.GetFullPath(newImagePath))
							{
								System.IO.File.Copy(System.IO.Path.GetFullPath(txt_添付画像１.Text),System.IO.Path.GetFullPath(newImagePath),true);
							}
						}
						catch
						{
							//コピーできなかった画像は変えない
							newImagePath = myRow.画像1ファイル名;
						}
					}
					// An empty text box stores "", so clearing a field and saving empties that
					// slot; the file on disk is left alone.
					myRow.画像1ファイル名	 = newImagePath;
					newImagePath = "";
					if(txt_添付画像２.Text != "")
					{
						try
						{
							newImagePath = SYSTEM_IMAGE_DATA_PATH + "INFO_" + dateTimePicker_日付.Value.ToString("yyyyMMdd") + "_2" + System.IO.Path.GetExtension(txt_添付画像２.Text);
							if(System.IO.Path.GetFullPath(txt_添付画像２.Text) != System.IO.Path.GetFullPath(newImagePath))
							{
								System.IO.File.Copy(System.IO.Path.GetFullPath(txt_添付画像２.Text),System.IO.Path.GetFullPath(newImagePath),true);
							}
						}
						catch
						{
							//コピーできなかった画像は変えない
							newImagePath = myRow.画像2ファイル名;
						}
					}
					myRow.画像2ファイル名	 = newImagePath;
					newImagePath = "";
					if(txt_添付画像３.Text != "")
					{
						try
						{
							newImagePath = SYSTEM_IMAGE_DATA_PATH + "INFO_" + dateTimePicker_日付.Value.ToString("yyyyMMdd") + "_3" + System.IO.Path.GetExtension(txt_添付画像３.Text);
							if(System.IO.Path.GetFullPath(txt_添付画像３.Text) != System.IO.Path.GetFullPath(newImagePath))
							{
								System.IO.File.Copy(System.IO.Path.GetFullPath(txt_添付画像３.Text),System.IO.Path.GetFullPath(newImagePath),true);
							}
						}
						catch
						{
							//コピーできなかった画像は変えない
							newImagePath = myRow.画像3ファイル名;
						}
					}
					myRow.画像3ファイル名	 = newImagePath;
				}
				Application.DoEvents();
				// The whole data set, with the added or changed row, is written back without a
				// schema.
				dataSet_HP_DATA.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_FILE),XmlWriteMode.IgnoreSchema);
				// The rebuilt list selects the newest entry, which may not be the row just saved.
				dispHistoryData();
			}
		}
		
		// 入力エリアの表示を初期化します。
		private void dispEditClear()
		{
			// The date picker is left as it is, so a later save targets the same date.
			txt_タイトル.Text="";
			txt_内容.Text="";
			txt_添付画像１.Text="";
			txt_添付画像２.Text="";
			txt_添付画像３.Text="";
			txt_URLリンク1.Text="";
			txt_URLリンク2.Text="";
			txt_URLリンク3.Text="";
		}

		//一覧で選択されたデータを表示エリアに表示します。
		private void dispSelectData(DateTime selDate)
		{
			DataSet_HP_DATA.M_インフォメーションRow myRow = dataSet_HP_DATA.M_インフォメーション.FindBy日付(selDate);
			if(myRow != null)
			{
				// Setting the picker re-enters dateTimePicker_日付_ValueChanged, which repeats this
				// lookup for the same date.
				dateTimePicker_日付.Value  = myRow.日付;
				txt_タイトル.Text = myRow.タイトル;
				txt_内容.Text	  = myRow.内容;
				txt_URLリンク1.Text	  = myRow.URLリンク1;
				txt_URLリンク2.Text	  = myRow.URLリンク2;
				txt_URLリンク3.Text	  = myRow.URLリンク3;
				txt_添付画像１.Text	  = myRow.画像1ファイル名;
				txt_添付画像２.Text	  = myRow.画像2ファイル名;
				txt_添付画像３.Text	  = myRow.画像3ファイル名;
			}else{
				dispEditClear();
			}
		}

		//データの読み込みを行います。
		private void dataLoad()
		{
			dateTimePicker_日付.Value = DateTime.Now;	//日付フィルターを本日に設定
			// Clearing first makes ReadXml load fresh rows rather than merge into leftovers.
			dataSet_HP_DATA.Clear();
			//ディレクトリの生成
			string KDataPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_FILE));
			// Creates HP_DATA so that both the read and the first-time write have a folder.
			System.IO.Directory.CreateDirectory(KDataPath);
			//設定されたファイルが存在すれば読み込みを行う。
			if(System.IO.File.Exists(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_FILE)))
			{
				// The file holds no schema; the typed data set's own tables give the column types.
				dataSet_HP_DATA.ReadXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_FILE),XmlReadMode.Auto);
			}else{
				// On first run this writes a file containing the empty tables.
				dataSet_HP_DATA.WriteXml(System.IO.Path.GetFullPath(SYSTEM_HP_DATA_FILE),XmlWriteMode.IgnoreSchema);
			}
			dispHistoryData();
		}

		//一覧に履歴を表示します。
		private void dispHistoryData()
		{
			listBox_登録済データ.Items.Clear();
			string DateFilter = "";
			DataSet_HP_DATA.M_インフォメーションDataTable srcTable = dataSet_HP_DATA.M_インフォメーション;
		
			// Keeps rows dated on or after the same calendar day one year back from now; older
			// rows are not listed but stay in the file and survive every rewrite.
			DateFilter = "日付 >= " + "'" + DateTime.Now.AddYears(-1).ToString("yyyy/MM/dd") + "'";

			// Newest first, so Items[0] is the most recent article.
			DataRow[] rows = srcTable.Select(DateFilter,"日付 DESC");
			foreach(DataRow myRow in rows)
			{
				listBox_登録済データ.Items.Add(DateTime.Parse(myRow["日付"].ToString()).ToString("yyyy/MM/dd"));
			}
			if(listBox_登録済データ.Items.Count > 0)
			{
				// After Items.Clear the index is -1, so this selection fires SelectedIndexChanged,
				// which already loads the row; the next line loads it again.
				listBox_登録済データ.SelectedItem = listBox_登録済データ.Items[0];
				dispSelectData(DateTime.Parse(listBox_登録済データ.Items[0].ToString()));
			}else{
				dispEditClear();
			}
		}

		private void btn_参照_添付画像１_Click(object sender, System.EventArgs e)
		{
			// All three slots share one dialog; RestoreDirectory puts the current directory back,
			// and the relative data paths depend on it.
			if(this.openFileDialog.ShowDialog() == DialogResult.OK && this.openFileDialog.FileName != "")
			{
				txt_添付画像１.Text = this.openFileDialog.FileName;
			}		
		}

		private void btn_参照_添付画像２_Click(object sender, System.EventArgs e)
		{
			if(this.openFileDialog.ShowDialog() == DialogResult.OK && this.openFileDialog.FileName != "")
			{
				txt_添付画像２.Text = this.openFileDialog.FileName;
			}		
		}

		private void btn_参照_添付画像３_Click(object sender, System.EventArgs e)
		{
			if(this.openFileDialog.ShowDialog() == DialogResult.OK && this.openFileDialog.FileName != "")
			{
				txt_添付画像３.Text = this.openFileDialog.FileName;
			}		
		}


		private void btn_プレビュー_添付画像１_Click(object sender, System.EventArgs e)
		{
			if(txt_添付画像１.Text != "" && File.Exists(System.IO.Path.GetFullPath(txt_添付画像１.Text)))
			{
				// Opens the file with its shell-associated program.
				Process.Start(System.IO.Path.GetFullPath(txt_添付画像１.Text));
			}else{
				MessageBox.Show("画像ファイルが存在しません","エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// Clearing the missing path means the next save stores an empty slot for this
				// image.
				txt_添付画像１.Text = "";
			}		
		}

		private void btn_プレビュー_添付画像２_Click(object sender, System.EventArgs e)
		{
			if(txt_添付画像２.Text != "" && File.Exists(System.IO.Path.GetFullPath(txt_添付画像２.Text)))
			{
				// Same as slot 1: the file opens in its associated program.
				Process.Start(System.IO.Path.GetFullPath(txt_添付画像２.Text));
			}else{
				MessageBox.Show("画像ファイルが存在しません","エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// As in slot 1, the cleared path empties this slot on the next save.
				txt_添付画像２.Text = "";
			}		
		}

		private void btn_プレビュー_添付画像３_Click(object sender, System.EventArgs e)
		{
			if(txt_添付画像３.Text != "" && File.Exists(System.IO.Path.GetFullPath(txt_添付画像３.Text)))
			{
				// Same as slot 1, for the third image.
				Process.Start(System.IO.Path.GetFullPath(txt_添付画像３.Text));
			}else{
				MessageBox.Show("画像ファイルが存在しません","エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				// As in slot 1, the cleared path empties this slot on the next save.
				txt_添付画像３.Text = "";
			}		
		}

	}
}
