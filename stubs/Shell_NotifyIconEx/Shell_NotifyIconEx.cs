// Stand-in for Shell_NotifyIconEx, the tray icon with balloon and menu on raw handles: it hands
// on to Windows Forms' NotifyIcon.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

public class Shell_NotifyIconEx
{
  private readonly NotifyIcon notifyIcon_ = new NotifyIcon();

  /// <summary>
  /// Shows the icon with its tooltip, and the text as a balloon under the title.
  /// </summary>
  public void AddNotifyBox(IntPtr hIcon, string tip, string title, string text)
  {
    ModiNotifyBox(hIcon, tip, title, text);
  }

  public void ModiNotifyBox(IntPtr hIcon, string tip, string title, string text)
  {
    notifyIcon_.Icon = Icon.FromHandle(hIcon);
    notifyIcon_.Text = tip.Length > 63 ? tip.Substring(0, 63) : tip;
    notifyIcon_.Visible = true;
    notifyIcon_.ShowBalloonTip(10000, title, text, ToolTipIcon.Info);
  }

  /// <summary>
  /// The icon's right-click opens the context menu whose handle is hMenu, one of those that the
  /// control with handle hWnd holds; the icon goes with that control.
  /// </summary>
  public void ConnectMyMenu(IntPtr hWnd, IntPtr hMenu)
  {
    Control control = Control.FromHandle(hWnd);
    control.Disposed += delegate { notifyIcon_.Dispose(); };
    foreach (FieldInfo field in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
    {
      ContextMenu menu = field.GetValue(control) as ContextMenu;
      if (menu != null && menu.Handle == hMenu)
      {
        notifyIcon_.ContextMenu = menu;
        return;
      }
    }
  }
}
