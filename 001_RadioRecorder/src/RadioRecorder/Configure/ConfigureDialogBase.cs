/*
 * A base UserControl for settings pages that carries an icon, a description and an explanation.
 * The host dialog reads these three properties to fill its header whenever the page is shown. The
 * properties do no checking, and null is allowed for each of them.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RadioRecorder.Configure
{
	/// <summary>
	/// config_dialog の概要の説明です。
	/// </summary>
	public class ConfigureDialogBase : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// A null icon leaves the host's picture box showing whatever image it had before.
		/// </summary>
		protected Image icon_ = null;
		public Image Icon
		{
			get
			{
				return icon_;
			}
			set
			{
				icon_ = value;
			}
		}
		protected string description_ = null;
		public string Description
		{
			get
			{
				return description_;
			}
			set
			{
				description_ = value;
			}
		}
		protected string explanation_ = null;
		public string Explanation
		{
			get
			{
				return explanation_;
			}
			set
			{
				explanation_ = value;
			}
		}

		private System.ComponentModel.Container components = null;

        /// <summary>
        /// The three values are set after InitializeComponent, which does not touch them, so they
        /// keep the values passed in.
        /// </summary>
        public ConfigureDialogBase(Image icon, string description, string explanation)
        {
            // この呼び出しはデザイナで必要です。
            InitializeComponent();

            icon_ = icon;
            description_ = description;
            explanation_ = explanation;
        }
        /// <summary>
        /// All three values start as null, so the host header stays as it is unless a subclass sets
        /// them later.
        /// </summary>
        public ConfigureDialogBase()
        {
            // この呼び出しはデザイナで必要です。
            InitializeComponent();

            icon_ = null;
            description_ = null;
            explanation_ = null;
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
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ConfigureDialogBase
			// 
			this.Name = "ConfigureDialogBase";
			this.Size = new System.Drawing.Size(416, 232);

		}
		#endregion
	}
}
