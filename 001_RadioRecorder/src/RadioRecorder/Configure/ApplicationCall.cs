/*
 * A settings page where the user picks the programs to run when recording starts and when it ends.
 * Each path lives only in its text box; the infoBeginCall and infoEndCall properties read and
 * write that text directly, and ConfigureDialog uses them to load and save the values. Each Browse
 * button opens one shared file dialog and, on OK, puts the chosen path into its own box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RadioRecorder.Configure
{
	/// <summary>
	/// ApplicationCall の概要の説明です。
	/// </summary>
	public class ApplicationCall : ConfigureDialogBase
	{
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBeginApp;
		private System.Windows.Forms.TextBox textEndApp;
		private System.Windows.Forms.Button buttonBeginBrowse;
		private System.Windows.Forms.Button buttonEndBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The description and explanation passed to the base are overwritten when
		/// InitializeComponent assigns Description and Explanation, so the header always shows the
		/// application-call text.
		/// </summary>
		public ApplicationCall() :base(null, "メール通知", "録音開始時にメールを送ることができます。\nSMTPサーバーと送信先アドレスを設定してください。")
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();
		}
		/// <summary>
		/// There is no backing field, so the getter returns whatever is typed in the box right now,
		/// and the setter replaces any unsaved edit.
		/// </summary>
		public string infoBeginCall
		{
			get
			{
				return textBeginApp.Text;
			}
			set
			{
				textBeginApp.Text = value;
			}
		}
		public string infoEndCall
		{
			get
			{
				return textEndApp.Text;
			}
			set
			{
				textEndApp.Text = value;
			}
		}
		/// <summary>
		/// The text boxes exist only after InitializeComponent, so they must be filled after it;
		/// null arguments leave them empty.
		/// </summary>
		public ApplicationCall(string infoBeginCall, string infoEndCall) : base(null, null, null)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			textBeginApp.Text = infoBeginCall;
			textEndApp.Text = infoEndCall;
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
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ApplicationCall));
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBeginApp = new System.Windows.Forms.TextBox();
			this.textEndApp = new System.Windows.Forms.TextBox();
			this.buttonBeginBrowse = new System.Windows.Forms.Button();
			this.buttonEndBrowse = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(24, 144);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(32, 32);
			this.pictureBox2.TabIndex = 9;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(24, 24);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(32, 32);
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(64, 152);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "録音終了時に呼び出すプログラム";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(64, 32);
            this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "録音開始時に呼び出すプログラム";
			// 
			// textBeginApp
			// 
			this.textBeginApp.Location = new System.Drawing.Point(40, 64);
			this.textBeginApp.Name = "textBeginApp";
			this.textBeginApp.Size = new System.Drawing.Size(304, 20);
			this.textBeginApp.TabIndex = 4;
			this.textBeginApp.Text = "";
			// 
			// textEndApp
			// 
			this.textEndApp.Location = new System.Drawing.Point(40, 184);
			this.textEndApp.Name = "textEndApp";
			this.textEndApp.Size = new System.Drawing.Size(304, 20);
			this.textEndApp.TabIndex = 5;
			this.textEndApp.Text = "";
			// 
			// buttonBeginBrowse
			// 
			this.buttonBeginBrowse.Location = new System.Drawing.Point(280, 96);
			this.buttonBeginBrowse.Name = "buttonBeginBrowse";
			this.buttonBeginBrowse.Size = new System.Drawing.Size(64, 23);
			this.buttonBeginBrowse.TabIndex = 10;
			this.buttonBeginBrowse.Text = "参照";
			this.buttonBeginBrowse.Click += new System.EventHandler(this.buttonBeginBrowse_Click);
			// 
			// buttonEndBrowse
			// 
			this.buttonEndBrowse.Location = new System.Drawing.Point(280, 216);
			this.buttonEndBrowse.Name = "buttonEndBrowse";
			this.buttonEndBrowse.Size = new System.Drawing.Size(64, 23);
			this.buttonEndBrowse.TabIndex = 11;
			this.buttonEndBrowse.Text = "参照";
			this.buttonEndBrowse.Click += new System.EventHandler(this.buttonEndBrowse_Click);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "実行可能ファイル(*.exe)|*.exe|その他の実行可能ファイル(*.*)|*.*";
			// 
			// ApplicationCall
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.buttonBeginBrowse);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBeginApp);
			this.Controls.Add(this.textEndApp);
			this.Controls.Add(this.buttonEndBrowse);
			Description = "アプリケーション呼び出しの設定";
			Explanation = "録音の開始時および終了時に呼び出すプログラムを設定できます。\nRadioRecorderは引数として録音ファイルの名前を渡します。";
			this.Icon = ((System.Drawing.Image)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(104, 64);
			this.Name = "ApplicationCall";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Cancelling the file dialog leaves the current path as it is.
		/// </summary>
		private void buttonBeginBrowse_Click(object sender, System.EventArgs e)
		{
			if(DialogResult.OK == openFileDialog.ShowDialog())
			{
				this.infoBeginCall= openFileDialog.FileName;
			}
		}

		private void buttonEndBrowse_Click(object sender, System.EventArgs e)
		{
			if(DialogResult.OK == openFileDialog.ShowDialog())
			{
				this.infoEndCall = openFileDialog.FileName;
			}
		}
	}
}
