/*
 * Owner-drawn list box that paints a check box in a 20-pixel strip at the left of each row and
 * toggles it when that strip is clicked. Items that are ExtendedCheckedItem carry their own
 * CheckState; any other item is drawn with an empty flat box and ignores clicks. A click builds an
 * ExtendedCheckedListBoxEventArg holding the proposed state and lets ClickedEvent handlers change
 * it. The result is then stored on the item and the list repaints. Vertical scroll messages are
 * read through GetScrollInfo and reported through the Scrolled event with the thumb position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace OriginalControl
{
  /// <summary>
  /// チェックリストボックス（改造版）
  /// </summary>
  public class ExtendedCheckedListBox : System.Windows.Forms.ListBox
  {
    /// <summary>
    /// 値を変更する前に呼び出されるコールバック
    /// </summary>
    public delegate void CheckBoxClicked(object sender, ExtendedCheckedListBoxEventArg e);
    /// <summary>
    /// Raised before a toggle is stored; a handler may overwrite NewValue, and whatever it leaves
    /// there becomes the item's state.
    /// </summary>
    public event CheckBoxClicked ClickedEvent;
    /// <summary>
    /// Forwards subscriptions to Scrolled_, which WndProc invokes on each WM_VSCROLL; with no
    /// subscriber the scroll query is skipped entirely.
    /// </summary>
    [Category("Action")]
    public event ScrollEventHandler Scrolled
    {
      add { Scrolled_ += value; }
      remove { Scrolled_ -= value; }
    }
    private System.ComponentModel.Container components = null;
    private new DrawMode DrawMode
    {
      get { return base.DrawMode; }
      set { base.DrawMode = value; }
    }

    /// <summary>
    /// Width of the check-box strip: text is drawn from this x offset, the strip is painted white,
    /// and clicks with X from 0 through this value count as check-box clicks.
    /// </summary>
    private int stringoffset_x_ = 20;
    private ScrollEventHandler Scrolled_ = null;


    public ExtendedCheckedListBox()
    {
      // 設計者サポートに必要です。
      InitializeComponent();
    }

    // コンポーネント後始末作業:
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // Ignores draw requests for an index outside the list, such as -1 when the list is empty.
      if(this.Items.Count <= e.Index || e.Index < 0)
      {
        return;
      }

      Graphics g = e.Graphics;
      Rectangle bounds = e.Bounds;
      int str_position = bounds.Top;
      int itemHeight = bounds.Top;
      int boundHeight = bounds.Height;
      int boundTop = bounds.Top;

      int string_offset = 0;

      Color itemBackColor;
      Color itemForeColor;

      if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
      {
        itemBackColor = SystemColors.Highlight;
        itemForeColor = SystemColors.HighlightText;
      }
      else
      {
        // Unselected rows alternate colors by index, even rows white and odd rows BlanchedAlmond.
        if(e.Index % 2 == 0)
        {
          itemBackColor = Color.White ;
        }
        else
        {
          itemBackColor = Color.BlanchedAlmond;
        }
        itemForeColor = Color.Black;
      }

      Brush tmpBackBrush = new SolidBrush(itemBackColor);
      Brush itemForeBrush = new SolidBrush(itemForeColor);
      g.FillRectangle(tmpBackBrush, e.Bounds);

      SizeF tmpStrSize;
      tmpStrSize = g.MeasureString (Items[e.Index].ToString(), Font);

      // Centers the text vertically; for example Top 30, Height 20 and text height 13 give 30 +
      // 7/2 = 33, with integer division dropping the half pixel.
      str_position = itemHeight + (boundHeight - (int)tmpStrSize.Height) / 2;

      g.DrawString (Items[e.Index].ToString(), Font, itemForeBrush, stringoffset_x_ + string_offset, str_position);
      tmpBackBrush.Dispose();
      itemForeBrush.Dispose();

      // Draw the white box
      g.FillRectangle(Brushes.White, 0, boundTop, stringoffset_x_, bounds.Height);
      // Draw the check box
      int boxwidth = 14;
      // Same centering for the 14-pixel box: Top 30 and Height 20 give 33, and the box is then
      // drawn 2 pixels lower at y 35, x 3.
      int top = itemHeight + (boundHeight - boxwidth) / 2;
      ButtonState st = ButtonState.Flat;
      // Items that are not ExtendedCheckedItem keep the plain Flat state and so show an empty box.
      ExtendedCheckedItem tmp = Items[e.Index] as ExtendedCheckedItem;
      if(tmp != null)
      {
        if(tmp.State == CheckState.Checked)
        {
          st |= ButtonState.Checked;
        }
        if(tmp.State == CheckState.Unchecked)
        {
          st &= ~ButtonState.Checked;
        }
        // Indeterminate is shown as a grayed, unchecked box.
        if(tmp.State == CheckState.Indeterminate)
        {
          st |= ButtonState.Inactive;
        }
      }
      ControlPaint.DrawCheckBox(g, string_offset + 3, top + 2, boxwidth, boxwidth, st);
    }
    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
      e.ItemHeight = this.ItemHeight;
      base.OnMeasureItem (e);
    }
    protected override void OnMouseDown(MouseEventArgs e)
    {
      int pos = -1;
      // Only clicks inside the check-box strip toggle; clicks on the text go straight to normal
      // selection in base.OnMouseDown, which runs in both cases.
      if((e.X>=0) && (e.X<=stringoffset_x_))
      {
        pos = IndexFromPoint(e.X, e.Y);
        if(0 <= pos && pos < this.Items.Count)
        {
          ExtendedCheckedItem tmp = Items[pos] as ExtendedCheckedItem;
          if(tmp != null)
          {
            // Checked goes to Unchecked; Unchecked and Indeterminate both go to Checked.
            CheckState state = tmp.State == CheckState.Checked? CheckState.Unchecked: CheckState.Checked;
            ExtendedCheckedListBoxEventArg arg = new ExtendedCheckedListBoxEventArg(pos, state);
            if(ClickedEvent != null)
            {
              ClickedEvent(this, arg);
            }
            // Invalidate repaints the whole control, not just the clicked row.
            tmp.State = arg.NewValue;
            this.Invalidate();
          }
        }
      }

      base.OnMouseDown (e);
    }
    [DllImport("user32.dll",SetLastError=true)]
    private static extern int GetScrollInfo(IntPtr hWnd,int n, ref ScrollInfoStruct lpScrollInfo);
    struct ScrollInfoStruct
    {
      public int cbSize;
      public int fMask;
      public int nMin;
      public int nMax;
      public int nPage;
      public int nPos;
      public int nTrackPos;
    }
    private const int SIF_TRACKPOS=16;
    private const int SIF_RANGE=1;
    private const int SIF_POS=4;
    private const int SIF_PAGE=2;
    private const int SIF_ALL=SIF_RANGE+SIF_PAGE+SIF_POS+SIF_TRACKPOS;
    private const int WM_HSCROLL=276;
    private const int WM_VSCROLL=277;
    private const int SB_HORZ=0;
    private const int SB_VERT=1;
    private const int SB_CTL=2;
    private const int SB_BOTH=3;
    protected override void WndProc (ref Message m)
    {
      switch(m.Msg)
      {
        case WM_VSCROLL:
          {
            if(null != Scrolled_)
            {
              ScrollInfoStruct si = new ScrollInfoStruct();
              si.fMask = SIF_ALL;
              // GetScrollInfo needs cbSize set to the struct size; SIF_ALL (1+2+4+16 = 23) asks
              // for range, page, position and track position, though only nPos is passed on.
              si.cbSize = Marshal.SizeOf (si);
              GetScrollInfo(m.HWnd,SB_VERT,ref si);
              // Each vertical scroll message is reported as EndScroll, whatever scroll action it
              // actually was.
              ScrollEventArgs ss = new ScrollEventArgs(ScrollEventType.EndScroll,si.nPos);
              Scrolled_(this,ss);
            }
          }
          break;
      }
      // The message is passed on in every case, so the list still scrolls normally after the
      // handler runs.
      base.WndProc (ref m);
    }
  }
  /// <summary>
  /// チェック機能付きアイテム
  /// </summary>
  public class ExtendedCheckedItem
  {
    object o_;
    CheckState state_;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="o">格納オブジェクト</param>
    /// <param name="state">チェック状態</param>
    public ExtendedCheckedItem(object o, CheckState state)
    {
      o_ = o;
      state_ = state;
    }
    /// <summary>
    /// チェック状態
    /// </summary>
    public CheckState State
    {
      get
      {
        return state_;
      }
      set
      {
        state_ = value;
      }
    }
    /// <summary>
    /// 格納オブジェクト
    /// </summary>
    public object Object
    {
      get
      {
        return o_;
      }
      set
      {
        o_ = value;
      }
    }
    /// <summary>
    /// 文字列化
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return o_.ToString();
    }
  }
  /// <summary>
  /// チェック機能付きリストボックスのイベント
  /// </summary>
  public class ExtendedCheckedListBoxEventArg : EventArgs
  {
    int index_;
    CheckState state_;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="index">クリックした位置</param>
    /// <param name="state">現在のチェック状態</param>
    public ExtendedCheckedListBoxEventArg(int index,
                                          CheckState state)
    {
      index_ = index;
      state_ = state;
    }
    /// <summary>
    /// クリックしたアイテムの位置
    /// </summary>
    public int Index
    {
      get
      {
        return index_;
      }
    }
    /// <summary>
    /// クリック後のチェック状態
    /// </summary>
    public CheckState NewValue
    {
      get
      {
        return state_;
      }
      set
      {
        state_ = value;
      }
    }
  }
}
