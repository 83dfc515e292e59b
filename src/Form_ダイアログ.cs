/*
 * Shows a fixed-size, centered notice window with three labels and an OK button. ControlBox is
 * false, so the window has no title-bar close box, and the button's handler is the dismiss path
 * the form itself provides.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanrivo.WinUI
{
	public class Form_ダイアログ : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button_確認;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form_ダイアログ()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form_ダイアログ));
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.button_確認 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label2.Location = new System.Drawing.Point(5, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(395, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "【EASY！記事制作】はシェアウェアです。";
			// 
			// label3
			// 
			this.label3.ForeColor = System.Drawing.Color.Red;
			this.label3.Location = new System.Drawing.Point(5, 55);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(395, 15);
			this.label3.TabIndex = 4;
			this.label3.Text = "※ライセンスキーが確認できない場合、毎回、起動時に本画面が表示されます。";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(5, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(395, 20);
			this.label1.TabIndex = 5;
			this.label1.Text = "継続してご利用になる場合は、ライセンスキーが必要になります。";
			// 
			// button_確認
			// 
			this.button_確認.Location = new System.Drawing.Point(165, 80);
			this.button_確認.Name = "button_確認";
			this.button_確認.Size = new System.Drawing.Size(75, 25);
			this.button_確認.TabIndex = 6;
			this.button_確認.Text = "OK";
			this.button_確認.Click += new System.EventHandler(this.button_確認_Click);
			// 
			// Form_ダイアログ
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(404, 113);
			this.ControlBox = false;
			this.Controls.Add(this.button_確認);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form_ダイアログ";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ライセンス確認";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only closes the form; clicking OK does nothing else.
		/// </summary>
		private void button_確認_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

	}
}
