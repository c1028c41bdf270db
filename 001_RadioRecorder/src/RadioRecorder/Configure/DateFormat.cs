/*
 * Settings page holding a file-name pattern in a text box and a night-program flag in a check box.
 * The caller passes the current pattern to the constructor, and the two info properties read and
 * write the controls directly, so no separate copy of either value exists. The base constructor
 * gets nulls, and the heading and explanation are set inside InitializeComponent instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RadioRecorder.Configure
{
	/// <summary>
	/// ファイル名の命名規則の設定
	/// </summary>
	public class DateFormat : ConfigureDialogBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textFilenameFormat;
		private System.Windows.Forms.CheckBox checkNightProgram;

		private System.ComponentModel.Container components = null;

		public DateFormat(string filenameFormat) : base(null, null, null)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			// Must follow InitializeComponent, which creates the text box; the night flag stays
			// unchecked until infoNightProgram is set.
			textFilenameFormat.Text = filenameFormat;
		}

		public string infoFilenameFormat
		{
			get
			{
				return textFilenameFormat.Text;
			}
			set
			{
				textFilenameFormat.Text = value;
			}
		}
		public bool infoNightProgram
		{
			get
			{
				return checkNightProgram.Checked;
			}
			set
			{
				checkNightProgram.Checked = value;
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
			this.textFilenameFormat = new System.Windows.Forms.TextBox();
			this.checkNightProgram = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "ファイル名の形式";
			// 
			// textFilenameFormat
			// 
			this.textFilenameFormat.Location = new System.Drawing.Point(40, 48);
			this.textFilenameFormat.Name = "textFilenameFormat";
			this.textFilenameFormat.Size = new System.Drawing.Size(304, 20);
			this.textFilenameFormat.TabIndex = 1;
			this.textFilenameFormat.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(40, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(304, 64);
			this.label2.TabIndex = 2;
			this.label2.Text = "%file% は予約の名前、yyyy は年、mm は月、dd は日になります。\n拡張子 .mp3 は自動的に付きます。";
			// 
			// checkNightProgram
			// 
			this.checkNightProgram.Location = new System.Drawing.Point(24, 160);
			this.checkNightProgram.Name = "checkNightProgram";
			this.checkNightProgram.Size = new System.Drawing.Size(320, 40);
			this.checkNightProgram.TabIndex = 3;
			this.checkNightProgram.Text = "深夜番組(5:00より前に始まる録音)は前の日の日付にする";
			// 
			// DateFormat
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textFilenameFormat);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.checkNightProgram);
			Description = "ファイル名の命名規則";
			Explanation = "録音したファイルの名前の付け方を設定できます。";
			this.Name = "DateFormat";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
