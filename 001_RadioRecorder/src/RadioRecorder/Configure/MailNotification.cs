/*
 * Settings page for the notification address and SMTP server. The constructor fills two text
 * boxes, and the info properties read and write those boxes directly, so the controls themselves
 * hold the values. Unlike the other settings pages, its heading and explanation go to the base
 * constructor rather than being assigned in InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RadioRecorder.Configure
{
	/// <summary>
	/// メール通知の設定：送信先アドレスとSMTPサーバー
	/// </summary>
	public class MailNotification : ConfigureDialogBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textEmail;
		private System.Windows.Forms.TextBox textSMTPServer;

		private System.ComponentModel.Container components = null;

		public MailNotification(string email, string smtpServer) : base(null, "メール通知", "録音開始時にメールを送ることができます。\nSMTPサーバーと送信先アドレスを設定してください。")
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			// Both boxes exist only after InitializeComponent, so these assignments must stay
			// below that call.
			textEmail.Text = email;
			textSMTPServer.Text = smtpServer;
		}

		public string infoEmail
		{
			get
			{
				return textEmail.Text;
			}
			set
			{
				textEmail.Text = value;
			}
		}
		public string infoSMTPServer
		{
			get
			{
				return textSMTPServer.Text;
			}
			set
			{
				textSMTPServer.Text = value;
			}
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

		#region コンポーネント デザイナで生成されたコード
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textEmail = new System.Windows.Forms.TextBox();
			this.textSMTPServer = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "送信先アドレス";
			// 
			// textEmail
			// 
			this.textEmail.Location = new System.Drawing.Point(40, 48);
			this.textEmail.Name = "textEmail";
			this.textEmail.Size = new System.Drawing.Size(304, 20);
			this.textEmail.TabIndex = 1;
			this.textEmail.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(192, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "SMTPサーバー";
			// 
			// textSMTPServer
			// 
			this.textSMTPServer.Location = new System.Drawing.Point(40, 120);
			this.textSMTPServer.Name = "textSMTPServer";
			this.textSMTPServer.Size = new System.Drawing.Size(304, 20);
			this.textSMTPServer.TabIndex = 3;
			this.textSMTPServer.Text = "";
			// 
			// MailNotification
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textEmail);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textSMTPServer);
			this.Name = "MailNotification";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
