/*
 * Shows a white header band with a bold title and subtitle, an etched line at y 0x40 below it, and
 * a body text.
 */
namespace RadioRecorder.Wizard
{
    using OriginalControl;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Opening page with no inputs: it tells what the wizard does and to press Next.
    /// </summary>
    public class wizardWelcomePage : wizardPageBase
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private BorderLine borderLine1;
        private System.ComponentModel.Container components = null;

        public wizardWelcomePage()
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

        /// <summary>
        /// The picture box is added last, which places it behind the title labels in z-order, so
        /// the white band shows under them.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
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
            this.label1.Text = "録音予約ウィザードの開始";
            this.label2.BackColor = Color.White;
            this.label2.Location = new Point(0x20, 0x20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1c0, 0x10);
            this.label2.TabIndex = 1;
            this.label2.Text = "このウィザードでは録音の予約を設定します";
            this.label3.Location = new Point(0x40, 0x60);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x180, 0x60);
            this.label3.TabIndex = 2;
            this.label3.Text = "予約の名前と保存先、録音する日時と時間、録音デバイス、録音の品質を順に設定します。\n\n続けるには次へを押してください。";
            this.borderLine1.Location = new Point(1, 0x40);
            this.borderLine1.Name = "borderLine1";
            this.borderLine1.Size = new Size(0x216, 8);
            this.borderLine1.TabIndex = 3;
            base.Controls.Add(this.borderLine1);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureBox1);
            base.Name = "wizardWelcomePage";
            base.Size = new Size(0x218, 0x145);
            base.ResumeLayout(false);
        }
    }
}
