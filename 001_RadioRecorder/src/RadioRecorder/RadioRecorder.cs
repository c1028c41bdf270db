/*
 * Schedules and runs radio recordings from a single form. ReserveBox holds each reservation as an
 * ExtendedCheckedItem whose Object is an MP3RecordingThreadWrapper, and a checked item is one that
 * timer_Tick may start. Every second timer_Tick starts a recording when the clock falls inside a
 * reservation's window and stops it once RecordingTime has passed. ReLayout rebuilds the left task
 * pane for the selected item. At startup Initialize reads reservations from recinfo.xml through
 * Deserialize and settings from configure.xml through a SoapFormatter, and Exit writes both files
 * before the application quits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using RadioRecorderNative;
using System.IO;
using System.Xml;
using System.Text;
using VbPowerPack;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Soap;
using System.Diagnostics;
using OriginalControl;

namespace RadioRecorder
{
	/// <summary>
	/// RadioRecorder のメイン フォームです。
	/// </summary>
	public class RadioRecorder : System.Windows.Forms.Form
	{
		/// <summary>
		/// Every item's Object is cast to MP3RecordingThreadWrapper throughout the form, so only
		/// such wrappers may be added; the check state alone decides whether timer_Tick looks at a
		/// reservation.
		/// </summary>
		private ExtendedCheckedListBox ReserveBox;
		private System.Windows.Forms.PictureBox TitleBar;
		private System.Windows.Forms.PictureBox pictureBox1;
		private OriginalControl.HoverLabel NewReserve;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemHide;
		private System.Windows.Forms.MenuItem menuBorder;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Drawing.Icon trayIcon;
		private System.Windows.Forms.Label InformationLabelTime;
		private System.Windows.Forms.Label InformationLabelStatus;
		private System.Windows.Forms.Label InformationLabelStartDate;
		private System.Windows.Forms.Label InformationLabelRecordingTime;
		private System.Windows.Forms.Label InformationLabelStartTime;
		private System.Windows.Forms.Label InformationLabelName;
		private OriginalControl.HoverLabel StopItem;
		private OriginalControl.HoverLabel DeleteItem;
		private OriginalControl.HoverLabel EditItem;
		private TaskPane taskPane1;
		private BlendPanel blendPanel1;
		private TaskFrame Reservation;
		private TaskFrame Information;
		private NotificationWindow notificationWindow;
		private TaskFrame taskConfigure;
		private HoverLabel labelConfigure;

		/// <summary>
		/// The height is 20 plus, for each child, its height plus offset. For example, NewReserve,
		/// EditItem and DeleteItem (24 each) with offset 5 give 20 + 3 × 29 = 107.
		/// </summary>
		private void ResizeTaskFrame(TaskFrame frame, int offset)
		{
			int size = 20;
			foreach(Control c in frame.Controls) size += c.Height + offset;
			frame.Height = size;
		}

		/// <summary>
		/// Holds the settings that other methods read through its info fields. Initialize replaces
		/// it with the instance read from configure.xml, and Exit writes it back.
		/// </summary>
		private ConfigureDialog configureDialog = null;
		private Shell_NotifyIconEx notifyBalloonIcon;
		/// <summary>
		/// The registry value read in Initialize, which stays null when the key or value is
		/// missing.
		/// </summary>
		private string SystemNotificationSound;
		/// <summary>
		/// Set by Exit just before Application.Exit so that RadioRecorder_Closing skips its
		/// confirmation on the second close.
		/// </summary>
		private bool exiting = false;

		public RadioRecorder()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Must run after InitializeComponent, because it uses the handles of this form and
			// contextMenu and clears the task frames that the designer filled.
			Initialize();
		}

		private void Initialize()
		{
			// Asks the embedded icon for its 16×16 image to show in the tray.
			trayIcon = new Icon(this.GetType().Assembly.GetManifestResourceStream("RadioRecorder.Resource.radiorecorder16.ico"), 16, 16);
			
			notifyBalloonIcon = new Shell_NotifyIconEx();
			// Joins the tray icon to this window and to the context menu's handle. The icon is
			// then added with a start-up balloon.
			notifyBalloonIcon.ConnectMyMenu(this.Handle, contextMenu.Handle);
			notifyBalloonIcon.AddNotifyBox(trayIcon.Handle, "RadioRecorder", "RadioRecorder", "起動しました");

			// The designer put every action and label into the frames, so at start they are
			// emptied and only NewReserve is shown. The heights then come to 44 for Reservation
			// and 20 for Information.
			Reservation.Controls.Clear();
			Information.Controls.Clear();

			Reservation.Controls.Add(NewReserve);
			this.ResizeTaskFrame(Reservation, 0);
			this.ResizeTaskFrame(Information, 0);

			// The sound's name is only read; where the key can't be read the notification has no sound.
			try
			{
				using(Microsoft.Win32.RegistryKey notif = Microsoft.Win32.Registry.Users.OpenSubKey(@".DEFAULT\AppEvents\Schemes\Apps\.Default\SystemNotification\.Current"))
					SystemNotificationSound = notif == null ? null : (string)notif.GetValue(null);
			}
			catch(Exception)
			{
			}

			// A missing recinfo.xml just means no reservations yet. Any other failure is reported,
			// and any items added before it stay in the list.
			try
			{
				Deserialize();
			}
			catch (FileNotFoundException)
			{
				
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					"設定ファイルの読み込みに失敗しました。\n" +
					"ファイルが壊れている可能性があります。\n" + 
					"メッセージ: " + ex.Message + "\n" +
					"発生元:" + ex.Source,
					"読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// Any failure to open or read configure.xml, including a missing file, leaves a fresh
			// ConfigureDialog holding its own defaults.
			SoapFormatter formatter = new SoapFormatter();
			configureDialog = new ConfigureDialog();

			try 
			{
				using(System.IO.Stream stream = new System.IO.FileStream(@".\configure.xml", System.IO.FileMode.Open)) 
				{
					if(stream != null)
					{
						configureDialog = (ConfigureDialog)formatter.Deserialize( stream );
					}
						
				}
			}
			catch(Exception)
			{
				configureDialog = new ConfigureDialog();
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

		#region Windows フォーム デザイナで生成されたコードです。
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RadioRecorder));
			this.ReserveBox = new OriginalControl.ExtendedCheckedListBox();
			this.TitleBar = new System.Windows.Forms.PictureBox();
			this.NewReserve = new OriginalControl.HoverLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemHide = new System.Windows.Forms.MenuItem();
			this.menuBorder = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.InformationLabelTime = new System.Windows.Forms.Label();
			this.InformationLabelStatus = new System.Windows.Forms.Label();
			this.InformationLabelStartDate = new System.Windows.Forms.Label();
			this.InformationLabelRecordingTime = new System.Windows.Forms.Label();
			this.InformationLabelStartTime = new System.Windows.Forms.Label();
			this.InformationLabelName = new System.Windows.Forms.Label();
			this.StopItem = new OriginalControl.HoverLabel();
			this.DeleteItem = new OriginalControl.HoverLabel();
			this.EditItem = new OriginalControl.HoverLabel();
			this.taskPane1 = new VbPowerPack.TaskPane();
			this.Reservation = new VbPowerPack.TaskFrame();
			this.taskConfigure = new VbPowerPack.TaskFrame();
			this.labelConfigure = new OriginalControl.HoverLabel();
			this.Information = new VbPowerPack.TaskFrame();
			this.blendPanel1 = new VbPowerPack.BlendPanel();
			this.notificationWindow = new VbPowerPack.NotificationWindow(this.components);
			this.taskPane1.SuspendLayout();
			this.Reservation.SuspendLayout();
			this.taskConfigure.SuspendLayout();
			this.Information.SuspendLayout();
			this.SuspendLayout();
			// 
			// ReserveBox
			// 
			this.ReserveBox.BackColor = System.Drawing.SystemColors.Window;
			this.ReserveBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ReserveBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.ReserveBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.ReserveBox.HorizontalScrollbar = true;
			this.ReserveBox.ItemHeight = 25;
			this.ReserveBox.Location = new System.Drawing.Point(184, 96);
			this.ReserveBox.Name = "ReserveBox";
			this.ReserveBox.Size = new System.Drawing.Size(208, 368);
			this.ReserveBox.TabIndex = 0;
			this.ReserveBox.ClickedEvent += new OriginalControl.ExtendedCheckedListBox.CheckBoxClicked(this.ReserveBox_ClickedEvent);
			this.ReserveBox.SelectedIndexChanged += new System.EventHandler(this.ReserveBox_SelectedIndexChanged);
			// 
			// TitleBar
			// 
			this.TitleBar.BackColor = System.Drawing.Color.Transparent;
			this.TitleBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("TitleBar.BackgroundImage")));
			this.TitleBar.Image = ((System.Drawing.Image)(resources.GetObject("TitleBar.Image")));
			this.TitleBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.TitleBar.Location = new System.Drawing.Point(0, 0);
			this.TitleBar.Name = "TitleBar";
			this.TitleBar.Size = new System.Drawing.Size(410, 72);
			this.TitleBar.TabIndex = 2;
			this.TitleBar.TabStop = false;
			// 
			// NewReserve
			// 
			this.NewReserve.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.NewReserve.Cursor = System.Windows.Forms.Cursors.Hand;
			this.NewReserve.ForeColor = System.Drawing.Color.Black;
			this.NewReserve.Image = ((System.Drawing.Image)(resources.GetObject("NewReserve.Image")));
			this.NewReserve.ImageSize = new System.Drawing.Size(24, 24);
			this.NewReserve.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.NewReserve.Location = new System.Drawing.Point(8, 8);
			this.NewReserve.Name = "NewReserve";
			this.NewReserve.Size = new System.Drawing.Size(128, 24);
			this.NewReserve.TabIndex = 0;
			this.NewReserve.Text = "新しい予約をする";
			this.NewReserve.Click += new System.EventHandler(this.NewReserve_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox1.Location = new System.Drawing.Point(0, 72);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(408, 5);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// timer
			// 
			this.timer.Enabled = true;
			this.timer.Interval = 1000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemHide,
																						this.menuBorder,
																						this.menuExit});
			this.contextMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			// 
			// menuItemHide
			// 
			this.menuItemHide.Index = 0;
			this.menuItemHide.Text = "メインウィンドウの表示/非表示(&W)";
			this.menuItemHide.Click += new System.EventHandler(this.menuItemHide_Click);
			// 
			// menuBorder
			// 
			this.menuBorder.Index = 1;
			this.menuBorder.Text = "-";
			// 
			// menuExit
			// 
			this.menuExit.Index = 2;
			this.menuExit.Text = "アプリケーションの終了(&E)";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// InformationLabelTime
			// 
			this.InformationLabelTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.InformationLabelTime.Location = new System.Drawing.Point(8, 88);
			this.InformationLabelTime.Name = "InformationLabelTime";
			this.InformationLabelTime.Size = new System.Drawing.Size(140, 15);
			this.InformationLabelTime.TabIndex = 4;
			// 
			// InformationLabelStatus
			// 
			this.InformationLabelStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.InformationLabelStatus.Location = new System.Drawing.Point(8, 72);
			this.InformationLabelStatus.Name = "InformationLabelStatus";
			this.InformationLabelStatus.Size = new System.Drawing.Size(140, 15);
			this.InformationLabelStatus.TabIndex = 3;
			// 
			// InformationLabelStartDate
			// 
			this.InformationLabelStartDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.InformationLabelStartDate.Location = new System.Drawing.Point(8, 56);
			this.InformationLabelStartDate.Name = "InformationLabelStartDate";
			this.InformationLabelStartDate.Size = new System.Drawing.Size(140, 15);
			this.InformationLabelStartDate.TabIndex = 2;
			// 
			// InformationLabelRecordingTime
			// 
			this.InformationLabelRecordingTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.InformationLabelRecordingTime.Location = new System.Drawing.Point(8, 40);
			this.InformationLabelRecordingTime.Name = "InformationLabelRecordingTime";
			this.InformationLabelRecordingTime.Size = new System.Drawing.Size(140, 15);
			this.InformationLabelRecordingTime.TabIndex = 1;
			// 
			// InformationLabelStartTime
			// 
			this.InformationLabelStartTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.InformationLabelStartTime.Location = new System.Drawing.Point(8, 24);
			this.InformationLabelStartTime.Name = "InformationLabelStartTime";
			this.InformationLabelStartTime.Size = new System.Drawing.Size(140, 15);
			this.InformationLabelStartTime.TabIndex = 0;
			// 
			// InformationLabelName
			// 
			this.InformationLabelName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.InformationLabelName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.InformationLabelName.Location = new System.Drawing.Point(8, 8);
			this.InformationLabelName.Name = "InformationLabelName";
			this.InformationLabelName.Size = new System.Drawing.Size(140, 15);
			this.InformationLabelName.TabIndex = 0;
			this.InformationLabelName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// StopItem
			// 
			this.StopItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.StopItem.Cursor = System.Windows.Forms.Cursors.Hand;
			this.StopItem.ForeColor = System.Drawing.Color.Black;
			this.StopItem.Image = ((System.Drawing.Image)(resources.GetObject("StopItem.Image")));
			this.StopItem.ImageSize = new System.Drawing.Size(24, 24);
			this.StopItem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.StopItem.Location = new System.Drawing.Point(8, 104);
			this.StopItem.Name = "StopItem";
			this.StopItem.Size = new System.Drawing.Size(136, 24);
			this.StopItem.TabIndex = 3;
			this.StopItem.Text = "録音を強制停止する";
			this.StopItem.Click += new System.EventHandler(this.StopItem_Click);
			// 
			// DeleteItem
			// 
			this.DeleteItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DeleteItem.Cursor = System.Windows.Forms.Cursors.Hand;
			this.DeleteItem.ForeColor = System.Drawing.Color.Black;
			this.DeleteItem.Image = ((System.Drawing.Image)(resources.GetObject("DeleteItem.Image")));
			this.DeleteItem.ImageSize = new System.Drawing.Size(24, 24);
			this.DeleteItem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.DeleteItem.Location = new System.Drawing.Point(8, 72);
			this.DeleteItem.Name = "DeleteItem";
			this.DeleteItem.Size = new System.Drawing.Size(120, 24);
			this.DeleteItem.TabIndex = 2;
			this.DeleteItem.Text = "予約を削除する";
			this.DeleteItem.Click += new System.EventHandler(this.DeleteItem_Click);
			// 
			// EditItem
			// 
			this.EditItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.EditItem.Cursor = System.Windows.Forms.Cursors.Hand;
			this.EditItem.ForeColor = System.Drawing.Color.Black;
			this.EditItem.Image = ((System.Drawing.Image)(resources.GetObject("EditItem.Image")));
			this.EditItem.ImageSize = new System.Drawing.Size(24, 24);
			this.EditItem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.EditItem.Location = new System.Drawing.Point(8, 40);
			this.EditItem.Name = "EditItem";
			this.EditItem.Size = new System.Drawing.Size(128, 24);
			this.EditItem.TabIndex = 1;
			this.EditItem.Text = "予約を編集";
			this.EditItem.Click += new System.EventHandler(this.EditItem_Click);
			// 
			// taskPane1
			// 
			this.taskPane1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.taskPane1.AutoScroll = true;
			this.taskPane1.BackColor = System.Drawing.Color.White;
			this.taskPane1.Controls.Add(this.Reservation);
			this.taskPane1.Controls.Add(this.taskConfigure);
			this.taskPane1.Controls.Add(this.Information);
			this.taskPane1.CornerStyle = VbPowerPack.TaskFrameCornerStyle.Square;
			this.taskPane1.Location = new System.Drawing.Point(0, 80);
			this.taskPane1.Name = "taskPane1";
			this.taskPane1.Size = new System.Drawing.Size(184, 400);
			this.taskPane1.TabIndex = 6;
			// 
			// Reservation
			// 
			this.Reservation.AllowDrop = true;
			this.Reservation.BackColor = System.Drawing.Color.White;
			this.Reservation.CaptionBlend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.None, System.Drawing.Color.CornflowerBlue, System.Drawing.Color.White);
			this.Reservation.CaptionHighlightColor = System.Drawing.SystemColors.ActiveCaption;
			this.Reservation.Controls.Add(this.NewReserve);
			this.Reservation.Controls.Add(this.EditItem);
			this.Reservation.Controls.Add(this.DeleteItem);
			this.Reservation.Controls.Add(this.StopItem);
			this.Reservation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Reservation.Location = new System.Drawing.Point(12, 33);
			this.Reservation.Name = "Reservation";
			this.Reservation.Size = new System.Drawing.Size(160, 135);
			this.Reservation.TabIndex = 1;
			this.Reservation.Text = "予約";
			// 
			// taskConfigure
			// 
			this.taskConfigure.AllowDrop = true;
			this.taskConfigure.BackColor = System.Drawing.Color.White;
			this.taskConfigure.CaptionBlend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.None, System.Drawing.Color.CornflowerBlue, System.Drawing.Color.White);
			this.taskConfigure.CaptionHighlightColor = System.Drawing.SystemColors.ActiveCaption;
			this.taskConfigure.Controls.Add(this.labelConfigure);
			this.taskConfigure.Location = new System.Drawing.Point(12, 201);
			this.taskConfigure.Name = "taskConfigure";
			this.taskConfigure.Size = new System.Drawing.Size(160, 40);
			this.taskConfigure.TabIndex = 5;
			this.taskConfigure.Text = "RadioRecorderの設定";
			// 
			// labelConfigure
			// 
			this.labelConfigure.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelConfigure.ForeColor = System.Drawing.Color.Black;
			this.labelConfigure.Image = ((System.Drawing.Image)(resources.GetObject("labelConfigure.Image")));
			this.labelConfigure.ImageSize = new System.Drawing.Size(24, 24);
			this.labelConfigure.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelConfigure.Location = new System.Drawing.Point(8, 8);
			this.labelConfigure.Name = "labelConfigure";
			this.labelConfigure.Size = new System.Drawing.Size(120, 24);
			this.labelConfigure.TabIndex = 0;
			this.labelConfigure.Text = "設定を変更する";
			this.labelConfigure.Click += new System.EventHandler(this.labelConfigure_Click);
			// 
			// Information
			// 
			this.Information.AllowDrop = true;
			this.Information.BackColor = System.Drawing.Color.Transparent;
			this.Information.CaptionBlend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.None, System.Drawing.Color.CornflowerBlue, System.Drawing.Color.White);
			this.Information.CaptionHighlightColor = System.Drawing.SystemColors.ActiveCaption;
			this.Information.Controls.Add(this.InformationLabelName);
			this.Information.Controls.Add(this.InformationLabelStartTime);
			this.Information.Controls.Add(this.InformationLabelRecordingTime);
			this.Information.Controls.Add(this.InformationLabelStartDate);
			this.Information.Controls.Add(this.InformationLabelStatus);
			this.Information.Controls.Add(this.InformationLabelTime);
			this.Information.Location = new System.Drawing.Point(12, 274);
			this.Information.Name = "Information";
			this.Information.Size = new System.Drawing.Size(160, 110);
			this.Information.TabIndex = 3;
			this.Information.Text = "情報";
			// 
			// blendPanel1
			// 
			this.blendPanel1.Blend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.None, System.Drawing.Color.White, System.Drawing.Color.White);
			this.blendPanel1.Location = new System.Drawing.Point(176, 80);
			this.blendPanel1.Name = "blendPanel1";
			this.blendPanel1.Size = new System.Drawing.Size(232, 344);
			this.blendPanel1.TabIndex = 7;
			// 
			// notificationWindow
			// 
			this.notificationWindow.Blend = new VbPowerPack.BlendFill(VbPowerPack.BlendStyle.Linear, System.Drawing.Color.CornflowerBlue, System.Drawing.SystemColors.Window);
			this.notificationWindow.CornerImage = ((System.Drawing.Image)(resources.GetObject("notificationWindow.CornerImage")));
			this.notificationWindow.DefaultText = null;
			this.notificationWindow.DefaultTimeout = 5000;
			this.notificationWindow.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.notificationWindow.ForeColor = System.Drawing.SystemColors.ControlText;
			this.notificationWindow.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.notificationWindow.ShowStyle = VbPowerPack.NotificationShowStyle.Roll;
			// 
			// RadioRecorder
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(408, 479);
			this.Controls.Add(this.taskPane1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.TitleBar);
			this.Controls.Add(this.ReserveBox);
			this.Controls.Add(this.blendPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "RadioRecorder";
			this.Text = "RadioRecorder";
			this.Resize += new System.EventHandler(this.RadioRecorder_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RadioRecorder_Closing);
			this.taskPane1.ResumeLayout(false);
			this.Reservation.ResumeLayout(false);
			this.taskConfigure.ResumeLayout(false);
			this.Information.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args) 
		{
			// A FileNotFoundException that escapes Run is shown as a message rather than crashing.
			// A file name that contains Microsoft.DirectX gets an extra hint about installing that
			// runtime.
			try
			{
				System.Windows.Forms.Application.Run(new RadioRecorder());
			}
			catch(FileNotFoundException ex)
			{
				string strError;

				if(ex.FileName.IndexOf("Microsoft.DirectX") != -1)
				{
					strError = "ファイル" + ex.FileName + "が見つかりませんでした" + "\nManaged DirectXがインストールされていない可能性があります。";
				}
				else
				{
					strError = "ファイル" + ex.FileName + "が見つかりませんでした";
				}
				
				MessageBox.Show(strError, "FileNotFoundException", MessageBoxButtons.OK, MessageBoxIcon.Error);	
			}
		}

		/// <summary>
		/// The MB_ constants below are passed to MessageBeep as the sound type. MB_ICONQUESTION
		/// (0x20) is also cast to MessageBoxIcon, where it equals MessageBoxIcon.Question.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="MessageBeep")]
		private static extern int MessageBeep(uint n);
		[DllImport("winmm.dll", EntryPoint="PlaySound")]
		private static extern int PlaySound([MarshalAs(UnmanagedType.LPStr)] string pszSound, int hModule, int dwFlags);
		private const int MB_OK = 0x00;
		private const int MB_ICONHAND = 0x00000010;
		private const int MB_ICONQUESTION = 0x00000020;
		private const int MB_ICONEXCLAMATION = 0x00000030;
		private const int MB_ICONASTERISK = 0x00000040;
		private const int SND_SYNC = 0x0000;
		private const int SND_ASYNC = 0x0001;
		private const int SND_MEMORY = 0x0004;
		private const int SND_LOOP = 0x0008;
		private const int SND_NOSTOP = 0x0010;
		private const int SND_NOWAIT = 0x00002000;

		/// <summary>
		/// SND_ASYNC makes PlaySound return at once, so the timer tick is not held up while the
		/// sound plays.
		/// </summary>
		private void PlayNotificationSound()
		{
			PlaySound(SystemNotificationSound, 0, SND_ASYNC);
		}

		/// <summary>
		/// The dialog's defaults come from the current settings. On OK the new reservation is added
		/// already checked, so the next timer tick can start it. The dialog is disposed whether or
		/// not OK was chosen.
		/// </summary>
		private void NewReserve_Click(object sender, System.EventArgs e)
		{
			MP3RecordingThreadWrapper thread;
			ReserveDialog f = new ReserveDialog();
			f.defaultSaveLocation = configureDialog.infoSaveLocation;
			f.defaultBitRate = configureDialog.infoBitRate;
			f.defaultMode = (Wizard.RECORDING_MODE)configureDialog.infoMode;
			if (f.ShowDialog() == DialogResult.OK)
			{
				thread = (MP3RecordingThreadWrapper)f.infoReservation;				
				ReserveBox.Items.Add(new ExtendedCheckedItem((Object)thread, CheckState.Checked));
			}
			f.Dispose();
		}

		private void ReserveBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ReLayout();
		}

		/// <summary>
		/// Called on selection change and after every start or stop so that the frames match
		/// IsCapturing. The controls are not disposed, only removed and re-added, so the same
		/// labels are reused.
		/// </summary>
		private void ReLayout()
		{
			Reservation.Controls.Clear();
			Information.Controls.Clear();
			GC.Collect();

			if(ReserveBox.SelectedIndex == -1)
			{
				Reservation.Controls.Add(NewReserve);
			}
			else
			{
				ExtendedCheckedItem item;

				item = (ExtendedCheckedItem)ReserveBox.Items[ReserveBox.SelectedIndex];

				MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;

				InformationLabelName.AutoSize = false;
				InformationLabelName.Text = thread.ReservationName;
				InformationLabelName.AutoSize = true;

				// RecordingCondition 0 is a one-time recording on StartTime's date; any other
				// value repeats on the days set in get_DayOfWeek. Index 0 is Sunday, as in
				// DateTime.DayOfWeek, so days 1 and 3 give "録音曜日: 月水".
				if(thread.RecordingCondition == 0)
				{
					InformationLabelStartDate.Text = String.Format("録音日: {0}", thread.StartTime.ToString("D"));
				}
				else
				{
					InformationLabelStartDate.Text = "録音曜日: ";
					string[] dayofweekstr = {"日", "月", "火", "水", "木", "金", "土"};
					for(int i = 0; i < 7; i++)
					{
						if(thread.get_DayOfWeek(i) == true)
							InformationLabelStartDate.Text += dayofweekstr[i];
					}
				}

				InformationLabelStartTime.Text = String.Format("開始時間: {0}", thread.StartTime.ToString("T"));
				InformationLabelRecordingTime.Text = String.Format("録音時間: {0}", thread.RecordingTime.ToString());

				if(thread.IsCapturing == true)
				{
					InformationLabelStatus.Text = "状態: 録音中";
				}
				else
				{
					InformationLabelStatus.Text = "状態: 停止中";
				}

				Reservation.Controls.Add(NewReserve);
				Reservation.Controls.Add(EditItem);
				Reservation.Controls.Add(DeleteItem);

				Information.Controls.Add(InformationLabelName);
				Information.Controls.Add(InformationLabelStartDate);
				Information.Controls.Add(InformationLabelStartTime);
				Information.Controls.Add(InformationLabelRecordingTime);
				Information.Controls.Add(InformationLabelStatus);

				// StopItem and the elapsed-time label only make sense while recording; timer_Tick
				// keeps InformationLabelTime current.
				if(thread.IsCapturing == true)
				{
					Reservation.Controls.Add(StopItem);
					Information.Controls.Add(InformationLabelTime);
				}
			}
			
			this.ResizeTaskFrame(Reservation, 5);
			this.ResizeTaskFrame(Information, 0);
		}

		private void DeleteItem_Click(object sender, System.EventArgs e)
		{
			ExtendedCheckedItem item;
			MP3RecordingThreadWrapper thread;
			
			// A running recording is stopped before its item is removed, so no wrapper leaves the
			// list while still capturing. Declining either question leaves everything unchanged.
			if(ReserveBox.SelectedIndex != -1)
			{
				if(DialogResult.Yes == MessageBox.Show("選択した予約を削除してもよろしいですか？", "確認", MessageBoxButtons.YesNo, (MessageBoxIcon)MB_ICONQUESTION, MessageBoxDefaultButton.Button2))
				{
					item = (ExtendedCheckedItem)ReserveBox.SelectedItem;
					thread = (MP3RecordingThreadWrapper)item.Object;
					if(thread.IsCapturing == true)
					{
						if(DialogResult.No == MessageBox.Show("現在録音中ですがよろしいですか？", "確認", MessageBoxButtons.YesNo, (MessageBoxIcon)MB_ICONQUESTION, MessageBoxDefaultButton.Button2) )
							return;
						thread.Stop();
						ReLayout();
					}
					ReserveBox.Items.RemoveAt(ReserveBox.SelectedIndex);

					Information.Controls.Clear();
				}
			}
		}

		/// <summary>
		/// The selected wrapper is handed to the dialog. IsCapturing is saved before the dialog and
		/// put back after OK so that editing does not change the running state timer_Tick relies
		/// on. The item is replaced at the same index with its old check state.
		/// </summary>
		private void EditItem_Click(object sender, System.EventArgs e)
		{
			int index;
			if(ReserveBox.SelectedIndex != -1)
			{
				ReserveDialog f = new ReserveDialog();
				index = ReserveBox.SelectedIndex;
				ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[index];
				f.infoReservation = (MP3RecordingThreadWrapper)item.Object;

				bool oldCapturing = f.infoReservation.IsCapturing;

				if(f.ShowDialog() == DialogResult.OK)
				{
					CheckState state = item.State;
					f.infoReservation.IsCapturing = oldCapturing;
					ReserveBox.Items.RemoveAt(index);
					ReserveBox.Items.Insert(index, new ExtendedCheckedItem((Object)f.infoReservation, state));
				}
				f.Dispose();
			}
		}

		/// <summary>
		/// The first pass returns early when nothing is checked. The second pass handles each
		/// checked reservation: a running one is stopped after RecordingTime, and an idle one is
		/// started when now lies inside its window.
		/// </summary>
		private void timer_Tick(object sender, System.EventArgs e)
		{
			ExtendedCheckedItem item;
			MP3RecordingThreadWrapper thread;
			TimeSpan work;

			int cnt = 0;
			for(int i = 0; i < ReserveBox.Items.Count; i ++)
			{
				ExtendedCheckedItem item1 = ReserveBox.Items[ i ] as ExtendedCheckedItem;

				if(item1 != null && item1.State == CheckState.Checked)
				{
					cnt ++;
				}
			}

			if(cnt <= 0)
				return;

			for(int i = 0; i < ReserveBox.Items.Count; i++)
			{
				item = (ExtendedCheckedItem)ReserveBox.Items[i];

				if(item.State == CheckState.Checked)
				{
					thread = (MP3RecordingThreadWrapper)item.Object;
					// The night-program setting is copied onto each active wrapper every tick, so
					// a settings change applies without editing reservations.
					thread.isNightProgram = configureDialog.infoNightProgram;

					if(thread.IsCapturing == true)
					{
						// StartedTime is the scheduled start, not the moment Start succeeded. A
						// recording begun late therefore still ends at the scheduled end.
						work = DateTime.Now - thread.StartedTime;
						if(i == ReserveBox.SelectedIndex)
						{
							InformationLabelStatus.Text = "状態: 録音中";
							InformationLabelTime.Text = String.Format("{0:D2}:{1:D2}:{2:D2}", work.Hours, work.Minutes, work.Seconds);
						}

						// Stopping happens on the first tick after RecordingTime is exceeded.
						// Example: 21:00 start with 01:00:00 stops at about 22:00:01.
						if(thread.RecordingTime < work)
						{
							MessageBeep(MB_ICONASTERISK);

							string message;
							message = "録音を停止しました\n\n" + String.Format("{0}", thread.ReservationName);

							if(configureDialog.infoDisableNotification == false)
								notificationWindow.Notify(message);

							thread.Stop();

							// The end command gets the recorded file's name in quotes as its only
							// argument. A launch failure is ignored so that the stop is still
							// shown.
							if(configureDialog.infoEndCall != "" && configureDialog.infoEndCall != null)
							{
								try
								{
									ProcessStartInfo psi = new ProcessStartInfo(configureDialog.infoEndCall, "\"" + thread.CapturingFileName + "\"");
									Process.Start(psi);
								}
								catch(Exception)
								{
									
								}
							}

							ReLayout();

							// One-time reservations are unchecked so they cannot be looked at
							// again. Reassigning Items[i] makes the list show the changed state.
							if(thread.RecordingCondition == 0)
							{
								item.State = CheckState.Unchecked;
								ReserveBox.Items[i] = item;
							}					
						}
					}
					else
					{
						if(i == ReserveBox.SelectedIndex)
							InformationLabelStatus.Text = "状態: 停止中";

						// A one-time reservation uses StartTime as is.
						if(thread.RecordingCondition == 0)
						{
							thread.StartedTime = thread.StartTime;
						}
						else
						{
							//曜日チェック
							if(thread.get_DayOfWeek((int)DateTime.Now.DayOfWeek) == false)
								continue;

							// A weekly reservation uses today's date with StartTime's time of day,
							// and days that are not enabled are skipped.
							thread.StartedTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 
								thread.StartTime.Hour, thread.StartTime.Minute, thread.StartTime.Second);
						}


						TimeSpan workts = DateTime.Now - thread.StartedTime;

						// Both bounds are strict. Example: 21:00 with 01:00:00 starts on any tick
						// from 21:00:01 to 21:59:59, including after a late application start. A
						// tick at exactly 21:00:00 waits one more second.
						if(workts < thread.RecordingTime && new TimeSpan(0, 0, 0) < workts )
						{
							MessageBeep(MB_ICONQUESTION);

							string temp;
							
							temp = thread.ReservationName + "\n録音時間: " + thread.RecordingTime;
							
							string message;
							message = "録音を開始しました\n\n" + temp;

							if(configureDialog.infoDisableNotification == false)
								notificationWindow.Notify(message);

							PlayNotificationSound();

							// If Start fails, the item is unchecked so the failure is not retried,
							// and the error shown every second. The begin command runs only after
							// a successful start.
							if(!thread.Start(configureDialog.infoFilenameFormat))
							{
								item.State = CheckState.Unchecked;
								ReserveBox.Items[i] = item;
								MessageBox.Show("スレッドの生成に失敗しました");
							}
							else if(configureDialog.infoBeginCall != "" && configureDialog.infoBeginCall != null)
							{
								try
								{
									ProcessStartInfo psi = new ProcessStartInfo(configureDialog.infoBeginCall, "\"" + thread.CapturingFileName + "\"");
									Process.Start(psi);
								}
								catch(Exception)
								{
									
								}
							}

							ReLayout();
						}
					}
				}
			}		
		}

		private void RadioRecorder_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Application.Exit closes this window again: Exit has already saved, so it just closes.
			if(exiting)
				return;

			if(MessageBox.Show("RadioRecorderを終了してもよろしいですか？", "確認", MessageBoxButtons.YesNo, (MessageBoxIcon)MB_ICONQUESTION, MessageBoxDefaultButton.Button2)
				== DialogResult.No)
			{
				e.Cancel = true;
				return;
			}

			// Exit returns false when the user refuses to stop running recordings, which cancels
			// the close.
			e.Cancel = !Exit(false);
		}

		/// <summary>
		/// isForce skips the question about running recordings. Every wrapper is then stopped
		/// before saving, so no file is left open. reservations are written before settings. An
		/// exception from either write propagates before exiting is set, so the application keeps
		/// running.
		/// </summary>
		private bool Exit(bool isForce)
		{
			bool IsCapturing = false;

			for(int i = 0; i < ReserveBox.Items.Count; i++)
			{
				ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[i];
				MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
				if(thread.IsCapturing)
				{
					IsCapturing = true;
					break;
				}
			}

			if(IsCapturing && !isForce && (DialogResult.No == MessageBox.Show("現在録音中のものがありますが終了してもよろしいですか？",
				"確認", MessageBoxButtons.YesNo, (MessageBoxIcon)MB_ICONQUESTION, MessageBoxDefaultButton.Button2)))
				return false;

			for(int i = 0; i < ReserveBox.Items.Count; i++)
			{
				ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[i];
				MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
				thread.Stop();
			}

			// Serialize takes each check state from ReserveBox.Items[i], so these arrays must keep
			// the list's order.
			MP3RecordingThreadWrapper[] thread2 = new MP3RecordingThreadWrapper[ReserveBox.Items.Count];
			CheckState[] state = new CheckState[ReserveBox.Items.Count];

			for(int i = 0; i < ReserveBox.Items.Count; i ++)
			{
				ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[i];
				thread2[i] = (MP3RecordingThreadWrapper)item.Object;
				state[i] = item.State;
			}
			
			Serialize(thread2, state, ReserveBox.Items.Count);

			SoapFormatter formatter = new SoapFormatter();
			using(System.IO.Stream stream = new System.IO.FileStream(@".\configure.xml", System.IO.FileMode.Create))
			{
				formatter.Serialize(stream, configureDialog);
			}


			exiting = true;
			System.Windows.Forms.Application.Exit();
			return true;
		}

		/// <summary>
		/// Reads the file as a stream. A RecordingThread start element creates a new wrapper, each
		/// known child element is read by stepping onto its text node, and the RecordingThread end
		/// element adds the wrapper with the last CheckState seen. Child elements found before any
		/// RecordingThread throw NullReferenceException.
		/// </summary>
		private void Deserialize() 
		{
			try
			{
				XmlTextReader reader = new System.Xml.XmlTextReader(@".\recinfo.xml");
				// No external resources are resolved while reading.
				reader.XmlResolver = null;

				int count = 0;
				bool flag = false;
				MP3RecordingThreadWrapper th = null;

				try
				{
					while(!reader.EOF)
					{
						reader.Read();
						switch(reader.NodeType)
						{
							case XmlNodeType.EndElement:
								switch(reader.Name)
								{
									case "RecordingThread":
										ReserveBox.Items.Add(new ExtendedCheckedItem((Object)th, flag == true ? CheckState.Checked : CheckState.Unchecked));
										th = null;
										count ++;
										break;
								}
								break;
							case XmlNodeType.Element:
								switch(reader.Name)
								{
									case "ReservationName":
										reader.Read();
										th.ReservationName = reader.Value;
										break;
									case "SaveLocation":
										reader.Read();
										th.SaveLocation = reader.Value;
										break;
									case "StartTime":
										reader.Read();
										// Both DateTime.Parse and Serialize's ToString use the
										// current culture, so the file reads back only under the
										// same culture settings.
										th.StartTime = DateTime.Parse(reader.Value);
										break;
									case "RecordingTime":
										reader.Read();
										th.RecordingTime = TimeSpan.Parse(reader.Value);
										break;
									case "BitRate":
										reader.Read();
										th.BitRate = Int32.Parse(reader.Value);
										break;
									case "Mode":
										reader.Read();
										th.Mode = Int32.Parse(reader.Value);
										break;
									case "RecordingCondition":
										reader.Read();
										// Only "0" means one-time; any other text becomes the
										// weekly condition 1.
										if(reader.Value == "0")
											th.RecordingCondition = 0;
										else
											th.RecordingCondition = 1;
										break;
									case "Device":
										// Device wraps a Guid element, so the first Read reaches
										// the Guid start tag and the second reaches its text.
										reader.Read();
										reader.Read();
										th.set_Device(new Guid(reader.Value));
										break;
									case "DayOfWeek":
										// Each day takes three Reads: the DateN start tag, its
										// True/False text, and its end tag. This works only
										// because the writer adds no whitespace nodes between
										// elements.
										for(int i = 0; i < 7; i ++)
										{
											reader.Read();
											reader.Read();
											bool dayFlag = Boolean.Parse(reader.Value);
											th.set_DayOfWeek(i, dayFlag);

											reader.Read();
										}
										break;
									case "CheckState":
										reader.Read();		// CheckState
										flag = Boolean.Parse(reader.Value);
										break;
									case "RecordingThread":
										th = new MP3RecordingThreadWrapper();
										break;
								}
								break;
						}
					}
				}
				finally
				{
					reader.Close();
				}
			}
			catch(FileNotFoundException)
			{
				
			}
		}

		/// <summary>
		/// Writes one RecordingThread per wrapper in list order. Device holds a nested Guid
		/// element, and DayOfWeek holds Date0 to Date6. Deserialize relies on exactly this nesting.
		/// </summary>
		private void Serialize(MP3RecordingThreadWrapper[] thread, CheckState[] state, int count)
		{
			XmlTextWriter writer = new XmlTextWriter(@".\recinfo.xml", System.Text.Encoding.UTF8);

			try
			{
				writer.WriteStartDocument();	// XML Header
				// Document
				writer.WriteStartElement("Reservations");
				writer.WriteStartAttribute("Count", "");
				writer.WriteString(count.ToString());
				writer.WriteEndAttribute();

				for(int i = 0; i < count; i ++)
				{		
					writer.WriteStartElement("RecordingThread");

						writer.WriteStartElement("ReservationName");
						writer.WriteString(thread[i].ReservationName);
						writer.WriteEndElement();

						writer.WriteStartElement("SaveLocation");
						writer.WriteString(thread[i].SaveLocation);
						writer.WriteEndElement();

						writer.WriteStartElement("StartTime");
						writer.WriteString(thread[i].StartTime.ToString());
						writer.WriteEndElement();

						writer.WriteStartElement("RecordingTime");
						writer.WriteString(thread[i].RecordingTime.ToString());
						writer.WriteEndElement();

						writer.WriteStartElement("RecordingCondition");
						writer.WriteString(thread[i].RecordingCondition.ToString());
						writer.WriteEndElement();

						writer.WriteStartElement("BitRate");
						writer.WriteString(thread[i].BitRate.ToString());
						writer.WriteEndElement();

						writer.WriteStartElement("Mode");
						writer.WriteString(thread[i].Mode.ToString());
						writer.WriteEndElement();				

						writer.WriteStartElement("Device");

							writer.WriteStartElement("Guid");
							writer.WriteString(thread[i].Device.Guid.ToString());
							writer.WriteEndElement();

						writer.WriteEndElement();

						writer.WriteStartElement("DayOfWeek");

							for(int j = 0; j < 7; j ++)
							{
								writer.WriteStartElement(String.Concat( "Date", j));
								writer.WriteString(thread[i].get_DayOfWeek(j).ToString());
								writer.WriteEndElement();
							}

						writer.WriteEndElement();

						writer.WriteStartElement("CheckState");
						ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[i];
						// The check state is stored as True or False, which Deserialize turns back
						// into Checked or Unchecked.
						bool fl = item.State == CheckState.Checked ? true : false;
						writer.WriteString(fl.ToString());
						writer.WriteEndElement();

					writer.WriteEndElement(); // RecordingThread
				}

				writer.WriteEndElement(); // Reservations
				writer.WriteEndDocument(); // XML End
			}
			finally
			{
				writer.Close();
			}
		}

		/// <summary>
		/// After stopping, the item is unchecked. Otherwise the next tick would find it idle inside
		/// its window and start it again.
		/// </summary>
		private void StopItem_Click(object sender, System.EventArgs e)
		{
			if(ReserveBox.SelectedIndex != -1)
			{
				if(MessageBox.Show("録音を停止してもよろしいですか？", "確認", MessageBoxButtons.YesNo, (MessageBoxIcon)MB_ICONQUESTION, MessageBoxDefaultButton.Button2) == DialogResult.No)
					return;
				ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[ReserveBox.SelectedIndex];
				MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
				thread.Stop();
				ReLayout();

				item.State = CheckState.Unchecked;
				ReserveBox.Items[ReserveBox.SelectedIndex] = item;
			}
		}

		private void menuItemHide_Click(object sender, System.EventArgs e)
		{
			// Showing a window that was minimized raises Resize while it is still minimized, which
			// would hide it again: it is shown restored, with RadioRecorder_Resize held back.
			this.Resize -= new System.EventHandler(this.RadioRecorder_Resize);
			this.Visible = !this.Visible;
			this.WindowState = FormWindowState.Normal;
			this.Resize += new System.EventHandler(this.RadioRecorder_Resize);
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			// The result is ignored. If the user declines, the application simply keeps running.
			Exit(false);
		}

		//開始-開始，開始-終了，終了-開始，終了-終了
		bool IsOverlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
		{
			//開始-開始
			if(start1 == start2)
			{
				return true;
			}

			//開始-終了
			if(start1 < start2 && start2 < end1)
			{
				return true;
			}

			//終了-開始
			if(start1 < end2 && end2 < end1)
			{
				return true;
			}

			//包含
			if(start2 < start1 && start1 < end2 &&
				start2 < end1 && end1 < end2)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Setting NewValue back to Checked refuses the uncheck, so a recording that is running
		/// stays under the timer's control until it is stopped.
		/// </summary>
		private void ReserveBox_ClickedEvent(object sender, ExtendedCheckedListBoxEventArg e)
		{
			ExtendedCheckedItem item = (ExtendedCheckedItem)ReserveBox.Items[e.Index];
			MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;

			if(e.NewValue == CheckState.Unchecked && thread.IsCapturing)
			{
				MessageBox.Show("録音中なのでチェックを外せません" + "\n録音を強制停止を押してください", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.NewValue = CheckState.Checked;
			}
		}

		private void labelConfigure_Click(object sender, System.EventArgs e)
		{
			// The dialog's result is ignored. Settings are read from configureDialog each time
			// they are used, and Exit saves them.
			configureDialog.ShowDialog();
		}

		private void RadioRecorder_Resize(object sender, System.EventArgs e)
		{
			// Minimizing hides the form to the tray and shows a balloon saying how to quit.
			// menuItemHide_Click shows the form again.
			if(this.WindowState == FormWindowState.Minimized)
			{
				this.Hide();
				notifyBalloonIcon.ModiNotifyBox(this.Icon.Handle, "RadioRecorder", "RadioRecorder",
					"RadioRecorderはタスクトレイに常駐しています。\n終了するにはアイコンを右クリックして\n「アプリケーションの終了」を選択してください。");
			}
		}
	}
}
