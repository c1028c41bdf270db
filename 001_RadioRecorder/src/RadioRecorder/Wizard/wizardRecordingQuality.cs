/*
 * Wizard page whose two lists are filled from the public static BitRates and ModeNames arrays,
 * which the Recording settings page also uses, so positions in the lists, BitRates, Modes and
 * ModeNames must stay aligned. A caller can set infoBitRate and infoMode before the page loads; if
 * it doesn't, they default to 128 kbps stereo. isValid returns true in every case and only turns
 * the list positions back into values.
 */
namespace RadioRecorder.Wizard
{
    using OriginalControl;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Page for the MP3 bit rate and mode. Values live in the info properties between visits; Load
    /// copies them into the controls and isValid copies them back.
    /// </summary>
    public class wizardRecordingQuality : wizardPageBase
    {
        /// <summary>
        /// The MPEG-1 layer III bit rates in kbps, as the bit rate lists offer them.
        /// </summary>
        public static readonly int[] BitRates = new int[] { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        /// <summary>
        /// The modes in the order of the mode lists.
        /// </summary>
        public static readonly RECORDING_MODE[] Modes = new RECORDING_MODE[] { RECORDING_MODE.STEREO, RECORDING_MODE.DUALCHANNEL, RECORDING_MODE.MONO };
        /// <summary>
        /// Display names for Modes, entry for entry; a new mode needs its name at the same position
        /// here.
        /// </summary>
        public static readonly string[] ModeNames = new string[] { "ステレオ", "デュアルチャンネル", "モノラル" };

        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox BitRateBox;
        private ComboBox ModeBox;
        private BorderLine borderLine1;
        /// <summary>
        /// The default 128 kbps is index 8 of BitRates, so it is selected when no caller sets a
        /// rate.
        /// </summary>
        private int infoBitRate_ = 128;
        private RECORDING_MODE infoMode_ = RECORDING_MODE.STEREO;
        private System.ComponentModel.Container components = null;

        public wizardRecordingQuality()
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

        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.BitRateBox = new ComboBox();
            this.ModeBox = new ComboBox();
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
            this.label1.Size = new Size(0x100, 0x10);
            this.label1.TabIndex = 1;
            this.label1.Text = "録音品質の設定";
            this.label2.BackColor = Color.White;
            this.label2.Location = new Point(0x20, 0x20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1c0, 0x10);
            this.label2.TabIndex = 1;
            this.label2.Text = "MP3のビットレートとモードを選択してください";
            this.label3.Location = new Point(80, 0x58);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 0x10);
            this.label3.TabIndex = 2;
            this.label3.Text = "ビットレート(kbps)";
            this.BitRateBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.BitRateBox.Location = new Point(80, 0x70);
            this.BitRateBox.Name = "BitRateBox";
            this.BitRateBox.Size = new Size(0x90, 0x15);
            this.BitRateBox.TabIndex = 3;
            foreach (int bitRate in BitRates)
            {
                this.BitRateBox.Items.Add(bitRate);
            }
            this.label4.Location = new Point(80, 0xa0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 0x10);
            this.label4.TabIndex = 4;
            this.label4.Text = "モード";
            this.ModeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ModeBox.Location = new Point(80, 0xb8);
            this.ModeBox.Name = "ModeBox";
            this.ModeBox.Size = new Size(0x90, 0x15);
            this.ModeBox.TabIndex = 5;
            this.ModeBox.Items.AddRange(ModeNames);
            this.borderLine1.Location = new Point(1, 0x40);
            this.borderLine1.Name = "borderLine1";
            this.borderLine1.Size = new Size(0x216, 8);
            this.borderLine1.TabIndex = 6;
            base.Controls.Add(this.borderLine1);
            base.Controls.Add(this.ModeBox);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.BitRateBox);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureBox1);
            base.Name = "wizardRecordingQuality";
            base.Size = new Size(0x218, 0x145);
            base.Load += new EventHandler(this.wizardRecordingQuality_Load);
            base.ResumeLayout(false);
        }

        public override bool isValid()
        {
            // SelectedIndex is a list position that matches BitRates because the items were added
            // from it in order; for example, index 9 stores 160.
            this.infoBitRate = BitRates[this.BitRateBox.SelectedIndex];
            this.infoMode = Modes[this.ModeBox.SelectedIndex];
            return true;
        }

        /// <summary>
        /// A value that the lists don't offer selects their first entry.
        /// </summary>
        private void wizardRecordingQuality_Load(object sender, EventArgs e)
        {
            this.BitRateBox.SelectedIndex = Math.Max(0, Array.IndexOf(BitRates, this.infoBitRate));
            // Positions in Modes line up with the ModeNames items, so MONO, at index 2, selects
            // the third entry.
            this.ModeBox.SelectedIndex = Math.Max(0, Array.IndexOf(Modes, this.infoMode));
        }

        public int infoBitRate
        {
            get
            {
                return this.infoBitRate_;
            }
            set
            {
                this.infoBitRate_ = value;
            }
        }

        public RECORDING_MODE infoMode
        {
            get
            {
                return this.infoMode_;
            }
            set
            {
                this.infoMode_ = value;
            }
        }
    }
}
