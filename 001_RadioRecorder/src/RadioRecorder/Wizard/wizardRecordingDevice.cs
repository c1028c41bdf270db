/*
 * Wizard page for picking a recording device from a drop-down of RecordingDeviceInformationWrapper
 * entries. Load fills the list once and preselects the entry whose Guid matches
 * infoRecordingDevice, or else the first entry. isValid stores the selected item back into
 * infoRecordingDevice, and DisableStaticConfiguration locks the choice.
 */
namespace RadioRecorder.Wizard
{
    using OriginalControl;
    using RadioRecorderNative;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class wizardRecordingDevice : wizardPageBase
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private ComboBox DeviceListBox;
        private Label label4;
        private RecordingDeviceInformationWrapper infoRecordingDevice_;
        private BorderLine borderLine1;
        private System.ComponentModel.Container components = null;

        public wizardRecordingDevice()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void DisableStaticConfiguration()
        {
            // The list is disabled before the base call, so the selection can no longer be
            // changed.
            this.DeviceListBox.Enabled = false;
            base.DisableStaticConfiguration();
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.DeviceListBox = new ComboBox();
            this.label4 = new Label();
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
            this.label1.Size = new Size(0x80, 0x10);
            this.label1.TabIndex = 1;
            this.label1.Text = "録音デバイスの設定";
            this.label2.BackColor = Color.White;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(0x20, 0x20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(280, 0x10);
            this.label2.TabIndex = 1;
            this.label2.Text = "録音したいデバイスを選択してください";
            this.DeviceListBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DeviceListBox.Location = new Point(80, 0x80);
            this.DeviceListBox.Name = "DeviceListBox";
            this.DeviceListBox.Size = new Size(0x170, 0x15);
            this.DeviceListBox.TabIndex = 3;
            this.label4.Location = new Point(80, 0x68);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 0x10);
            this.label4.TabIndex = 2;
            this.label4.Text = "録音するデバイス";
            this.borderLine1.Location = new Point(1, 0x40);
            this.borderLine1.Name = "borderLine1";
            this.borderLine1.Size = new Size(0x216, 8);
            this.borderLine1.TabIndex = 0x13;
            base.Controls.Add(this.borderLine1);
            base.Controls.Add(this.DeviceListBox);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureBox1);
            base.Name = "wizardRecordingDevice";
            base.Size = new Size(0x218, 0x145);
            base.Load += new EventHandler(this.wizardRecordingDevice_Load);
            base.ResumeLayout(false);
        }

        public override bool isValid()
        {
            // This never refuses the page. With an empty list SelectedItem is null, so
            // infoRecordingDevice becomes null.
            this.infoRecordingDevice = (RecordingDeviceInformationWrapper)this.DeviceListBox.SelectedItem;
            return true;
        }

        private void wizardRecordingDevice_Load(object sender, EventArgs e)
        {
            // The list is filled only while it is empty, so later loads keep the existing items
            // and selection. CountDevices sizes the array, and EnumrateDevices then fills it.
            if (this.DeviceListBox.Items.Count <= 0)
            {
                this.DeviceListBox.Items.Clear();
                int num = RecordingDeviceInformationWrapper.CountDevices();
                RecordingDeviceInformationWrapper[] recordingDevices = new RecordingDeviceInformationWrapper[num];
                RecordingDeviceInformationWrapper.EnumrateDevices(recordingDevices);
                foreach (RecordingDeviceInformationWrapper wrapper in recordingDevices)
                {
                    this.DeviceListBox.Items.Add(wrapper);
                    // Devices are matched by Guid rather than by reference. If several entries
                    // match, the last one stays selected.
                    if ((this.infoRecordingDevice_ != null) && (wrapper.Guid == this.infoRecordingDevice_.Guid))
                    {
                        this.DeviceListBox.SelectedIndex = this.DeviceListBox.Items.Count - 1;
                    }
                }
            }
            // With no match or no stored device, the first device is chosen, so isValid gets a
            // non-null item whenever any device exists.
            if ((this.DeviceListBox.SelectedIndex == -1) && (this.DeviceListBox.Items.Count > 0))
            {
                this.DeviceListBox.SelectedIndex = 0;
            }
        }

        public RecordingDeviceInformationWrapper infoRecordingDevice
        {
            get
            {
                return this.infoRecordingDevice_;
            }
            set
            {
                this.infoRecordingDevice_ = value;
            }
        }
    }
}
