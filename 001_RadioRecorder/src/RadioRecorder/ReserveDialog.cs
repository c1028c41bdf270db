/*
 * Runs a six-page wizard that creates or edits one recording reservation held in an
 * MP3RecordingThreadWrapper. On load, an existing reservation's fields are copied into the pages.
 * Otherwise a new wrapper is made, and the pages get the public default save location, bit rate
 * and mode, which must be set before the dialog loads. Next checks the current page's isValid
 * before moving on. Pressing it on the last page copies every page's values back into the wrapper
 * and closes with OK. Only the page on show sits in Controls, swapped as currentPage_ changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RadioRecorderNative;
using RadioRecorder.Wizard;

namespace RadioRecorder
{
  /// <summary>
  /// 予約ダイアログ
  /// </summary>
  public class ReserveDialog : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button NextButton;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button BackButton;

    private wizardWelcomePage wizardWelcomePage_   = null;
    private wizardReserveName wizardReserveName_   = null;
    private wizardRecordingDate wizardRecordingDate_ = null;
    private wizardRecordingDevice wizardRecordingDevice_ = null;
    private wizardRecordingQuality wizardRecordingQuality_ = null;
    private wizardFinishPage wizardFinishPage_ = null;
    private OriginalControl.BorderLine borderLine1;

    private System.Collections.ArrayList WizardPages_ = null;

    /// <summary>
    /// デフォルトの保存元を読み取るか、設定します。
    /// </summary>
    public string defaultSaveLocation;
    /// <summary>
    /// デフォルトのビットレートを読み取るか、設定します。
    /// </summary>
    public int defaultBitRate;
    /// <summary>
    /// デフォルトのモードを読み取るか、設定します。
    /// </summary>
    public RECORDING_MODE defaultMode;

    /// <summary>
    /// Index into WizardPages_ of the page on show, from 0 to Count-1 while the dialog is open.
    /// </summary>
    private int currentPage_ = 0;
    private MP3RecordingThreadWrapper recordingthread_ = null;
    /// <summary>
    /// 予約情報を読み取るか、設定します。
    /// </summary>
    public MP3RecordingThreadWrapper infoReservation 
    {
      get { return this.recordingthread_; }
      set { this.recordingthread_ = value; }
    }

    /// <summary>
    ///  必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ReserveDialog()
    {
      InitializeComponent();
      WizardPages_ = new System.Collections.ArrayList();
      // The order of this array is the order the pages are shown and the indices currentPage_
      // walks through.
      this.WizardPages_.AddRange( new wizardPageBase[] { wizardWelcomePage_ = new wizardWelcomePage(),
                                                         wizardReserveName_ = new wizardReserveName(),
                                                         wizardRecordingDate_ = new wizardRecordingDate(),
                                                         wizardRecordingDevice_ = new wizardRecordingDevice(),
                                                         wizardRecordingQuality_ = new wizardRecordingQuality(),
                                                         wizardFinishPage_ = new wizardFinishPage()} );
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        // Only the page on show is in Controls; the others are disposed here.
        foreach (wizardPageBase tmppagebase in WizardPages_)
        {
          tmppagebase.Dispose();
        }
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    private void InitializeComponent()
    {
      this.BackButton = new System.Windows.Forms.Button();
      this.NextButton = new System.Windows.Forms.Button();
      this.cancelButton = new System.Windows.Forms.Button();
      this.borderLine1 = new OriginalControl.BorderLine();
      this.SuspendLayout();
      // 
      // BackButton
      // 
      this.BackButton.Location = new System.Drawing.Point(272, 336);
      this.BackButton.Name = "BackButton";
      this.BackButton.TabIndex = 2;
      this.BackButton.Text = "< 戻る(&B)";
      this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
      // 
      // NextButton
      // 
      this.NextButton.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.NextButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.NextButton.Location = new System.Drawing.Point(344, 336);
      this.NextButton.Name = "NextButton";
      this.NextButton.Size = new System.Drawing.Size(80, 23);
      this.NextButton.TabIndex = 0;
      this.NextButton.Text = "次へ(&N) >";
      this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
      // 
      // cancelButton
      // 
      this.cancelButton.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.cancelButton.Location = new System.Drawing.Point(448, 336);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(80, 23);
      this.cancelButton.TabIndex = 0;
      this.cancelButton.Text = "キャンセル";
      this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
      // 
      // borderLine1
      // 
      this.borderLine1.Location = new System.Drawing.Point(0, 325);
      this.borderLine1.Name = "borderLine1";
      this.borderLine1.Size = new System.Drawing.Size(534, 8);
      this.borderLine1.TabIndex = 3;
      // 
      // ReserveDialog
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(536, 365);
      this.Controls.Add(this.borderLine1);
      this.Controls.Add(this.BackButton);
      this.Controls.Add(this.NextButton);
      this.Controls.Add(this.cancelButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ReserveDialog";
      this.Text = "ReserveDialog";
      this.Load += new System.EventHandler(this.ReserveDialog_Load);
      this.ResumeLayout(false);
    }

    private void ReserveDialog_Load(object sender, System.EventArgs e)
    {
      if (recordingthread_ != null)
      {
        RestoreSettings();

      }
      else
      {
        SetDefaultSetting();
      }

      // recordingthread_ is non-null here because SetDefaultSetting creates it; while it is
      // capturing, every page gets DisableStaticConfiguration, whose effect each page defines.
      if (recordingthread_.IsCapturing == true)
      {
        foreach (wizardPageBase tmppagebase in WizardPages_)
        {
          tmppagebase.DisableStaticConfiguration();
        }
      }

      BackButton.Enabled = false;
      // The wizard starts on page 0 with Back disabled.
      this.Controls.Add( (System.Windows.Forms.UserControl)WizardPages_[0]);
    }

    private void SetDefaultSetting()
    {
      recordingthread_ = new MP3RecordingThreadWrapper();
      this.wizardReserveName_.infoSavePath = defaultSaveLocation;
      this.wizardRecordingQuality_.infoBitRate = defaultBitRate;
      this.wizardRecordingQuality_.infoMode = defaultMode;
    }

    private void NextButton_Click(object sender, System.EventArgs e)
    {
      wizardPageBase currentpage = (wizardPageBase)WizardPages_[currentPage_];
      if(currentpage.isValid() == false) { return; }

      currentPage_++;

      // With six pages, clicking Next on page 5 makes currentPage_ 6; since 6 < 7, the reservation
      // is saved and the dialog closes instead of showing another page.
      if(WizardPages_.Count < currentPage_+1)
      {
        this.DialogResult = DialogResult.OK;
        SaveSettings();
        this.Close();
        return;
      }

      // Reaching the last page (index 5 of 6) relabels Next as the finish button.
      if(WizardPages_.Count == currentPage_+1)
      {
        NextButton.Text = "終了(&E)";
      }

      BackButton.Enabled = true;

      this.Controls.Remove((System.Windows.Forms.UserControl)WizardPages_[currentPage_-1]);
      this.Controls.Add( (System.Windows.Forms.UserControl)WizardPages_[currentPage_]);
    }

    private void BackButton_Click(object sender, System.EventArgs e)
    {
      // Leaving the last page puts back the Next label.
      if(WizardPages_.Count <= currentPage_ +1)
      {
        NextButton.Text = "次へ(&N) >";
      }

      currentPage_--;
      // Back is disabled once page 0 is reached.
      if(currentPage_ < 1)
      {
        BackButton.Enabled = false;
      }

      this.Controls.Remove((System.Windows.Forms.UserControl)WizardPages_[currentPage_+1]);	
      this.Controls.Add( (System.Windows.Forms.UserControl)WizardPages_[currentPage_]);
    }

    private void SaveSettings()
    {
      recordingthread_.ReservationName = wizardReserveName_.infoReserveName;
      recordingthread_.SaveLocation  = wizardReserveName_.infoSavePath;

      // The wrapper's indexer holds one flag per day of week, indices 0 to 6, copied one by one
      // from the date page.
      for(int tmpindex=0;tmpindex<7;tmpindex++)
      {
        recordingthread_[tmpindex] = wizardRecordingDate_.infoDayOfWeek[tmpindex];
      }

      recordingthread_.RecordingCondition = (int)wizardRecordingDate_.infoRecordingCondition;
      recordingthread_.RecordingTime = wizardRecordingDate_.infoRecordingTime;
            
      System.DateTime dateTime = wizardRecordingDate_.infoReserveDate;
      System.DateTime timeTime = wizardRecordingDate_.infoReserveTime;

      // Joins year, month and day from the date picker with hour, minute and second from the time
      // picker; milliseconds are dropped.
      recordingthread_.StartTime = new System.DateTime(dateTime.Year,
                                                       dateTime.Month,
                                                       dateTime.Day,
                                                       timeTime.Hour,
                                                       timeTime.Minute,
                                                       timeTime.Second);

      recordingthread_.Device  = wizardRecordingDevice_.infoRecordingDevice;
      recordingthread_.BitRate = wizardRecordingQuality_.infoBitRate;
      recordingthread_.Mode    = (int)wizardRecordingQuality_.infoMode;
    }

    private void RestoreSettings()
    {
      wizardReserveName_.infoReserveName = recordingthread_.ReservationName;
      wizardReserveName_.infoSavePath    = recordingthread_.SaveLocation;

      for(int tmpindex=0;tmpindex<7;tmpindex++)
      {
        wizardRecordingDate_.infoDayOfWeek[tmpindex] = recordingthread_[tmpindex];
      }
      wizardRecordingDate_.infoRecordingCondition = (RECORDING_CONDITION)recordingthread_.RecordingCondition;
      wizardRecordingDate_.infoRecordingTime  = recordingthread_.RecordingTime;
      System.DateTime tmptime = recordingthread_.StartTime;
      // Both pickers receive the full start time; SaveSettings later reads only the date part of
      // one and the time part of the other.
      wizardRecordingDate_.infoReserveDate = tmptime;
      wizardRecordingDate_.infoReserveTime = tmptime;

      wizardRecordingDevice_.infoRecordingDevice = recordingthread_.Device;
      wizardRecordingQuality_.infoBitRate        = recordingthread_.BitRate;
      wizardRecordingQuality_.infoMode           = (RECORDING_MODE)recordingthread_.Mode;
    }

    private void cancelButton_Click(object sender, System.EventArgs e)
    {
      // Button2 (No) is the default, so pressing Enter keeps the dialog open; only Yes discards
      // the input and closes with Cancel.
      if(DialogResult.Yes == MessageBox.Show ( @"ここでキャンセルすると入力した内容がすべて失われますがよろしいですか？", @"確認",
        MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2))
      {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
      }
    }
  }
}
