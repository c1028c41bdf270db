/*
 * Paints an etched horizontal line, centred vertically, across the control's full width.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OriginalControl
{
	/// <summary>
	/// 区切り線：コントロールの中央に描かれる水平のエッチング線
	/// </summary>
	public class BorderLine : System.Windows.Forms.Control
	{
		protected override void OnPaint(PaintEventArgs pevent)
		{
			// Only the rectangle's top edge is drawn; a height of 8 puts it at row 3.
			ControlPaint.DrawBorder3D(pevent.Graphics, 0, Height / 2 - 1, Width, 2, Border3DStyle.Etched, Border3DSide.Top);
		}
	}
}
