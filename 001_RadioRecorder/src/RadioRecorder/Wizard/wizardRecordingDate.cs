/*
 * Wizard page for when to record: a start time, a duration, and either one date or a set of
 * weekdays. The info* properties keep that state apart from the controls. The constructor seeds
 * defaults, the Load handler copies the properties into the controls, and isValid copies the
 * controls back. A caller can therefore set the properties before the page loads and read them
 * once isValid returns true. DateSpecified_CheckedChanged enables the date picker or the weekday
 * list to match the chosen radio button.
 */
namespace RadioRecorder.Wizard
{
    using OriginalControl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class wizardRecordingDate : wizardPageBase
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private PictureBox pictureBox2;
        private Label label4;
        private DateTimePicker ReserveTime;
        private CheckedListBox ReserveDayOfWeek;
        private DateTimePicker ReserveDate;
        private RadioButton DateSpecified;
        private RadioButton ConditionSpecified;
        private GroupBox groupBox1;
        private DateTimePicker RecordingTime;
        private DateTime infoReserveTime_;
        private TimeSpan infoRecordingTime_;
        private DateTime infoReserveDate_;
        private RECORDING_CONDITION infoRecordingCondition_;
        /// <summary>
        /// Index i follows the ReserveDayOfWeek items, Sunday first, so 0 is Sunday and 6 is
        /// Saturday, the same order as System.DayOfWeek.
        /// </summary>
        private bool[] infoDayOfWeek_ = new bool[7];
        private BorderLine borderLine1;
        private System.ComponentModel.Container components = null;

        public wizardRecordingDate()
        {
            this.InitializeComponent();
            // The default start is the current hour plus the current minute, plus one minute when
            // that minute is past zero. At 14:37 this gives 14:38. AddMinutes handles rollover, so
            // 14:59 becomes 15:00 and 23:59 becomes midnight of the next day.
            int hour = DateTime.Now.Hour;
            int minute = DateTime.Now.Minute;
            if (DateTime.Now.Minute > 0)
            {
                minute = minute + 1;
            }
            this.infoReserveDate = DateTime.Today;
            this.infoReserveTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, 0, 0).AddMinutes(minute);
            // The default duration is one hour, shown as 01:00:00 in RecordingTime.
            this.infoRecordingTime = new TimeSpan(0, 1, 0, 0);
            for (int i = 0; i < 7; i++)
            {
                this.infoDayOfWeek[i] = false;
            }
            this.infoRecordingCondition = RECORDING_CONDITION.ByDate;
        }

        /// <summary>
        /// Only one of the two day inputs is enabled at a time. The designer checks DateSpecified,
        /// so the weekday list starts disabled.
        /// </summary>
        private void DateSpecified_CheckedChanged(object sender, EventArgs e)
        {
            if (this.DateSpecified.Checked)
            {
                this.ReserveDate.Enabled = true;
                this.ReserveDayOfWeek.Enabled = false;
            }
            else
            {
                this.ReserveDate.Enabled = false;
                this.ReserveDayOfWeek.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(wizardRecordingDate));
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.pictureBox2 = new PictureBox();
            this.label4 = new Label();
            this.ReserveTime = new DateTimePicker();
            this.ReserveDayOfWeek = new CheckedListBox();
            this.ReserveDate = new DateTimePicker();
            this.DateSpecified = new RadioButton();
            this.ConditionSpecified = new RadioButton();
            this.groupBox1 = new GroupBox();
            this.RecordingTime = new DateTimePicker();
            this.borderLine1 = new BorderLine();
            base.SuspendLayout();
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x218, 0x40);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.label1.BackColor = Color.White;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(100, 0x10);
            this.label1.TabIndex = 1;
            this.label1.Text = "録音日時の設定";
            this.label2.BackColor = Color.White;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(0x20, 0x20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(280, 0x10);
            this.label2.TabIndex = 1;
            this.label2.Text = "録音を開始する日時と録音する時間を指定してください";
            this.label3.Location = new Point(0x138, 0x58);
            this.label3.Name = "label3";
            this.label3.Size = new Size(80, 0x10);
            this.label3.TabIndex = 0x11;
            this.label3.Text = "録音する時間";
            this.pictureBox2.Image = (Image)manager.GetObject("pictureBox2.Image");
            this.pictureBox2.ImeMode = ImeMode.NoControl;
            this.pictureBox2.Location = new Point(0x40, 0x50);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(0x20, 0x20);
            this.pictureBox2.TabIndex = 15;
            this.pictureBox2.TabStop = false;
            this.label4.ImeMode = ImeMode.NoControl;
            this.label4.Location = new Point(0x68, 0x58);
            this.label4.Name = "label4";
            this.label4.TabIndex = 14;
            this.label4.Text = "録音開始時間";
            this.ReserveTime.Format = DateTimePickerFormat.Time;
            this.ReserveTime.Location = new Point(0x68, 120);
            this.ReserveTime.Name = "ReserveTime";
            this.ReserveTime.ShowUpDown = true;
            this.ReserveTime.Size = new Size(0x58, 20);
            this.ReserveTime.TabIndex = 13;
            this.ReserveDayOfWeek.BorderStyle = BorderStyle.FixedSingle;
            this.ReserveDayOfWeek.CheckOnClick = true;
            this.ReserveDayOfWeek.ColumnWidth = 70;
            this.ReserveDayOfWeek.Enabled = false;
            this.ReserveDayOfWeek.IntegralHeight = false;
            CheckedListBox.ObjectCollection items = this.ReserveDayOfWeek.Items;
            object[] values = new object[7];
            values[0] = "日曜日";
            values[1] = "月曜日";
            values[2] = "火曜日";
            values[3] = "水曜日";
            values[4] = "木曜日";
            values[5] = "金曜日";
            values[6] = "土曜日";
            items.AddRange(values);
            this.ReserveDayOfWeek.Location = new Point(0x120, 0xe0);
            this.ReserveDayOfWeek.MultiColumn = true;
            this.ReserveDayOfWeek.Name = "ReserveDayOfWeek";
            this.ReserveDayOfWeek.Size = new Size(0x90, 0x40);
            this.ReserveDayOfWeek.TabIndex = 11;
            this.ReserveDate.Location = new Point(120, 0xf8);
            this.ReserveDate.Name = "ReserveDate";
            this.ReserveDate.Size = new Size(120, 20);
            this.ReserveDate.TabIndex = 10;
            this.DateSpecified.Checked = true;
            this.DateSpecified.ImeMode = ImeMode.NoControl;
            this.DateSpecified.Location = new Point(0x58, 0xc0);
            this.DateSpecified.Name = "DateSpecified";
            this.DateSpecified.Size = new Size(0xb0, 0x18);
            this.DateSpecified.TabIndex = 8;
            this.DateSpecified.TabStop = true;
            this.DateSpecified.Text = "日時を指定(一回のみの録音)";
            this.DateSpecified.CheckedChanged += new EventHandler(this.DateSpecified_CheckedChanged);
            this.ConditionSpecified.ImeMode = ImeMode.NoControl;
            this.ConditionSpecified.Location = new Point(0x110, 0xc0);
            this.ConditionSpecified.Name = "ConditionSpecified";
            this.ConditionSpecified.Size = new Size(160, 0x18);
            this.ConditionSpecified.TabIndex = 9;
            this.ConditionSpecified.Text = "曜日を指定(毎週録音)";
            this.groupBox1.FlatStyle = FlatStyle.Flat;
            this.groupBox1.Location = new Point(0x48, 0xb0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x180, 0x88);
            this.groupBox1.TabIndex = 0x10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "録音する日";
            this.RecordingTime.Format = DateTimePickerFormat.Time;
            this.RecordingTime.Location = new Point(0x138, 120);
            this.RecordingTime.Name = "RecordingTime";
            this.RecordingTime.ShowUpDown = true;
            this.RecordingTime.Size = new Size(0x58, 20);
            this.RecordingTime.TabIndex = 12;
            this.RecordingTime.Value = new DateTime(0x7d4, 7, 0x15, 0, 0x38, 0x2b, 979);
            this.borderLine1.Location = new Point(0, 0x40);
            this.borderLine1.Name = "borderLine1";
            this.borderLine1.Size = new Size(0x216, 8);
            this.borderLine1.TabIndex = 0x12;
            base.Controls.Add(this.borderLine1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.ReserveTime);
            base.Controls.Add(this.ReserveDayOfWeek);
            base.Controls.Add(this.ReserveDate);
            base.Controls.Add(this.DateSpecified);
            base.Controls.Add(this.ConditionSpecified);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.RecordingTime);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureBox1);
            base.Name = "wizardRecordingDate";
            base.Size = new Size(0x218, 0x145);
            base.Load += new EventHandler(this.wizardRecordingDate_Load);
            base.ResumeLayout(false);
        }

        public override bool isValid()
        {
            int hour;
            // RecordingTime is a time-format picker, so its hour, minute and second parts are read
            // as a duration. 00:00:00 is refused with a message and false, which keeps the user on
            // this page.
            if (((this.RecordingTime.Value.Hour == 0) && (this.RecordingTime.Value.Minute == 0)) && (this.RecordingTime.Value.Second == 0))
            {
                MessageBox.Show("録音時間を0秒にすることはできません");
                return false;
            }
            this.infoReserveTime = this.ReserveTime.Value;
            this.infoRecordingTime = new TimeSpan(this.RecordingTime.Value.Hour, this.RecordingTime.Value.Minute, this.RecordingTime.Value.Second);
            this.infoReserveDate = this.ReserveDate.Value;
            // The loop variable is a weekday index from 0 to 6, not an hour.
            for (hour = 0; hour < 7; hour++)
            {
                this.infoDayOfWeek[hour] = this.ReserveDayOfWeek.GetItemChecked(hour);
            }
            // This condition alone decides which input counts; the other input's values are still
            // stored.
            if (this.DateSpecified.Checked)
            {
                this.infoRecordingCondition = RECORDING_CONDITION.ByDate;
            }
            else
            {
                this.infoRecordingCondition = RECORDING_CONDITION.ByDayOfWeek;
            }
            return true;
        }

        private void wizardRecordingDate_Load(object sender, EventArgs e)
        {
            int num;
            this.ReserveTime.Value = this.infoReserveTime;
            // The duration is placed on RecordingTime.MinDate's date so the time-of-day picker
            // shows it. A TimeSpan of 1:30:00 appears as 01:30:00.
            this.RecordingTime.Value = new DateTime(this.RecordingTime.MinDate.Year, this.RecordingTime.MinDate.Month, this.RecordingTime.MinDate.Day, this.infoRecordingTime.Hours, this.infoRecordingTime.Minutes, this.infoRecordingTime.Seconds);
            this.ReserveDate.Value = this.infoReserveDate;
            for (num = 0; num < 7; num++)
            {
                this.ReserveDayOfWeek.SetItemChecked(num, this.infoDayOfWeek[num]);
            }
            // Setting a radio button's Checked to true unchecks its sibling and raises
            // CheckedChanged, which enables the matching input. If neither value matches, the
            // designer's default (DateSpecified) stays checked.
            if (this.infoRecordingCondition == RECORDING_CONDITION.ByDate)
            {
                this.DateSpecified.Checked = true;
            }
            if (this.infoRecordingCondition == RECORDING_CONDITION.ByDayOfWeek)
            {
                this.ConditionSpecified.Checked = true;
            }
        }

        /// <summary>
        /// Plain accessors: a value set here reaches the controls only at the next Load, and a
        /// control edit reaches it only through isValid.
        /// </summary>
        public DateTime infoReserveTime
        {
            get
            {
                return this.infoReserveTime_;
            }
            set
            {
                this.infoReserveTime_ = value;
            }
        }

        public TimeSpan infoRecordingTime
        {
            get
            {
                return this.infoRecordingTime_;
            }
            set
            {
                this.infoRecordingTime_ = value;
            }
        }

        public DateTime infoReserveDate
        {
            get
            {
                return this.infoReserveDate_;
            }
            set
            {
                this.infoReserveDate_ = value;
            }
        }

        public RECORDING_CONDITION infoRecordingCondition
        {
            get
            {
                return this.infoRecordingCondition_;
            }
            set
            {
                this.infoRecordingCondition_ = value;
            }
        }

        /// <summary>
        /// The getter returns the live array, so callers can change single days in place. A
        /// replacement array needs at least 7 elements, because Load and isValid index 0 to 6.
        /// </summary>
        public bool[] infoDayOfWeek
        {
            get
            {
                return this.infoDayOfWeek_;
            }
            set
            {
                this.infoDayOfWeek_ = value;
            }
        }
    }
}
