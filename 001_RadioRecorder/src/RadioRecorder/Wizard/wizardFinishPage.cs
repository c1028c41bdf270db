/*
 * Builds the wizard's final page in InitializeComponent: three images loaded from resources and
 * two labels telling the user to press back to change the reservation or finish to complete it. It
 * has no input controls.
 */
namespace RadioRecorder.Wizard
{
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class wizardFinishPage : wizardPageBase
    {
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label label1;
        private PictureBox pictureBox3;
        private Label label2;
        private System.ComponentModel.Container components = null;

        public wizardFinishPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only the designer container is disposed here; the child controls go with the base class.
        /// </summary>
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
            ResourceManager manager = new ResourceManager(typeof(wizardFinishPage));
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.label1 = new Label();
            this.pictureBox3 = new PictureBox();
            this.label2 = new Label();
            base.SuspendLayout();
            this.pictureBox1.Image = (Image)manager.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0xb8, 0x145);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox2.Image = (Image)manager.GetObject("pictureBox2.Image");
            this.pictureBox2.Location = new Point(0xd0, 0x20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(280, 0x20);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.label1.Location = new Point(0xe0, 0x60);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x128, 0x18);
            this.label1.TabIndex = 2;
            this.label1.Text = "予約内容を修正したい場合は戻るを押して修正してください";
            this.pictureBox3.Image = (Image)manager.GetObject("pictureBox3.Image");
            this.pictureBox3.Location = new Point(0x68, 0x18);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(0x3d, 0x3d);
            this.pictureBox3.TabIndex = 3;
            this.pictureBox3.TabStop = false;
            this.label2.Location = new Point(280, 0x120);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0xe8, 0x18);
            this.label2.TabIndex = 2;
            this.label2.Text = "予約を完了する場合は終了を押してください";
            this.BackColor = Color.White;
            base.Controls.Add(this.pictureBox3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pictureBox2);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.label2);
            base.Name = "wizardFinishPage";
            base.Size = new Size(0x218, 0x145);
            base.ResumeLayout(false);
        }
    }
}
