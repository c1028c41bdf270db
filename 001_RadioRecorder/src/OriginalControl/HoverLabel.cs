using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace OriginalControl
{
	/// <summary>
	/// ホバーラベル
	/// </summary>
	public class HoverLabel : System.Windows.Forms.Label
	{
		private System.Drawing.Size imageSize_;
		public Size ImageSize
		{
			get
			{
				return imageSize_;
			}
			set
			{
				imageSize_ = value;
			}
		}
		private System.ComponentModel.Container components = null;

		public HoverLabel()
		{
			ImageSize = new Size(16,16);
			// 設計者サポートに必要です。
			InitializeComponent();
			Cursor = Cursors.Hand;
			ForeColor = Color.Black;
		}

		// コンポーネント後始末作業:
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		/// <summary>
		/// Base painting is not called, so this replaces the label's own drawing: the image is
		/// scaled into ImageSize at the top left, and the text starts 4 px to its right.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pevent)
		{
			Graphics g = pevent.Graphics;

			using(Brush brush = new SolidBrush(ForeColor))
				g.DrawString (Text, Font, brush, ImageSize.Width+4, 4);
			if( Image != null )
			{
				g.DrawImage(Image, 0, 0, ImageSize.Width, ImageSize.Height);
			}
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			// Builds a new font from the current one with only Underline, and MouseLeave switches
			// back to Regular, so a bold or italic font set in the designer is dropped after the
			// first hover. The replaced font is disposed unless it is the parent's, which the label
			// uses until its first hover.
			Font font = Font;
			Font = new Font (Font, FontStyle.Underline);
			if(Parent != null && font != Parent.Font)
				font.Dispose();
			Cursor = Cursors.Hand;
			ForeColor = Color.Blue;
			Invalidate();
			base.OnMouseEnter (e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			Font font = Font;
			Font = new Font (Font, FontStyle.Regular);
			if(Parent != null && font != Parent.Font)
				font.Dispose();
			Cursor = Cursors.Default;
			ForeColor = Color.Black;
			Invalidate();
			base.OnMouseLeave (e);
		}
	}
}
