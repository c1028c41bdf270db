/*
 * A settings window in which the left-hand list chooses which page is shown below a header. The
 * saved settings are kept in the info*_ fields, separate from the page controls. Save copies each
 * page's values into the fields, and Cancel copies the fields back into the pages, so unsaved
 * edits are thrown away. The window serializes only those fields. Both constructors set the fields
 * first and then call InitForms, which builds the pages from them, so that order must be kept.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VbPowerPack;
using global::RadioRecorder.Configure;
using System.Runtime.Serialization;

namespace RadioRecorder
{
	/// <summary>
	/// forms の概要の説明です。
	/// </summary>
	[Serializable()]
	public class ConfigureDialog : System.Windows.Forms.Form, ISerializable
	{
		private System.Windows.Forms.ImageList imageList;
		private OriginalControl.BorderLine borderLine1;
		private System.Windows.Forms.Label labelExplanation;
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label labelDescription;
		private VbPowerPack.BlendPanel blendPanel1;
		private System.Windows.Forms.Button buttonSave;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ListView listView;
		private VbPowerPack.NotificationWindow notificationWindow;
		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The getters are read-only; these fields change only in the constructors and in
		/// buttonSave_Click.
		/// </summary>
		private string infoEmail_;
		public string infoEmail
		{
			get
			{
				return infoEmail_;
			}
		}
		private string infoSMTPServer_;
		public string infoSMTPServer
		{
			get
			{
				return infoSMTPServer_;
			}
		}
		private string infoBeginCall_;
		public string infoBeginCall
		{
			get
			{
				return infoBeginCall_;
			}
		}
		private string infoEndCall_;
		public string infoEndCall
		{
			get
			{
				return infoEndCall_;
			}
		}
		private int infoBitRate_;
		public int infoBitRate
		{
			get
			{
				return infoBitRate_;
			}
		}
		private int infoMode_;
		public int infoMode
		{
			get
			{
				return infoMode_;
			}
		}
		private string infoSaveLocation_;
		public string infoSaveLocation
		{
			get
			{
				return infoSaveLocation_;
			}
		}
		private string infoFilenameFormat_;
		public string infoFilenameFormat
		{
			get
			{
				return infoFilenameFormat_;
			}
		}
		private bool infoNightProgram_;
		public bool infoNightProgram
		{
			get
			{
				return infoNightProgram_;
			}
		}
		private bool infoDisableNotification_;
		public bool infoDisableNotification
		{
			get
			{
				return infoDisableNotification_;
			}
		}
		
		/// <summary>
		/// Each page is created once in InitForms and reused; showing a page only attaches the
		/// existing instance.
		/// </summary>
		private global::RadioRecorder.Configure.MailNotification mailNotification_;
		private global::RadioRecorder.Configure.ApplicationCall applicationCall_;
		private global::RadioRecorder.Configure.Recording recording_;
		private global::RadioRecorder.Configure.DateFormat dateFormat_;
		private global::RadioRecorder.Configure.RadioRecorderVersion radioRecorderVersion_;
		
		/// <summary>
		/// This is the page currently attached to Controls, or null when none is attached.
		/// </summary>
		private ConfigureDialogBase dialog_ = null;

		/// <summary>
		/// These defaults must be set before InitForms, because the pages copy their starting
		/// values from these fields: 128 for bit rate, mode 0, the desktop folder, a date-based
		/// name format, and night program turned on.
		/// </summary>
		public ConfigureDialog()
		{	
			InitializeComponent(); 
			infoEmail_ = "";
			infoSMTPServer_ = "";
			infoBeginCall_ = "";
			infoEndCall_ = "";
			infoBitRate_ = 128;
			infoMode_ = 0;
			infoSaveLocation_ =
				System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
			infoFilenameFormat_ = "%file% yyyy年mm月dd日";
			infoNightProgram_ = true;
			infoDisableNotification_ = false;

        InitForms();
		}

		/// <summary>
		/// Every time the window becomes visible it shows the application-call page, whatever item
		/// is selected in the list. Hiding the window detaches the current page.
		/// </summary>
		private void ConfigureDialog_VisibleChanged(object sender, System.EventArgs e)
		{
			//ダイアログウィンドウが表示される場合
			if(true == this.Visible)
			{
				SetDialogForm(applicationCall_);
			}else{
				//ダイアログウィンドウが非表示になる場合
				SetDialogForm(null);
				GC.Collect();
			}
		}

		/// <summary>
		/// The list index maps to a page: 0 is external program, 1 is recording, 2 is file naming
		/// and 3 is version. No index leads to mailNotification_, though Save and Cancel still copy
		/// its values.
		/// </summary>
		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListView.SelectedIndexCollection siColl = listView.SelectedIndices;
			// When the selection moves, the event can fire while nothing is selected; returning
			// here keeps the current page on screen.
			if(siColl.Count < 1)
				return;
            switch (siColl[0])
            {
                case 0:
                    SetDialogForm(applicationCall_);
                    break;
                case 1:
                    SetDialogForm(recording_);
                    break;
                case 2:
                    SetDialogForm(dateFormat_);
                    break;
                case 3:
                    SetDialogForm(radioRecorderVersion_);
                    break;
                default:
                    break;
            }
		}

		/// <summary>
		/// This puts the last saved values back into every page, so reopening the window shows
		/// them. The button's DialogResult of Cancel closes the form.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.mailNotification_.infoEmail = infoEmail_;
            this.mailNotification_.infoSMTPServer = infoSMTPServer_;
            this.applicationCall_.infoBeginCall = infoBeginCall_;
            this.applicationCall_.infoEndCall = infoEndCall_;
            this.recording_.infoBitRate = infoBitRate_;
            this.recording_.infoMode = infoMode_;
            this.recording_.infoSaveLocation = infoSaveLocation_;
            this.recording_.infoDisableNotification = this.infoDisableNotification_;
            this.dateFormat_.infoFilenameFormat = infoFilenameFormat_;
            dateFormat_.infoNightProgram = infoNightProgram_;
		}

		/// <summary>
		/// This commits every page's current values to the fields. The button's DialogResult of OK
		/// closes the form, and the caller then reads the values through the info* getters.
		/// </summary>
		private void buttonSave_Click(object sender, System.EventArgs e)
        {
            infoEmail_ = this.mailNotification_.infoEmail;
            infoSMTPServer_ = this.mailNotification_.infoSMTPServer;
            infoBeginCall_ = this.applicationCall_.infoBeginCall;
            infoEndCall_ = this.applicationCall_.infoEndCall;
            infoBitRate_ = this.recording_.infoBitRate;
            infoMode_ = this.recording_.infoMode;
            infoSaveLocation_ = this.recording_.infoSaveLocation;
            this.infoDisableNotification_ = this.recording_.infoDisableNotification;
            infoFilenameFormat_ = this.dateFormat_.infoFilenameFormat;
            infoNightProgram_ = this.dateFormat_.infoNightProgram;
		}

        /// <summary>
        /// The pages are built from the getters, so this must run after the fields hold either the
        /// defaults or the deserialized values.
        /// </summary>
        private void InitForms()
        {
            this.mailNotification_ = new MailNotification(this.infoEmail, this.infoSMTPServer);
            this.applicationCall_ = new ApplicationCall(this.infoBeginCall, this.infoEndCall);
            this.recording_ = new Recording(this.infoBitRate, this.infoMode, this.infoSaveLocation
                ,this.infoDisableNotification);
            this.dateFormat_ = new DateFormat(this.infoFilenameFormat);
            // DateFormat's constructor takes only the name format, so the night-program flag is
            // set on its own line.
            this.dateFormat_.infoNightProgram = this.infoNightProgram;
            this.radioRecorderVersion_ = new RadioRecorderVersion();
        }

		#region コンポーネント デザイナで生成されたコード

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


		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigureDialog));
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("外部プログラム", 1);
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("録音", 2);
			System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("ファイル名の命名規則", 3);
			System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("バージョン情報", 4);
			this.notificationWindow = new VbPowerPack.NotificationWindow(this.components);
			this.blendPanel1 = new VbPowerPack.BlendPanel();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.borderLine1 = new OriginalControl.BorderLine();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSave = new System.Windows.Forms.Button();
			this.labelExplanation = new System.Windows.Forms.Label();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.labelDescription = new System.Windows.Forms.Label();
			this.listView = new System.Windows.Forms.ListView();
			this.blendPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// borderLine1
			// 
			this.borderLine1.Location = new System.Drawing.Point(88, 64);
			this.borderLine1.Name = "borderLine1";
			this.borderLine1.Size = new System.Drawing.Size(384, 8);
			this.borderLine1.TabIndex = 2;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(392, 336);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSave
			// 
			this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonSave.Location = new System.Drawing.Point(304, 336);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.TabIndex = 3;
			this.buttonSave.Text = "設定を保存";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// labelExplanation
			// 
			this.labelExplanation.BackColor = System.Drawing.Color.Transparent;
			this.labelExplanation.Location = new System.Drawing.Point(72, 24);
			this.labelExplanation.Name = "labelExplanation";
			this.labelExplanation.Size = new System.Drawing.Size(400, 32);
			this.labelExplanation.TabIndex = 2;
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point(16, 16);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(40, 40);
			this.pictureBox.TabIndex = 1;
			this.pictureBox.TabStop = false;
			// 
			// labelDescription
			// 
			this.labelDescription.BackColor = System.Drawing.Color.Transparent;
			this.labelDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDescription.Location = new System.Drawing.Point(64, 8);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(216, 16);
			this.labelDescription.TabIndex = 0;
			// 
			// blendPanel1
			// 
			this.blendPanel1.Blend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.Horizontal, System.Drawing.Color.White, System.Drawing.Color.CornflowerBlue);
			this.blendPanel1.Controls.Add(this.pictureBox);
			this.blendPanel1.Controls.Add(this.labelDescription);
			this.blendPanel1.Controls.Add(this.labelExplanation);
			this.blendPanel1.Location = new System.Drawing.Point(0, 0);
			this.blendPanel1.Name = "blendPanel1";
			this.blendPanel1.Size = new System.Drawing.Size(480, 64);
			this.blendPanel1.TabIndex = 4;
			// 
			// listView
			// 
			listViewItem1.UseItemStyleForSubItems = false;
			listViewItem2.UseItemStyleForSubItems = false;
			listViewItem3.UseItemStyleForSubItems = false;
			this.listView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
																					  listViewItem1,
																					  listViewItem2,
																					  listViewItem3,
																					  listViewItem4});
			this.listView.LargeImageList = this.imageList;
			this.listView.Location = new System.Drawing.Point(0, 64);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(88, 304);
			this.listView.TabIndex = 5;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// notificationWindow
			// 
			this.notificationWindow.Blend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.Horizontal, System.Drawing.SystemColors.InactiveCaption, System.Drawing.SystemColors.Window);
			this.notificationWindow.DefaultText = null;
			this.notificationWindow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.notificationWindow.ForeColor = System.Drawing.SystemColors.ControlText;
			this.notificationWindow.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.notificationWindow.ShowStyle = VbPowerPack.NotificationShowStyle.SlideHorizontal;
			// 
			// ConfigureDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(474, 367);
			this.ControlBox = false;
			this.Controls.Add(this.listView);
			this.Controls.Add(this.blendPanel1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.borderLine1);
			this.Controls.Add(this.buttonSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigureDialog";
			this.Text = "ConfigureDialog";
			this.VisibleChanged += new System.EventHandler(this.ConfigureDialog_VisibleChanged);
			this.blendPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This swaps the visible page: the old one is hidden and removed, and the new one is
		/// added. A header label or picture is updated only when the new page supplies a non-null
		/// value, so otherwise the previous page's text or icon stays. Passing null just detaches
		/// the current page.
		/// </summary>
		private void SetDialogForm(ConfigureDialogBase dialog)
		{
			if(null != this.dialog_)
			{
				this.dialog_.Visible = false;
				this.Controls.Remove(dialog_);
			}
			this.dialog_ = dialog;
			if(null != this.dialog_)
			{
				this.dialog_.Visible = true;
				// The list is 88 wide starting at x 0, and the header panel is 64 high, so (88,
				// 64) puts the page right of the list and under the header.
				this.dialog_.Location = new Point(88, 64);
				this.Controls.Add(dialog_);
				if(null != this.dialog_.Icon)
				{
					this.pictureBox.Image = this.dialog_.Icon;
				}
				if(null != this.dialog_.Description)
				{
					this.labelDescription.Text = this.dialog_.Description;
				}
				if(null != this.dialog_.Explanation)
				{
					this.labelExplanation.Text = this.dialog_.Explanation;
				}
			}
		}


		#region シリアライズ
		/// <summary>
		/// These keys must match the names read back in the deserialization constructor; the pages
		/// themselves are not stored.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("infoEmail", infoEmail_);
			info.AddValue("infoSMTPServer", infoSMTPServer_);
			info.AddValue("infoBeginCall", infoBeginCall_);
			info.AddValue("infoEndCall", infoEndCall_);
			info.AddValue("infoBitRate", infoBitRate_);
			info.AddValue("infoMode", infoMode_);
			info.AddValue("infoSaveLocation", infoSaveLocation_);
			info.AddValue("infoFilenameFormat", infoFilenameFormat_);
			info.AddValue("infoNightProgram", infoNightProgram_);
			info.AddValue("infoDisableNotification", infoDisableNotification_);

		}
        /// <summary>
        /// This mirrors the default constructor but loads the fields from the stream before
        /// InitForms. A key that is missing makes the SerializationInfo getters throw a
        /// SerializationException.
        /// </summary>
        public ConfigureDialog(SerializationInfo info, StreamingContext ctxt)
        {
            dialog_ = null;
            InitializeComponent();
                infoEmail_ = info.GetString("infoEmail");
                infoSMTPServer_ = info.GetString("infoSMTPServer");
                infoBeginCall_ = info.GetString("infoBeginCall");
                infoEndCall_ = info.GetString("infoEndCall");
                // The int and bool values are read with GetValue and a type, then unboxed with a
                // cast.
                infoBitRate_ = (int)info.GetValue("infoBitRate", typeof(int));
                infoMode_ = (int)info.GetValue("infoMode", typeof(int));
                infoSaveLocation_ = info.GetString("infoSaveLocation");
                infoFilenameFormat_ = info.GetString("infoFilenameFormat");
                infoNightProgram_ = (bool)info.GetValue("infoNightProgram", typeof(bool));
				this.infoDisableNotification_ = (bool)info.GetValue("infoDisableNotification", typeof(bool));

              InitForms();
    }
		#endregion

	}
}
