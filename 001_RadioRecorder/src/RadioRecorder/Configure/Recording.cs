/*
 * Settings page for new reservations' default bit rate, mode, save folder and notification switch.
 * Its two drop-down lists are filled from the bit rate and mode tables of wizardRecordingQuality,
 * so a list index maps straight into those tables in both directions. The save folder and the
 * check box are read and written through their controls, and the Browse button writes a picked
 * folder back into the text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using global::RadioRecorder.Wizard;

namespace RadioRecorder.Configure
{
	/// <summary>
	/// 録音の設定：新しい予約の既定のビットレート、モード、保存先と通知ウィンドウ
	/// </summary>
	public class Recording : ConfigureDialogBase
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox comboBitRate;
		private System.Windows.Forms.ComboBox comboMode;
		private System.Windows.Forms.TextBox textSaveLocation;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.CheckBox checkDisableNotification;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The controls are filled after InitializeComponent; a bit rate or mode that the lists don't
		/// offer selects their first entry.
		/// </summary>
		public Recording(int bitRate, int mode, string saveLocation, bool disableNotification) : base(null, null, null)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			infoBitRate = bitRate;
			infoMode = mode;
			textSaveLocation.Text = saveLocation;
			checkDisableNotification.Checked = disableNotification;
		}

		public int infoBitRate
		{
			get
			{
				// Indexing works because the items were added from BitRates in the same order, and
				// the setter never leaves the index below 0.
				return wizardRecordingQuality.BitRates[comboBitRate.SelectedIndex];
			}
			set
			{
				// For example, 128 selects index 8, while 130 gives -1 and becomes index 0, which
				// is 32.
				comboBitRate.SelectedIndex = Math.Max(0, Array.IndexOf(wizardRecordingQuality.BitRates, value));
			}
		}
		public int infoMode
		{
			get
			{
				return (int)wizardRecordingQuality.Modes[comboMode.SelectedIndex];
			}
			set
			{
				// The int is cast to RECORDING_MODE before the search, so callers pass the enum's
				// numeric value, as the getter returns it, not a list position.
				comboMode.SelectedIndex = Math.Max(0, Array.IndexOf(wizardRecordingQuality.Modes, (RECORDING_MODE)value));
			}
		}
		public string infoSaveLocation
		{
			get
			{
				return textSaveLocation.Text;
			}
			set
			{
				textSaveLocation.Text = value;
			}
		}
		public bool infoDisableNotification
		{
			get
			{
				return checkDisableNotification.Checked;
			}
			set
			{
				checkDisableNotification.Checked = value;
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
			this.label3 = new System.Windows.Forms.Label();
			this.comboBitRate = new System.Windows.Forms.ComboBox();
			this.comboMode = new System.Windows.Forms.ComboBox();
			this.textSaveLocation = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.checkDisableNotification = new System.Windows.Forms.CheckBox();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "ビットレート(kbps)";
			// 
			// comboBitRate
			// 
			this.comboBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBitRate.Location = new System.Drawing.Point(160, 20);
			this.comboBitRate.Name = "comboBitRate";
			this.comboBitRate.Size = new System.Drawing.Size(120, 21);
			this.comboBitRate.TabIndex = 1;
			foreach(int bitRate in wizardRecordingQuality.BitRates) this.comboBitRate.Items.Add(bitRate);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "モード";
			// 
			// comboMode
			// 
			this.comboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboMode.Location = new System.Drawing.Point(160, 60);
			this.comboMode.Name = "comboMode";
			this.comboMode.Size = new System.Drawing.Size(120, 21);
			this.comboMode.TabIndex = 3;
			this.comboMode.Items.AddRange(wizardRecordingQuality.ModeNames);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 104);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(192, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "既定の保存先";
			// 
			// textSaveLocation
			// 
			this.textSaveLocation.Location = new System.Drawing.Point(40, 128);
			this.textSaveLocation.Name = "textSaveLocation";
			this.textSaveLocation.Size = new System.Drawing.Size(304, 20);
			this.textSaveLocation.TabIndex = 5;
			this.textSaveLocation.Text = "";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(280, 160);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(64, 23);
			this.buttonBrowse.TabIndex = 6;
			this.buttonBrowse.Text = "参照";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// checkDisableNotification
			// 
			this.checkDisableNotification.Location = new System.Drawing.Point(24, 208);
			this.checkDisableNotification.Name = "checkDisableNotification";
			this.checkDisableNotification.Size = new System.Drawing.Size(320, 24);
			this.checkDisableNotification.TabIndex = 7;
			this.checkDisableNotification.Text = "録音の開始時と停止時に通知ウィンドウを表示しない";
			// 
			// Recording
			// 
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBitRate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboMode);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textSaveLocation);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.checkDisableNotification);
			Description = "録音の設定";
			Explanation = "新しい予約の既定のビットレート、モードと保存先を設定できます。\n録音の開始時と停止時の通知ウィンドウを止めることもできます。";
			this.Name = "Recording";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// Starts the dialog at the current text; the box changes only when the user confirms
			// with OK.
			folderBrowserDialog.SelectedPath = this.infoSaveLocation;
			if(DialogResult.OK == folderBrowserDialog.ShowDialog())
			{
				this.infoSaveLocation = folderBrowserDialog.SelectedPath;
			}
		}
	}
}
