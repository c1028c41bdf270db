/*
 * Wizard page with a name box, a folder box and a Browse button that opens a folder picker. The
 * backing fields start empty, so a first visit shows blank boxes unless a caller sets the info
 * properties before Load. Only the name is checked when leaving the page; the folder text is
 * stored as typed, even when it is empty. Browse writes to the box only, and the stored path
 * changes when isValid copies it.
 */
namespace RadioRecorder.Wizard
{
    using OriginalControl;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Page for the reservation's name and the folder that the MP3 is saved in. Values live in the
    /// info properties between visits; Load copies them into the controls and isValid copies them
    /// back.
    /// </summary>
    public class wizardReserveName : wizardPageBase
    {
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox ReserveName;
        private TextBox SavePath;
        private Button BrowseButton;
        private FolderBrowserDialog folderBrowserDialog;
        private BorderLine borderLine1;
        private string infoReserveName_ = "";
        private string infoSavePath_ = "";
        private System.ComponentModel.Container components = null;

        public wizardReserveName()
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
            this.ReserveName = new TextBox();
            this.SavePath = new TextBox();
            this.BrowseButton = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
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
            this.label1.Text = "予約の名前と保存先の設定";
            this.label2.BackColor = Color.White;
            this.label2.Location = new Point(0x20, 0x20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1c0, 0x10);
            this.label2.TabIndex = 1;
            this.label2.Text = "予約の名前と録音したファイルを保存するフォルダを指定してください";
            this.label3.Location = new Point(80, 0x58);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 0x10);
            this.label3.TabIndex = 2;
            this.label3.Text = "予約の名前";
            this.ReserveName.Location = new Point(80, 0x70);
            this.ReserveName.Name = "ReserveName";
            this.ReserveName.Size = new Size(0x170, 20);
            this.ReserveName.TabIndex = 3;
            this.label4.Location = new Point(80, 0xa0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(100, 0x10);
            this.label4.TabIndex = 4;
            this.label4.Text = "保存先";
            this.SavePath.Location = new Point(80, 0xb8);
            this.SavePath.Name = "SavePath";
            this.SavePath.Size = new Size(0x170, 20);
            this.SavePath.TabIndex = 5;
            this.BrowseButton.Location = new Point(0x180, 0xd8);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new Size(0x40, 0x17);
            this.BrowseButton.TabIndex = 6;
            this.BrowseButton.Text = "参照";
            this.BrowseButton.Click += new EventHandler(this.BrowseButton_Click);
            this.borderLine1.Location = new Point(1, 0x40);
            this.borderLine1.Name = "borderLine1";
            this.borderLine1.Size = new Size(0x216, 8);
            this.borderLine1.TabIndex = 7;
            base.Controls.Add(this.borderLine1);
            base.Controls.Add(this.BrowseButton);
            base.Controls.Add(this.SavePath);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.ReserveName);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.pictureBox1);
            base.Name = "wizardReserveName";
            base.Size = new Size(0x218, 0x145);
            base.Load += new EventHandler(this.wizardReserveName_Load);
            base.ResumeLayout(false);
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            // Starts the picker at the typed folder; the box changes only when the user confirms
            // with OK, and infoSavePath is updated later by isValid, not here.
            this.folderBrowserDialog.SelectedPath = this.SavePath.Text;
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.SavePath.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// An empty name is refused and nothing is stored.
        /// </summary>
        public override bool isValid()
        {
            // Only a length of zero is refused, so a name made of spaces passes.
            if (this.ReserveName.Text.Length == 0)
            {
                MessageBox.Show("予約の名前を入力してください");
                return false;
            }
            // Both values are copied as typed; the save path may still be empty at this point.
            this.infoReserveName = this.ReserveName.Text;
            this.infoSavePath = this.SavePath.Text;
            return true;
        }

        private void wizardReserveName_Load(object sender, EventArgs e)
        {
            this.ReserveName.Text = this.infoReserveName;
            this.SavePath.Text = this.infoSavePath;
        }

        public string infoReserveName
        {
            get
            {
                return this.infoReserveName_;
            }
            set
            {
                this.infoReserveName_ = value;
            }
        }

        public string infoSavePath
        {
            get
            {
                return this.infoSavePath_;
            }
            set
            {
                this.infoSavePath_ = value;
            }
        }
    }
}
