// Stand-in for VbPowerPack, with only the members that RadioRecorder uses: blend fills, a blended
// panel, a task pane that stacks captioned task frames, and a notification window.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VbPowerPack
{
  public enum BlendStyle
  {
    None,
    Linear,
    Horizontal,
  }

  public enum TaskFrameCornerStyle
  {
    Square,
  }

  public enum NotificationShowStyle
  {
    Roll,
    SlideHorizontal,
  }

  /// <summary>
  /// A fill from StartColor to FinishColor: None is StartColor alone, Linear runs top to bottom,
  /// Horizontal left to right.
  /// </summary>
  public class BlendFill
  {
    public BlendStyle Style;
    public Color StartColor;
    public Color FinishColor;

    public BlendFill(BlendStyle style, Color startColor, Color finishColor)
    {
      Style = style;
      StartColor = startColor;
      FinishColor = finishColor;
    }

    public void Fill(Graphics g, Rectangle rect)
    {
      if (Style == BlendStyle.None || rect.Width <= 0 || rect.Height <= 0)
      {
        using (Brush brush = new SolidBrush(StartColor)) g.FillRectangle(brush, rect);
        return;
      }
      LinearGradientMode mode = Style == BlendStyle.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
      using (Brush brush = new LinearGradientBrush(rect, StartColor, FinishColor, mode)) g.FillRectangle(brush, rect);
    }
  }

  public class BlendPanel : Panel
  {
    private BlendFill blend_ = new BlendFill(BlendStyle.None, SystemColors.Control, SystemColors.Control);

    public BlendFill Blend
    {
      get { return blend_; }
      set { blend_ = value; Invalidate(); }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      blend_.Fill(e.Graphics, ClientRectangle);
    }
  }

  /// <summary>
  /// A panel whose Text is its caption, drawn by the task pane in the band above it.
  /// </summary>
  public class TaskFrame : Panel
  {
    public BlendFill CaptionBlend = new BlendFill(BlendStyle.None, Color.CornflowerBlue, Color.White);
    public Color CaptionHighlightColor = SystemColors.ActiveCaption;

    public override string Text
    {
      get { return base.Text; }
      set
      {
        base.Text = value;
        if (Parent != null) Parent.Invalidate();
      }
    }

    internal void DrawCaption(Graphics g, Rectangle band)
    {
      CaptionBlend.Fill(g, band);
      using (Pen pen = new Pen(CaptionHighlightColor)) g.DrawLine(pen, band.Left, band.Bottom - 1, band.Right, band.Bottom - 1);
      using (Font font = new Font(Font, FontStyle.Bold))
      {
        StringFormat format = new StringFormat();
        format.LineAlignment = StringAlignment.Center;
        g.DrawString(Text, font, Brushes.White, new RectangleF(band.X + 6, band.Y, band.Width - 6, band.Height), format);
      }
    }
  }

  /// <summary>
  /// Stacks its task frames top to bottom, each below a caption band, and again whenever a
  /// frame's height changes.
  /// </summary>
  public class TaskPane : Panel
  {
    private const int Margin_ = 12;
    private const int Band = 33;
    private const int CaptionHeight = 25;

    public TaskFrameCornerStyle CornerStyle;

    protected override void OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded(e);
      e.Control.SizeChanged += new EventHandler(Frame_SizeChanged);
      Stack();
    }

    protected override void OnControlRemoved(ControlEventArgs e)
    {
      base.OnControlRemoved(e);
      e.Control.SizeChanged -= new EventHandler(Frame_SizeChanged);
      Stack();
    }

    private void Frame_SizeChanged(object sender, EventArgs e)
    {
      Stack();
    }

    private void Stack()
    {
      int top = 0;
      foreach (Control frame in Controls)
      {
        top += Band;
        frame.Location = new Point(Margin_, top + AutoScrollPosition.Y);
        top += frame.Height;
      }
      Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      foreach (Control control in Controls)
      {
        TaskFrame frame = control as TaskFrame;
        if (frame != null)
        {
          frame.DrawCaption(e.Graphics, new Rectangle(frame.Left, frame.Top - CaptionHeight, frame.Width, CaptionHeight));
        }
      }
    }
  }

  /// <summary>
  /// Shows a text in a small top-most window at the screen's lower right for DefaultTimeout ms.
  /// </summary>
  public class NotificationWindow : Component
  {
    public BlendFill Blend = new BlendFill(BlendStyle.None, SystemColors.Window, SystemColors.Window);
    public Image CornerImage;
    public string DefaultText;
    public int DefaultTimeout = 3000;
    public Font Font = Control.DefaultFont;
    public Color ForeColor = SystemColors.ControlText;
    public RightToLeft RightToLeft;
    public NotificationShowStyle ShowStyle;

    public NotificationWindow(IContainer container)
    {
      container.Add(this);
    }

    public void Notify(string text)
    {
      Form window = new NotificationForm(this, text);
      Rectangle area = Screen.PrimaryScreen.WorkingArea;
      window.Location = new Point(area.Right - window.Width - 8, area.Bottom - window.Height - 8);
      Timer timer = new Timer();
      timer.Interval = DefaultTimeout;
      // Dispose, not Close: a form that a modal box has disabled ignores Close.
      timer.Tick += delegate { timer.Dispose(); window.Dispose(); };
      window.Show();
      timer.Start();
    }

    private class NotificationForm : Form
    {
      private readonly NotificationWindow owner_;
      private readonly string text_;

      public NotificationForm(NotificationWindow owner, string text)
      {
        owner_ = owner;
        text_ = text;
        Text = "RadioRecorder";
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.Manual;
        ShowInTaskbar = false;
        TopMost = true;
        Size = new Size(200, 100);
      }

      protected override void OnPaint(PaintEventArgs e)
      {
        owner_.Blend.Fill(e.Graphics, ClientRectangle);
        e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        if (owner_.CornerImage != null) e.Graphics.DrawImage(owner_.CornerImage, 4, 4);
        using (Brush brush = new SolidBrush(owner_.ForeColor))
        {
          e.Graphics.DrawString(text_, owner_.Font, brush, new RectangleF(12, 12, Width - 24, Height - 24));
        }
      }
    }
  }
}
