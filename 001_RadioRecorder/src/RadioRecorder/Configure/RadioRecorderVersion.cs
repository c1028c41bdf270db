/*
 * Page that shows the running assembly's name and version in one label, filled in the constructor
 * once InitializeComponent has created it; heading and explanation come from InitializeComponent,
 * so the base gets nulls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace RadioRecorder.Configure
{
	/// <summary>
	/// バージョン情報：プログラムの名前とバージョンをアセンブリから読み取って表示する
	/// </summary>
	public class RadioRecorderVersion : ConfigureDialogBase
	{
		private System.Windows.Forms.Label labelVersion;

		private System.ComponentModel.Container components = null;

		public RadioRecorderVersion() : base(null, null, null)
		{
			// この呼び出しはデザイナで必要です。
			InitializeComponent();

			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			labelVersion.Text = name.Name + " Version " + name.Version.ToString();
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
		private void InitializeComponent()
		{
			this.labelVersion = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(24, 24);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(320, 16);
			this.labelVersion.TabIndex = 0;
			// 
			// RadioRecorderVersion
			// 
			this.Controls.Add(this.labelVersion);
			Description = "バージョン情報";
			Explanation = "RadioRecorderのバージョン情報です。";
			this.Name = "RadioRecorderVersion";
			this.Size = new System.Drawing.Size(384, 264);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
