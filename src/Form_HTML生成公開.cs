/*
 * Builds a small web site from locally stored XML data with NVelocity templates, lets the user
 * preview it, and then uploads it by FTP. The constructor loads the article and settings DataSets,
 * and a one-shot timer initializes Velocity and only then enables the generate button. Generation
 * clears the output folders, renders the article list, one page per article, the RSS feed and a
 * list of generated files into HP_HTML_OUTPUT, then copies images and output into HP_HTML and
 * enables preview. Preview enables publish, which connects, uploads the output files and then the
 * image files, and closes the connection. The ArrayList fields carry rows into template contexts,
 * and FtpClient and CurrentDirectory carry the connection from ftpConnect into ftpCopy.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;

using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Xml.XPath;
using NVelocity;
using NVelocity.Runtime;
using NVelocity.Context;
using NVelocity.App;
using NVelocity.Exception;
using System.Windows.Forms;

using System.Net;
using TKFP.Net;
using TKFP.IO;

namespace Lanrivo.WinUI
{
	/// <summary>
	/// Form_HTML生成公開 の概要の説明です
	/// </summary>
	public class Form_HTML生成公開 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btn_HTML生成;
		private System.Windows.Forms.Button btn_HTMLプレビュー;
		private System.Windows.Forms.Button btn_HTML公開;
		private System.Windows.Forms.RichTextBox richTextBox_メッセージ;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Article rows, filled from HPDATA.XML by dataLoad; every generator reads its M_インフォメーション
		/// table.
		/// </summary>
		private DataSet_HP_DATA dataSet_HP_DATA;
		/// <summary>
		/// Fires once, 500 ms after creation; timer_Tick turns it off on its first tick.
		/// </summary>
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		//出力用
		ArrayList OutputData_HTMLLIST = new ArrayList();
		/// <summary>
		/// Display entries rebuilt by exportData on each call; the same instance is put into each
		/// context, so its contents are only valid until the next clear.
		/// </summary>
		ArrayList OutputData_Info = new ArrayList();
		/// <summary>
		/// RSS entries rebuilt by exportData's second loop, with tag-stripped, truncated bodies and
		/// absolute page URLs.
		/// </summary>
		ArrayList OutputData_InfoRss = new ArrayList();

		// ホームページ関連
		private DataSet_HP_CONFIG dataSet_HP_CONFIG;
		/// <summary>
		/// All paths are relative, so Path.GetFullPath resolves them against the process's current
		/// directory.
		/// </summary>
		private const string SYSTEM_HP_DATA_FILE = @"./HP_DATA/HPDATA.XML";
		private const string SYSTEM_HP_CONFIG_FILE = @"./HP_DATA/HPCONFIG.XML";
		private const string SYSTEM_IMAGE_DATA_PATH = @"./HP_DATA/IMAGE_SYSTEM/";
		private const string HTML_TEMPLATE_DATA_PATH = @"./HP_HTML_TEMPLATE/";
		/// <summary>
		/// Staging folder that generation writes into and ftpCopy uploads from.
		/// </summary>
		private const string HTML_OUTPUT_DATA_PATH = @"./HP_HTML_OUTPUT/";
		/// <summary>
		/// Local copy of the staged site used by the preview button.
		/// </summary>
		private const string HTML_DATA_PATH = @"./HP_HTML/";
		/// <summary>
		/// Prefix written into generated pages for image references, so pages point at the
		/// IMAGE_SYSTEM folder next to them.
		/// </summary>
		private const string HTML_IMAGE_DATA_PATH = @"./IMAGE_SYSTEM/";
		/// <summary>
		/// Null while not connected; ftpConnect reuses a non-null client instead of connecting
		/// again.
		/// </summary>
		private FtpClient FtpClient;
		/// <summary>
		/// Remote target folder; set by ftpConnect on success and moved to the IMAGE_SYSTEM
		/// subfolder partway through ftpCopy.
		/// </summary>
		private TKFP.IO.DirectoryInfo CurrentDirectory;

		/// <summary>
		/// dataLoad must follow InitializeComponent because the DataSets it fills are created
		/// there.
		/// </summary>
		public Form_HTML生成公開()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			//データロード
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
		/// <summary>
		/// Disabling the timer first makes this body run only once; Velocity.Init runs here, after
		/// the form is shown, and the generate button starts disabled so no template is merged
		/// before this point.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			timer.Enabled = false;

			//画面のインデックスウエイトをかける
			System.Windows.Forms.Application.DoEvents();

			//velocityの初期化処理
			Velocity.Init();

			//初期化
			richTextBox_メッセージ.Text = "";

			//生成ボタンを押せるようにする
			btn_HTML生成.Enabled = true;
		}

		/// <summary>
		/// Releases any connection still open when the window closes, for example after a publish
		/// that failed before ftpCopy's own close.
		/// </summary>
		private void Form_Closed(object sender, System.EventArgs e)
		{
			//ＦＴＰ切断
			if(FtpClient!=null)
			{
				FtpClient.Close();
				FtpClient=null;
			}
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_HTML生成公開));
			this.btn_HTML生成 = new System.Windows.Forms.Button();
			this.dataSet_HP_DATA = new Lanrivo.WinUI.DataSet_HP_DATA();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.btn_HTMLプレビュー = new System.Windows.Forms.Button();
			this.btn_HTML公開 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.richTextBox_メッセージ = new System.Windows.Forms.RichTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.dataSet_HP_CONFIG = new Lanrivo.WinUI.DataSet_HP_CONFIG();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).BeginInit();
			this.SuspendLayout();
			// 
			// btn_HTML生成
			// 
			this.btn_HTML生成.Enabled = false;
			this.btn_HTML生成.Location = new System.Drawing.Point(5, 5);
			this.btn_HTML生成.Name = "btn_HTML生成";
			this.btn_HTML生成.Size = new System.Drawing.Size(125, 30);
			this.btn_HTML生成.TabIndex = 0;
			this.btn_HTML生成.Text = "HTML自動生成";
			this.btn_HTML生成.Click += new System.EventHandler(this.btn_HTML生成_Click);
			// 
			// dataSet_HP_DATA
			// 
			this.dataSet_HP_DATA.DataSetName = "DataSet_HP_DATA";
			this.dataSet_HP_DATA.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 500;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// btn_HTMLプレビュー
			// 
			this.btn_HTMLプレビュー.Enabled = false;
			this.btn_HTMLプレビュー.Location = new System.Drawing.Point(160, 5);
			this.btn_HTMLプレビュー.Name = "btn_HTMLプレビュー";
			this.btn_HTMLプレビュー.Size = new System.Drawing.Size(125, 30);
			this.btn_HTMLプレビュー.TabIndex = 5;
			this.btn_HTMLプレビュー.Text = "生成HTMLプレビュー";
			this.btn_HTMLプレビュー.Click += new System.EventHandler(this.btn_HTMLプレビュー_Click);
			// 
			// btn_HTML公開
			// 
			this.btn_HTML公開.Enabled = false;
			this.btn_HTML公開.Location = new System.Drawing.Point(315, 5);
			this.btn_HTML公開.Name = "btn_HTML公開";
			this.btn_HTML公開.Size = new System.Drawing.Size(125, 30);
			this.btn_HTML公開.TabIndex = 6;
			this.btn_HTML公開.Text = "ホームページの更新";
			this.btn_HTML公開.Click += new System.EventHandler(this.btn_HTML公開_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(135, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(20, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "→";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(290, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(20, 23);
			this.label2.TabIndex = 8;
			this.label2.Text = "→";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// richTextBox_メッセージ
			// 
			this.richTextBox_メッセージ.DetectUrls = false;
			this.richTextBox_メッセージ.Location = new System.Drawing.Point(5, 65);
			this.richTextBox_メッセージ.Name = "richTextBox_メッセージ";
			this.richTextBox_メッセージ.ReadOnly = true;
			this.richTextBox_メッセージ.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.richTextBox_メッセージ.Size = new System.Drawing.Size(435, 195);
			this.richTextBox_メッセージ.TabIndex = 25;
			this.richTextBox_メッセージ.Text = "初期化中・・・・・";
			this.richTextBox_メッセージ.WordWrap = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(5, 45);
			this.label3.Name = "label3";
			this.label3.TabIndex = 26;
			this.label3.Text = "処理状況";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dataSet_HP_CONFIG
			// 
			this.dataSet_HP_CONFIG.DataSetName = "DataSet_HP_CONFIG";
			this.dataSet_HP_CONFIG.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// Form_HTML生成公開
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(444, 270);
			this.Controls.Add(this.richTextBox_メッセージ);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_HTML公開);
			this.Controls.Add(this.btn_HTMLプレビュー);
			this.Controls.Add(this.btn_HTML生成);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_HTML生成公開";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " HTML生成＆FTP転送";
			this.Closed += new System.EventHandler(this.Form_Closed);
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_DATA)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSet_HP_CONFIG)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs the generation steps in a fixed order: createHtmlList must run after
		/// createInfoSubject and createInfoRss because it renders the records they add, and
		/// copyHtml must run last because it copies the finished output folder.
		/// </summary>
		private void btn_HTML生成_Click(object sender, System.EventArgs e)
		{
			try
			{
				// All steps read row 0 of the settings table, so zero rows, or more than one,
				// stops here with an error dialog.
				if(dataSet_HP_CONFIG.M_環境設定.Rows.Count != 1)
				{
					string msg = "";
					msg = "テンプレート設定が設定されていません" + Environment.NewLine;
					msg += "[ファイル]→[テンプレート設定]にて設定して下さい";
					MessageBox.Show(msg , "設定エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);				
					return;
				}
		
				//リストをクリアする
				OutputData_HTMLLIST.Clear();
				// Clearing here keeps repeated clicks from accumulating records from earlier runs
				// in the generated file list.
				OutputData_Info.Clear();
		
				//メッセージ
				dispMessage("****** HTML自動生成処理開始 ******");
				System.Windows.Forms.Application.DoEvents();

				//フォルダの作成と削除
				dispMessage("出力フォルダの初期化");
				// Both folders are deleted recursively so files from earlier runs, such as pages
				// for articles now older than one year, do not survive; createOutputFolder
				// recreates HP_HTML_OUTPUT.
				if(Directory.Exists(Path.GetFullPath(HTML_OUTPUT_DATA_PATH)) == true)
				{
					Directory.Delete(Path.GetFullPath(HTML_OUTPUT_DATA_PATH) , true);
				}
				if(Directory.Exists(Path.GetFullPath(HTML_DATA_PATH)) == true)
				{
					Directory.Delete(Path.GetFullPath(HTML_DATA_PATH) , true);
				}

				//記事一覧fileの作成
				dispMessage("記事一覧の生成中");
				// Each step's DoEvents lets the log box repaint between steps of this otherwise
				// synchronous handler.
				createInfoSubject();
				System.Windows.Forms.Application.DoEvents();

				//記事内容fileの作成
				dispMessage("記事内容の生成中");
				createInfoBody();
				System.Windows.Forms.Application.DoEvents();

				//記事RSSfileの作成
				dispMessage("記事RSSの生成中");
				createInfoRss();
				System.Windows.Forms.Application.DoEvents();

				//生成したファイル一覧のfileの作成
				dispMessage("生成HTMLリストの生成中");
				createHtmlList();
				System.Windows.Forms.Application.DoEvents();

				//完了メッセージ
				dispMessage("****** HTML自動生成処理完了 ******");
				System.Windows.Forms.Application.DoEvents();

				//フォルダのコピー
				copyHtml();

				//プレビューボタンを押せるようにする
				btn_HTMLプレビュー.Enabled = true;
			}
			catch(Exception ex)
			{
				//メッセージ
				dispMessage("※エラー発生 [" + ex.Message + "]");
				// Any exception skips the remaining steps, so the preview button stays as it was.
				MessageBox.Show("その他のエラーが発生しました [" + ex.Message + "]","エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens HP_HTML/HTMLLIST.html with the shell's default handler; the publish button is
		/// enabled whether or not the file could be opened.
		/// </summary>
		private void btn_HTMLプレビュー_Click(object sender, System.EventArgs e)
		{
			//プレビュー
			if(System.IO.File.Exists("./HP_HTML/HTMLLIST.html")==true)
			{
				try
				{
					//画面のインデックスウエイトをかける
					System.Windows.Forms.Application.DoEvents();
					System.Diagnostics.Process.Start("./HP_HTML/HTMLLIST.html");
					//画面のインデックスウエイトをかける
					System.Windows.Forms.Application.DoEvents();
				}
				catch
				{
					//メッセージ
					dispMessage("HTMLプレビューができません");
				}

				//メッセージ
				dispMessage("HTMLプレビュー完了");
			}
			else
			{
				//メッセージ
				dispMessage("HTMLプレビューができません");
			}

			//ホームページ更新ボタンを押せるようにする
			btn_HTML公開.Enabled = true;
		}

		/// <summary>
		/// Runs the upload after confirmation; the default button is No, so pressing Enter cancels.
		/// </summary>
		private void btn_HTML公開_Click(object sender, System.EventArgs e)
		{
			//確認メッセージ
			DialogResult msgResult = MessageBox.Show("ホームページを更新しますか？","確認",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			//画面のインデックスウエイトをかける
			System.Windows.Forms.Application.DoEvents();

			// Any answer other than Yes leaves the buttons and the connection untouched.
			if (msgResult == DialogResult.Yes)
			{
				//ボタンを押せなくする
				btn_HTML生成.Enabled = false;
				// The buttons are disabled during the transfer because ftpCopy calls DoEvents,
				// which would otherwise let clicks start another run.
				btn_HTMLプレビュー.Enabled = false;
				btn_HTML公開.Enabled = false;

				try
				{
					//メッセージ
					dispMessage("****** FTP接続開始 ******");

					//ＦＴＰ接続
					if(ftpConnect())
					{
						//メッセージ
						dispMessage("****** FTP接続成功 ******");

						//メッセージ
						dispMessage("****** FTP転送開始 ******");

						//ＦＴＰコピー
						ftpCopy();

						//メッセージ
						dispMessage("****** FTP転送完了 ******");

						//完了メッセージ
						MessageBox.Show("ホームページの更新が完了しました" , "確認",
							MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						// ftpConnect returns false both for a failed connect and for a settings
						// table without exactly one row; this message covers both.
						string msg = "";
						msg = "FTP接続に失敗しました" + Environment.NewLine;
						msg += "[ファイル]→[環境設定]にてFTP設定を確認して下さい";
						MessageBox.Show(msg , "エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);					
					
						//メッセージ
						dispMessage("****** FTP接続失敗 ******");
					}
				}
				catch(Exception ex)
				{
					//開放 (次の転送で接続し直す)
					if(this.FtpClient!=null)
					{
						// Dropping the client makes the next ftpConnect build a new connection
						// instead of returning early with the failed one.
						this.FtpClient.Close();
						this.FtpClient = null;
					}
					//メッセージ
					dispMessage("※エラー発生 [" + ex.Message + "]");
					//エラー
					MessageBox.Show("FTP処理中にエラーが発生しました [" + ex.Message + "]" , "エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}

				//ボタンを押せるようにする
				btn_HTML生成.Enabled = true;
				// All three buttons are re-enabled after success, failure or a caught exception.
				btn_HTMLプレビュー.Enabled = true;
				btn_HTML公開.Enabled = true;
			}
		}
		/// <summary>
		/// Renders the article list page from the exportData context into
		/// &lt;OUT_HTML_INFO_SUBJECT&gt;.html and records the result for the generated-file list;
		/// the step is skipped silently if the output folder cannot be created.
		/// </summary>
		private void createInfoSubject()
		{
			//フォルダのチェック
			if(createOutputFolder()==true)
			{
				//**********************************************************************
				//**********************************************************************
				//***   記事一覧
				//**********************************************************************
				//**********************************************************************

				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				//生成リストに表示用に追加してく
				CreateHtml obj_CreateHtml = new CreateHtml();
				obj_CreateHtml.Name = "記事一覧";
				// The recorded Url is relative to the output folder, matching where outputData
				// writes the file.
				obj_CreateHtml.Url = dataRow_HomePageConfig.OUT_HTML_INFO_SUBJECT + ".html";
				obj_CreateHtml.StartDateTime = DateTime.Now;

				//テンプレートファイル名
				string inputFilename = HTML_TEMPLATE_DATA_PATH + dataRow_HomePageConfig.TEMPLATE_HTML_INFO_SUBJECT;

				//生成ファイル名
				string outputFilename = HTML_OUTPUT_DATA_PATH + dataRow_HomePageConfig.OUT_HTML_INFO_SUBJECT + ".html";

				//************************************************
				//記事一覧の生成を実行
				string resMessage = outputData(inputFilename , outputFilename , exportData());
				//************************************************

				obj_CreateHtml.Message = resMessage;
				obj_CreateHtml.EndDateTime = DateTime.Now;
				// Message holds outputData's status text, so a failed template still appears in
				// the list with its reason.
				OutputData_HTMLLIST.Add(obj_CreateHtml);

			}
		}
		/// <summary>
		/// Writes one page per article dated within one year before now, newest first; each file is
		/// named OUT_HTML_INFO_BODY plus the date as yyyyMMdd, so articles sharing a date map to
		/// the same file and only the last one processed in the loop remains.
		/// </summary>
		private void createInfoBody()
		{
			//フォルダのチェック
			if(createOutputFolder()==true)
			{

				//**********************************************************************
				//**********************************************************************
				//***   記事内容
				//**********************************************************************
				//**********************************************************************
				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				//インフォメーションのデータをセットする
				DataSet_HP_DATA.M_インフォメーションDataTable dataTable_HomePageInfomation
					= dataSet_HP_DATA.M_インフォメーション;

				//インフォメーションをループさせる
				System.Data.DataRow[] detailrows = dataTable_HomePageInfomation.Select("日付 >= '" + System.DateTime.Now.AddYears(-1).ToString("yyyy/MM/dd") + "'", "日付 DESC");

				//データのループ
				foreach (System.Data.DataRow drDetail in detailrows)
				{
					//リストをクリアする
					OutputData_Info.Clear();

					//************************************************
					// 記事内容
					//************************************************
					// Context
					VelocityContext informationContext = new VelocityContext();
					// The context keys match the Infomation properties that exportData fills, so
					// list and body templates can use the same variable names.
					informationContext.Put("TopPageUrl" , dataRow_HomePageConfig.HTML_TOPPAGE_URL);
					informationContext.Put("Rss_Title" , dataRow_HomePageConfig.HTML_RSS_TITLE);
					informationContext.Put("Rss_Description" , dataRow_HomePageConfig.HTML_RSS_DESCRIPTION);
					informationContext.Put("Rss_Url" , dataRow_HomePageConfig.OUT_HTML_INFO_RSS + ".xml");
					informationContext.Put("Date" , DateTime.Parse(drDetail["日付"].ToString()));
					informationContext.Put("CreateDateTime" , DateTime.Parse(drDetail["記事日時"].ToString()));
					informationContext.Put("EditDateTime" , DateTime.Parse(drDetail["更新日時"].ToString()));
					// Angle brackets are escaped before CRLF becomes <BR>, so the inserted tag is
					// not itself escaped: "a<b" plus CRLF plus "c" becomes "a&lt;b<BR>c".
					informationContext.Put("Subject" , drDetail["タイトル"].ToString().Replace("<","&lt;").Replace(">","&gt;").Replace("\r\n","<BR>"));
					informationContext.Put("Body" , drDetail["内容"].ToString().Replace("<","&lt;").Replace(">","&gt;").Replace("\r\n","<BR>"));
					informationContext.Put("InfoPageUrl" , dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyyMMdd") + ".html");
					// Empty defaults ensure every image and navigation key exists in the context
					// even when the article has no value for it.
					informationContext.Put("Image1" , "");
					informationContext.Put("Image2" , "");
					informationContext.Put("Image3" , "");
					informationContext.Put("LinkPageUrl1" , drDetail["URLリンク1"].ToString());
					informationContext.Put("LinkPageUrl2" , drDetail["URLリンク2"].ToString());
					informationContext.Put("LinkPageUrl3" , drDetail["URLリンク3"].ToString());
					informationContext.Put("PrevInfoPageUrl" , "");
					informationContext.Put("NextInfoPageUrl" , "");

					//画像の貼り付け
					if (Path.GetFileName(drDetail["画像1ファイル名"].ToString()) != "")
					{
						// Only the file name is kept and prefixed, so "C:\pics\a.jpg" becomes
						// "./IMAGE_SYSTEM/a.jpg" whatever folder the image was picked from.
						informationContext.Put("Image1" , HTML_IMAGE_DATA_PATH + Path.GetFileName(drDetail["画像1ファイル名"].ToString()));
					}		
					if (Path.GetFileName(drDetail["画像2ファイル名"].ToString()) != "")
					{
						informationContext.Put("Image2" , HTML_IMAGE_DATA_PATH + Path.GetFileName(drDetail["画像2ファイル名"].ToString()));
					}		
					if (Path.GetFileName(drDetail["画像3ファイル名"].ToString()) != "")
					{
						informationContext.Put("Image3" , HTML_IMAGE_DATA_PATH + Path.GetFileName(drDetail["画像3ファイル名"].ToString()));
					}
	
					//########## 前の記事 START ##########
					System.Data.DataRow[] detailrows_Prev = dataTable_HomePageInfomation.Select("日付 < '" + System.DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyy/MM/dd") + "'", "日付 DESC");
					// The newest article dated strictly before this one; the search covers the
					// whole table, not only the one-year window used for the loop.
					if (detailrows_Prev.Length > 0)
					{
						informationContext.Put("PrevInfoPageUrl" , dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(detailrows_Prev[0]["日付"].ToString()).ToString("yyyyMMdd") + ".html");
					}
					//########## 前の記事 END ##########
					
			
					//########## 次の記事 START ##########
					System.Data.DataRow[] detailrows_Next = dataTable_HomePageInfomation.Select("日付 > '" + System.DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyy/MM/dd") + "'", "日付 ASC");
					// The oldest article dated strictly after this one, found by sorting ascending
					// and taking the first row.
					if (detailrows_Next.Length > 0)
					{
						informationContext.Put("NextInfoPageUrl" , dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(detailrows_Next[0]["日付"].ToString()).ToString("yyyyMMdd") + ".html");
					}
					//########## 次の記事 END ##########
					
					//テンプレートファイル名
					string inputFilename = HTML_TEMPLATE_DATA_PATH + dataRow_HomePageConfig.TEMPLATE_HTML_INFO_BODY;
					//生成ファイル名
					string outputFilename = HTML_OUTPUT_DATA_PATH + dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyyMMdd") + ".html";

					//************************************************
					//記事内容の生成を実行
					string resMessage = outputData(inputFilename , outputFilename , informationContext);
					//************************************************
				}
			}
		}
		/// <summary>
		/// Renders the RSS template into &lt;OUT_HTML_INFO_RSS&gt;.xml with a fresh exportData
		/// context, whose OutputData_InfoRss entries carry absolute URLs.
		/// </summary>
		private void createInfoRss()
		{
			//フォルダのチェック
			if(createOutputFolder()==true)
			{
				//**********************************************************************
				//**********************************************************************
				//***   記事RSS
				//**********************************************************************
				//**********************************************************************
				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				//生成リストに表示用に追加してく
				CreateHtml obj_CreateHtml = new CreateHtml();
				obj_CreateHtml.Name = "記事RSS";
				obj_CreateHtml.Url = dataRow_HomePageConfig.OUT_HTML_INFO_RSS + ".xml";
				obj_CreateHtml.StartDateTime = DateTime.Now;

				//テンプレートファイル名
				string inputFilename = HTML_TEMPLATE_DATA_PATH + dataRow_HomePageConfig.TEMPLATE_HTML_INFO_RSS;

				//生成ファイル名
				string outputFilename = HTML_OUTPUT_DATA_PATH + dataRow_HomePageConfig.OUT_HTML_INFO_RSS + ".xml";

				//************************************************
				//記事RSSの生成を実行
				string resMessage = outputData(inputFilename , outputFilename , exportData());
				//************************************************

				obj_CreateHtml.Message = resMessage;
				obj_CreateHtml.EndDateTime = DateTime.Now;
				OutputData_HTMLLIST.Add(obj_CreateHtml);

			}
		}
		/// <summary>
		/// Renders HTMLLIST.html from the records added by createInfoSubject and createInfoRss; the
		/// per-article pages and this list itself are not among them.
		/// </summary>
		private void createHtmlList()
		{
			//フォルダのチェック
			if(createOutputFolder()==true)
			{
				//生成ファイル一覧ファイル名の設定------------------------------------
				VelocityContext outputCtx = new VelocityContext();
				// The list is passed by reference, so it must already be complete when this method
				// runs.
				outputCtx.Put("OutputData_HtmlList" , OutputData_HTMLLIST);

				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				//テンプレートファイル名
				string inputFilename = HTML_TEMPLATE_DATA_PATH + @"HTMLLIST.html";

				//生成ファイル名
				string outputFilename = HTML_OUTPUT_DATA_PATH + @"HTMLLIST.html";

				//************************************************
				//生成HTMLリストの生成を実行
				string resMessage = outputData(inputFilename , outputFilename , outputCtx);
				//************************************************
			}
		}
		
		/// <summary>
		/// Returns true when the output folder exists or was created; any exception is swallowed
		/// and yields false, and every caller then skips its step without a message.
		/// </summary>
		private bool createOutputFolder()
		{
			bool rtn = false;
			//出力ファイルのフルパス
			string filename = Path.GetDirectoryName(HTML_OUTPUT_DATA_PATH);
			try
			{
				//出力ファイルのフォルダがあるかを確認 そして必要に応じて作成
				Directory.CreateDirectory(filename);
				rtn = true;
			}
			catch
			{
				//なにもしない
			}
			return rtn;
		}

		/// <summary>
		/// 記事内容のデータを取得してメモリに保存する
		/// </summary>
		private VelocityContext exportData()
		{
			// Without exactly one settings row, the returned context is empty and the shared lists
			// are left unchanged.
			VelocityContext outputCtx = new VelocityContext();
			if(dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				//リストをクリアする
				OutputData_Info.Clear();
				// Both shared lists are refilled on each call, so a context returned earlier sees
				// the new contents; each caller merges its context immediately, before the next
				// call.
				OutputData_InfoRss.Clear();
				//Info Context
				outputCtx.Put("TopPageUrl" , dataRow_HomePageConfig.HTML_TOPPAGE_URL);
				outputCtx.Put("Rss_Title" , dataRow_HomePageConfig.HTML_RSS_TITLE);
				outputCtx.Put("Rss_Description" , dataRow_HomePageConfig.HTML_RSS_DESCRIPTION);
				outputCtx.Put("Rss_Url" , dataRow_HomePageConfig.OUT_HTML_INFO_RSS + ".xml");

				//インフォメーションのデータをセットする
				DataSet_HP_DATA.M_インフォメーションDataTable dataTable_HomePageInfomation
					= dataSet_HP_DATA.M_インフォメーション;

				//インフォメーションをループさせる
				System.Data.DataRow[] detailrows = dataTable_HomePageInfomation.Select("日付 >= '" + System.DateTime.Now.AddYears(-1).ToString("yyyy/MM/dd") + "'", "日付 DESC");

				//データのループ
				foreach (System.Data.DataRow drDetail in detailrows)                
					{
					// Display entry built with the same rules as createInfoBody's context, so the
					// list and body pages agree on URLs, escaping and navigation links.
					Infomation obj_Info = new Infomation();
					obj_Info.Date = DateTime.Parse(drDetail["日付"].ToString());
					obj_Info.CreateDateTime = DateTime.Parse(drDetail["記事日時"].ToString());
					obj_Info.EditDateTime = DateTime.Parse(drDetail["更新日時"].ToString());
					obj_Info.Subject = drDetail["タイトル"].ToString().Replace("<","&lt;").Replace(">","&gt;").Replace("\r\n","<BR>");
					obj_Info.Body = drDetail["内容"].ToString().Replace("<","&lt;").Replace(">","&gt;").Replace("\r\n","<BR>");
					obj_Info.InfoPageUrl = dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyyMMdd") + ".html";
					obj_Info.Image1 = "";
					obj_Info.Image2 = "";
					obj_Info.Image3 = "";
					obj_Info.LinkPageUrl1 = drDetail["URLリンク1"].ToString();
					obj_Info.LinkPageUrl2 = drDetail["URLリンク2"].ToString();
					obj_Info.LinkPageUrl3 = drDetail["URLリンク3"].ToString();
					obj_Info.PrevInfoPageUrl = "";
					obj_Info.NextInfoPageUrl = "";

					//画像の貼り付け
					if (Path.GetFileName(drDetail["画像1ファイル名"].ToString()) != "")
					{
						obj_Info.Image1 = HTML_IMAGE_DATA_PATH + Path.GetFileName(drDetail["画像1ファイル名"].ToString());
					}		
					if (Path.GetFileName(drDetail["画像2ファイル名"].ToString()) != "")
					{
						obj_Info.Image2 = HTML_IMAGE_DATA_PATH + Path.GetFileName(drDetail["画像2ファイル名"].ToString());
					}		
					if (Path.GetFileName(drDetail["画像3ファイル名"].ToString()) != "")
					{
						obj_Info.Image3 = HTML_IMAGE_DATA_PATH + Path.GetFileName(drDetail["画像3ファイル名"].ToString());
					}
	
					//########## 前の記事 START ##########
					System.Data.DataRow[] detailrows_Prev = dataTable_HomePageInfomation.Select("日付 < '" + System.DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyy/MM/dd") + "'", "日付 DESC");
					if (detailrows_Prev.Length > 0)
					{
						obj_Info.PrevInfoPageUrl = dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(detailrows_Prev[0]["日付"].ToString()).ToString("yyyyMMdd") + ".html";
					}
					//########## 前の記事 END ##########
					
			
					//########## 次の記事 START ##########
					System.Data.DataRow[] detailrows_Next = dataTable_HomePageInfomation.Select("日付 > '" + System.DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyy/MM/dd") + "'", "日付 ASC");
					if (detailrows_Next.Length > 0)
					{
						obj_Info.NextInfoPageUrl = dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(detailrows_Next[0]["日付"].ToString()).ToString("yyyyMMdd") + ".html";
					}
					//########## 次の記事 END ##########

					//オブジェクトをListにADDする
					OutputData_Info.Add(obj_Info);
				}

				//現在有効なページのデータを追加する
				outputCtx.Put("OutputData_Info" , OutputData_Info);



				//インフォメーションをループさせる
				System.Data.DataRow[] detailrows2 = dataTable_HomePageInfomation.Select("日付 >= '" + System.DateTime.Now.AddYears(-1).ToString("yyyy/MM/dd") + "'", "日付 DESC");

				//データのループ
				 foreach (System.Data.DataRow drDetail in detailrows2)
				 {
					// The RSS entry differs from the display entry: the subject is not escaped,
					// the body has its markup stripped and is shortened, and the page URL is
					// absolute.
					Infomation obj_Info = new Infomation();
					obj_Info.Date = DateTime.Parse(drDetail["日付"].ToString());
					obj_Info.CreateDateTime = DateTime.Parse(drDetail["記事日時"].ToString());
					obj_Info.EditDateTime = DateTime.Parse(drDetail["更新日時"].ToString());
					obj_Info.Subject = drDetail["タイトル"].ToString();
					string tempStr = "";
					StringBuilder stb = new StringBuilder();
					bool tFlag = false;
					char ch;
					//文字列部分のみマッチる部分抜かし
					for (int i=0; i<drDetail["内容"].ToString().Length;i++)
					{
						// Characters from '<' up to the next '>' are dropped together with both
						// brackets, so "a<b>c</b>d" becomes "acd"; a stray '>' is dropped on its
						// own, and an unclosed '<' drops everything after it.
						ch=drDetail["内容"].ToString()[i];
						if (ch == '<')
						{
							tFlag = true;
						}
						else if (ch == '>')
						{
							tFlag = false;
						}
						else
						{
							if (tFlag == false)
							{
								stb.Append(ch);
							}
						}
					}
					tempStr = stb.ToString();
					// 文字列が255文字を超える場合は「...」を付与
					if (stb.ToString().Length > 255)
					{
						tempStr = tempStr.Substring(0,255) + "...";
					}
					obj_Info.Body = tempStr;

					// Built from HTML_UPLOAD_URL plus "/" plus the file name, unlike the relative
					// InfoPageUrl of the display entries.
					obj_Info.InfoPageUrl = dataRow_HomePageConfig.HTML_UPLOAD_URL + "/" + dataRow_HomePageConfig.OUT_HTML_INFO_BODY + DateTime.Parse(drDetail["日付"].ToString()).ToString("yyyyMMdd") + ".html";

					//オブジェクトをListにADDする
					OutputData_InfoRss.Add(obj_Info);
				}

				//現在有効なページのデータを追加する
				outputCtx.Put("OutputData_InfoRss" , OutputData_InfoRss);
				
			}
			return outputCtx;
		}

		/// <summary>
		/// テンプレートにコンテクストで結合してファイルに書き込みを行う
		/// </summary>
		private string outputData(string templateFname , string outputFname ,VelocityContext outputCtx )
		{
			// Returns a status string instead of throwing for the handled cases; Velocity
			// exceptions other than the two caught here, and file write errors, propagate to
			// btn_HTML生成_Click's handler.
			string resMessage = "";

			//テンプレートと生成ファイルがあるかチェックをする
			if(System.IO.File.Exists(Path.GetFullPath(templateFname))==true & outputFname!="")
			{
				try
				{
					StringWriter outputSw = new StringWriter();
					// The template is read as Shift-JIS and merged into memory first, so a merge
					// failure leaves any existing output file untouched.
					Velocity.MergeTemplate(templateFname,"Shift-JIS", outputCtx , outputSw);

					// The output is opened with append set to false, so an existing file is
					// overwritten, and it is written as UTF-8.
					StreamWriter outputSr = new StreamWriter(Path.GetFullPath(outputFname),false,System.Text.Encoding.GetEncoding("UTF-8"));
					outputSr.Write(outputSw.GetStringBuilder().ToString());
					outputSr.Close();
					
					resMessage = "正常完了";	
				}
				catch(NVelocity.Exception.ResourceNotFoundException)
				{
					//リソースが見つからなかった場合
					MessageBox.Show("テンプレートファイルが見つかりませんでした" , "エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					resMessage = "テンプレートファイルが見つかりませんでした";	
				}
				catch (NVelocity.Exception.ParseErrorException)
				{
					//構文エラー
					MessageBox.Show("テンプレート[" + templateFname +  "]の解析時にエラーが発生しました" , "エラー",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					resMessage = "テンプレートの解析時にエラーが発生しました";	
				}
			}
			else
			{
				// The template check comes first, so a missing template is reported even when the
				// output name is also empty.
				if(System.IO.File.Exists(Path.GetFullPath(templateFname))==false)
				{resMessage = "テンプレートファイルが見つかりませんでした";}
				else
				{resMessage = "出力ファイルが設定されていません";}
			}

			return resMessage;
		}

		
		/// <summary>
		/// 出力フォルダの画像ファイルをコピーする
		/// </summary>
		private void copyHtml()
		{
			//環境設定の取得
			if(dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];
				
				// Each copy below runs only when its source folder exists; the IMAGE_SYSTEM copy
				// under HP_HTML_OUTPUT is the folder ftpCopy uploads to the remote IMAGE_SYSTEM
				// subfolder.
				if(Directory.Exists(Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH)) == true)
				{
					IO.CopyDirectory(Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH)
						, Path.GetFullPath(HTML_DATA_PATH + @"\IMAGE_SYSTEM") 
						, true);
				}
				if(Directory.Exists(Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH)) == true)
				{
					IO.CopyDirectory(Path.GetFullPath(SYSTEM_IMAGE_DATA_PATH)
						, Path.GetFullPath(HTML_OUTPUT_DATA_PATH + @"\IMAGE_SYSTEM") 
						, true);
				}
				// HP_HTML_OUTPUT is the source here, and btn_HTMLプレビュー_Click opens HTMLLIST.html
				// under HP_HTML.
				if(Directory.Exists(Path.GetFullPath(HTML_OUTPUT_DATA_PATH)) == true)
				{
					IO.CopyDirectory(Path.GetFullPath(HTML_OUTPUT_DATA_PATH)
						, Path.GetFullPath(HTML_DATA_PATH) 
						, true);
				}
			}
		}
		
		#region システムデータロード関数
		/// <summary>
		/// システムデータロード関数
		/// </summary>
		private void dataLoad()
		{
			/************* HTMLデータファイル *************/
			//データをクリアする
			dataSet_HP_DATA.Clear();

			//データファイルのディレクトリがあるかを確認する
			//ファイルがあるフォルダの取得
			string dirName = Path.GetDirectoryName(Path.GetFullPath(SYSTEM_HP_DATA_FILE));
			//もし、ファイルが存在しない場合はディレクトリを作る
			Directory.CreateDirectory(dirName);

			//データファイルが存在するかチェック
			if(File.Exists(Path.GetFullPath(SYSTEM_HP_DATA_FILE))==true)
			{
				//Dataファイルがあるので読み込み
				dataSet_HP_DATA.ReadXml(Path.GetFullPath(SYSTEM_HP_DATA_FILE),XmlReadMode.Auto);
			}
			else
			{
				//Dataファイルがないので作成
				dataSet_HP_DATA.WriteXml(Path.GetFullPath(SYSTEM_HP_DATA_FILE),XmlWriteMode.WriteSchema);
			}

			/************* ホームページ設定データファイル *************/
			//データをクリアする
			dataSet_HP_CONFIG.Clear();

			//データファイルのディレクトリがあるかを確認する
			//ファイルがあるフォルダの取得
			string dirCONFIGName = Path.GetDirectoryName(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE));
			//もし、ファイルが存在しない場合はディレクトリを作る
			Directory.CreateDirectory(dirCONFIGName);

			//データファイルが存在するかチェック
			if(File.Exists(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE))==true)
			{
				//Dataファイルがあるので読み込み
				dataSet_HP_CONFIG.ReadXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE),XmlReadMode.Auto);
			}
			else
			{
				//Dataファイルがないので作成
				dataSet_HP_CONFIG.WriteXml(Path.GetFullPath(SYSTEM_HP_CONFIG_FILE),XmlWriteMode.WriteSchema);
			}
		}
		#endregion
		#region FTP関連処理
		/// <summary>
		/// Returns true at once when a client already exists; otherwise it needs exactly one
		/// settings row, and with any other count it returns false without creating a client.
		/// </summary>
		private bool ftpConnect()
		{
			bool rtn = false;
			if(this.FtpClient!=null)
			{
				return true;
			}

			//設定ファイルの取得
			if(dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				//ＦＴＰのログインオブジェクト生成
				TKFP.Net.BasicFtpLogon logon
					= new TKFP.Net.BasicFtpLogon
					(dataRow_HomePageConfig.FTP_UID
					,Lanrivo.WinUI.Password.DecryptString(dataRow_HomePageConfig.FTP_PWD , "ENCRYPTION_KEY_PLACEHOLDER")
					);

				//ＩＰの取得
				IPAddress ip = Dns.Resolve(dataRow_HomePageConfig.FTP_アドレス).AddressList[0];

				//ＦＴＰ接続
				this.FtpClient = new FtpClient(logon,ip,21);

				//オプション
				this.FtpClient.ConnectionMode = ConnectionModes.Passive;
				this.FtpClient.ListType = TKFP.Net.ListType.Default;
				this.FtpClient.ListCacheValidityInterval = 60;
				this.FtpClient.FileSystemCacheValidityInterval = 60;
				this.FtpClient.ListDataLoader 
					= new TKFP.IO.MsdosListDataLoader();
				// Remote file names are handled in the sjis character set, consistent with the
				// Shift-JIS templates.
				this.FtpClient.FileNameCharset = "sjis";

				//メッセージイベント
				this.FtpClient.MessageReceive
					+= new MessageReceiveHandler(FtpClient_MessageReceive);
				// Server replies and sent commands are shown in the log box in blue and red, next
				// to the black progress lines from dispMessage.
				this.FtpClient.MessageSend
					+= new MessageSendHandler(FtpClient_MessageSend);

				//ＦＴＰ接続
				if(this.FtpClient.Connect()==false)
				{
					// Clearing the field on failure lets the next call try a full connect again
					// instead of returning the dead client.
					this.FtpClient.Close();
					this.FtpClient = null;
					rtn = false;
				}
				else
				{
					//msdos形式
					this.CurrentDirectory = new TKFP.IO.DirectoryInfo(this.FtpClient,dataRow_HomePageConfig.FTP_コピー先);
					// CurrentDirectory is only assigned on success, and ftpCopy depends on it
					// being set.
					rtn = true;
				}
			}

			return rtn;
		}
		/// <summary>
		/// Requires a successful ftpConnect first, since it uses CurrentDirectory; it uploads the
		/// top-level files of HP_HTML_OUTPUT (no subfolders), then the files of its IMAGE_SYSTEM
		/// folder, and then closes the connection.
		/// </summary>
		private void ftpCopy()
		{
			//設定ファイルの取得
			if(dataSet_HP_CONFIG.M_環境設定.Rows.Count == 1)
			{
				//ホームページ設定のデータをセットする
				DataSet_HP_CONFIG.M_環境設定Row dataRow_HomePageConfig
					= dataSet_HP_CONFIG.M_環境設定[0];

				if(Directory.Exists(Path.GetFullPath(HTML_OUTPUT_DATA_PATH))==true)
				{
					foreach(string fname in Directory.GetFiles(HTML_OUTPUT_DATA_PATH))
					{
						System.IO.FileInfo f = new System.IO.FileInfo(fname);

						//アップ先＋ファイル名
						string outFname = CurrentDirectory.FullName + (f.Name);
						// A remote file object is built from the current remote directory's client
						// and the target path; ReadFrom then takes the local full path as its
						// source.
						TKFP.IO.FileInfo outF = new TKFP.IO.FileInfo(CurrentDirectory.FtpClient , outFname);

						//アップロード開始
						outF.ReadFrom(f.FullName);
										
						//フォルダの中を更新
						CurrentDirectory.Refresh();

						//画面のインデックスウエイトをかける
						System.Windows.Forms.Application.DoEvents();
					}
				}

				// From here on CurrentDirectory points at the remote IMAGE_SYSTEM folder; the next
				// ftpConnect resets it to the configured root.
				CurrentDirectory = new TKFP.IO.DirectoryInfo
					(CurrentDirectory.FtpClient , dataRow_HomePageConfig.FTP_コピー先 + @"/IMAGE_SYSTEM");
				// The remote image folder is created on the first publish or whenever it is
				// missing.
				if(CurrentDirectory.Exists==false)
				{
					CurrentDirectory.Create();
				}
				if(Directory.Exists(Path.GetFullPath(@"./HP_HTML_OUTPUT/IMAGE_SYSTEM"))==true)
				{
					foreach(string fname in Directory.GetFiles(@"./HP_HTML_OUTPUT/IMAGE_SYSTEM"))
					{
						System.IO.FileInfo f = new System.IO.FileInfo(fname);

						//アップ先＋ファイル名
						string outFname =  CurrentDirectory.FullName + (f.Name);
						TKFP.IO.FileInfo outF = new TKFP.IO.FileInfo(CurrentDirectory.FtpClient , outFname);

						//アップロード開始
						outF.ReadFrom(f.FullName);
										
						//フォルダの中を更新
						CurrentDirectory.Refresh();

						//画面のインデックスウエイトをかける
						System.Windows.Forms.Application.DoEvents();
					}
				}
			}

			//開放
			if(this.FtpClient!=null)
			{
				// The connection is closed after every transfer, even when the settings check
				// skipped the uploads, so each publish connects afresh.
				this.FtpClient.Close();
				this.FtpClient = null;
			}
		}
		#endregion

		#region メッセージ表示処理
		/// <summary>
		/// Appends a black line and forces a repaint so progress shows while long synchronous steps
		/// block the message loop.
		/// </summary>
		private void dispMessage(string msg)
		{
			//黒色
			this.richTextBox_メッセージ.SelectionColor = Color.Black;
			this.richTextBox_メッセージ.AppendText(msg + Environment.NewLine);

			//最下行に移動する
			this.richTextBox_メッセージ.Focus();
			this.richTextBox_メッセージ.Refresh();
		}
		private void FtpClient_MessageReceive(object sender , TKFP.Net.MessageArgs e)
		{
			//青色
			this.richTextBox_メッセージ.SelectionColor = Color.Blue;
			// Server text is appended as received, without adding a line break.
			this.richTextBox_メッセージ.AppendText(e.Message);

			//最下行に移動する
			this.richTextBox_メッセージ.Focus();
			this.richTextBox_メッセージ.Refresh();
		}
		private void FtpClient_MessageSend(object sender , TKFP.Net.MessageArgs e)
		{
			//赤色
			this.richTextBox_メッセージ.SelectionColor = Color.Red;
			this.richTextBox_メッセージ.AppendText(e.Message);

			//最下行に移動する
			this.richTextBox_メッセージ.Focus();
			this.richTextBox_メッセージ.Refresh();
		}
		#endregion
	}
}
