/*
 * Drives the main window in-process to check five things: it loads recinfo.xml and the
 * SOAP-serialized configure.xml at start, and writes them back only when closing is confirmed.
 * Selecting an entry fills the information pane and restacks the task pane. Deleting or unchecking
 * an entry asks first, and minimizing hides the window to the tray. Each test begins with
 * Ui.WorkFolder. The bare file names here, like the save location Entry gives, rely on that folder
 * being the current directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using OriginalControl;
using RadioRecorderNative;
using VbPowerPack;
using Xunit;
using MainWindow = global::RadioRecorder.RadioRecorder;
using ConfigureDialog = global::RadioRecorder.ConfigureDialog;

namespace RadioRecorderTests
{
  public class MainWindowTests
  {
    /// <summary>
    /// One reservation in the saved-file format: only Date1 and Date3 are True, CheckState False
    /// must load as an unchecked item, and the device GUID must come back unchanged.
    /// </summary>
    private const string Reservation =
      "<?xml version=\"1.0\" encoding=\"utf-8\"?><Reservations Count=\"1\"><RecordingThread>" +
      "<ReservationName>深夜便</ReservationName><SaveLocation>/tmp</SaveLocation><StartTime>2026/12/20 1:30:00</StartTime>" +
      "<RecordingTime>01:15:00</RecordingTime><RecordingCondition>1</RecordingCondition><BitRate>96</BitRate><Mode>3</Mode>" +
      "<Device><Guid>0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0</Guid></Device><DayOfWeek><Date0>False</Date0><Date1>True</Date1>" +
      "<Date2>False</Date2><Date3>True</Date3><Date4>False</Date4><Date5>False</Date5><Date6>False</Date6></DayOfWeek>" +
      "<CheckState>False</CheckState></RecordingThread></Reservations>";

    /// <summary>
    /// Casts the list box item at index; the tests rely on every item in ReserveBox being an
    /// ExtendedCheckedItem.
    /// </summary>
    internal static ExtendedCheckedItem Item(MainWindow form, int index)
    {
      return (ExtendedCheckedItem)Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox").Items[index];
    }

    /// <summary>
    /// A minimal reservation: bit rate 128, saved to the current directory, and a device wrapper
    /// fresh from its constructor, so its GUID is Guid.Empty until a caller replaces it.
    /// </summary>
    internal static MP3RecordingThreadWrapper Entry(string name, DateTime start, TimeSpan length)
    {
      MP3RecordingThreadWrapper thread = new MP3RecordingThreadWrapper();
      thread.ReservationName = name;
      thread.SaveLocation = Environment.CurrentDirectory;
      thread.StartTime = start;
      thread.RecordingTime = length;
      thread.BitRate = 128;
      thread.Device = new RecordingDeviceInformationWrapper();
      return thread;
    }

    [Fact]
    public void StartLoadsTheSavedReservationsAndSettings()
    {
      Ui.WorkFolder();
      File.WriteAllText("recinfo.xml", Reservation);
      ConfigureDialog saved = new ConfigureDialog();
      // The bit rate goes onto the dialog's recording page and the save handler is raised before
      // serializing, so the configure.xml that is written already carries 256, which the started
      // window must report from its own dialog.
      Ui.Get<global::RadioRecorder.Configure.Recording>(saved, "recording_").infoBitRate = 256;
      Ui.Raise(saved, "buttonSave_Click");
      using (Stream stream = File.Create("configure.xml")) new SoapFormatter().Serialize(stream, saved);

      using (MainWindow form = new MainWindow())
      {
        ExtendedCheckedItem item = Item(form, 0);
        MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
        // CheckState False in the file becomes Unchecked, not a default of Checked.
        Assert.Equal(CheckState.Unchecked, item.State);
        Assert.Equal("深夜便", thread.ToString());
        Assert.Equal(new DateTime(2026, 12, 20, 1, 30, 0), thread.StartTime);
        Assert.Equal(new TimeSpan(1, 15, 0), thread.RecordingTime);
        // Date1 and Date3 are True in the XML, so days 1 and 3 read back set and day 0 does not.
        Assert.True(thread.get_DayOfWeek(1) && thread.get_DayOfWeek(3) && !thread.get_DayOfWeek(0));
        Assert.Equal(new Guid("0f1e2d3c-4b5a-6978-8796-a5b4c3d2e1f0"), thread.Device.Guid);
        Assert.Equal(256, Ui.Get<ConfigureDialog>(form, "configureDialog").infoBitRate);
        Assert.Equal(new[] { "予約", "RadioRecorderの設定", "情報" },
          Array.ConvertAll(new[] { "Reservation", "taskConfigure", "Information" }, name => Ui.Get<TaskFrame>(form, name).Text));
      }

      // The program starts where it may not write the registry: here its store lies under a file.
      File.WriteAllText("registry", "");
      ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(MainWindow).Assembly.Location + "\"") { UseShellExecute = false, RedirectStandardError = true };
      start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Environment.CurrentDirectory, "registry", "store");
      using (Process program = Process.Start(start))
      {
        // Success means the program is still running after five seconds: an exit means startup
        // failed, and its standard error becomes the assertion message. Kill comes first so that
        // ReadToEnd can reach the end of the stream.
        bool exited = program.WaitForExit(5000);
        if (!exited) program.Kill();
        Assert.False(exited, program.StandardError.ReadToEnd());
      }
    }

    [Fact]
    public void ClosingSavesBothFilesAndTheNextStartReadsThem()
    {
      Ui.WorkFolder();
      Ui.Run(() => new MainWindow(), delegate(Form form)
      {
        Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox").Items.Add(
          new ExtendedCheckedItem(Entry("朝の番組", new DateTime(2027, 1, 2, 6, 0, 0), new TimeSpan(0, 30, 0)), CheckState.Checked));
        ConfigureDialog settings = Ui.Get<ConfigureDialog>(form, "configureDialog");
        Ui.Get<global::RadioRecorder.Configure.DateFormat>(settings, "dateFormat_").infoFilenameFormat = "%file%-yyyymmdd";
        Ui.Raise(settings, "buttonSave_Click");

        // Answering No to the single close question keeps the window open and writes no
        // recinfo.xml.
        Assert.Single(Ui.Answer(form.Close, DialogResult.No));
        Assert.True(form.Visible);
        Assert.False(File.Exists("recinfo.xml"));
        MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)Item((MainWindow)form, 0).Object;
        // With an entry capturing, closing asks twice; Yes to the first and No to the second still
        // keeps the window and writes nothing.
        thread.IsCapturing = true;
        Assert.Equal(2, Ui.Answer(form.Close, DialogResult.Yes, DialogResult.No).Count);
        Assert.True(form.Visible);
        Assert.False(File.Exists("recinfo.xml"));
        thread.IsCapturing = false;
        // Once nothing captures, one Yes closes and hides the form, and both files are written for
        // the next start.
        Assert.Single(Ui.Answer(form.Close, DialogResult.Yes));
        Assert.False(form.Visible);
      });
      // A fresh window must read back the checked entry, its start time and the filename format
      // saved through the dialog.
      using (MainWindow form = new MainWindow())
      {
        Assert.Equal("朝の番組", Item(form, 0).ToString());
        Assert.Equal(CheckState.Checked, Item(form, 0).State);
        Assert.Equal(new DateTime(2027, 1, 2, 6, 0, 0), ((MP3RecordingThreadWrapper)Item(form, 0).Object).StartTime);
        Assert.Equal("%file%-yyyymmdd", Ui.Get<ConfigureDialog>(form, "configureDialog").infoFilenameFormat);
      }
    }

    [Fact]
    public void SelectingAnEntryFillsTheInformationPane()
    {
      Ui.WorkFolder();
      File.WriteAllText("recinfo.xml", Reservation);
      using (MainWindow form = new MainWindow())
      {
        form.Show();
        TaskFrame reservation = Ui.Get<TaskFrame>(form, "Reservation");
        // Before any selection the Reservation frame holds one control; selecting an entry grows
        // it to three and puts five labels into Information.
        Assert.Equal(1, reservation.Controls.Count);
        int configureTop = Ui.Get<TaskFrame>(form, "taskConfigure").Top;
        Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox").SelectedIndex = 0;

        Assert.Equal("深夜便", Ui.Get<Label>(form, "InformationLabelName").Text);
        // The days shown follow Date1 and Date3 of the file. The start time uses the current
        // culture's long time pattern "T", so the expected text is built the same way.
        Assert.Equal("録音曜日: 月水", Ui.Get<Label>(form, "InformationLabelStartDate").Text);
        Assert.Equal("開始時間: " + new DateTime(2026, 12, 20, 1, 30, 0).ToString("T"), Ui.Get<Label>(form, "InformationLabelStartTime").Text);
        Assert.Equal("録音時間: 01:15:00", Ui.Get<Label>(form, "InformationLabelRecordingTime").Text);
        Assert.Equal("状態: 停止中", Ui.Get<Label>(form, "InformationLabelStatus").Text);
        Assert.Equal(3, reservation.Controls.Count);
        Assert.Equal(5, Ui.Get<TaskFrame>(form, "Information").Controls.Count);
        TaskFrame configure = Ui.Get<TaskFrame>(form, "taskConfigure");
        Assert.True(configure.Top > configureTop);
        // The task pane leaves a 33-pixel band above each frame for its caption, so each frame's
        // top is the previous frame's bottom plus 33. The taller Reservation frame therefore
        // pushes the frames below it down.
        Assert.Equal(reservation.Bottom + 33, configure.Top);
        Assert.Equal(configure.Bottom + 33, Ui.Get<TaskFrame>(form, "Information").Top);
      }
    }

    [Fact]
    public void DeletingAnEntryAsksFirst()
    {
      Ui.WorkFolder();
      File.WriteAllText("recinfo.xml", Reservation);
      using (MainWindow form = new MainWindow())
      {
        form.Show();
        ExtendedCheckedListBox box = Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox");
        box.SelectedIndex = 0;
        // No leaves the selected entry in the list.
        Ui.Answer(() => Ui.Raise(form, "DeleteItem_Click"), DialogResult.No);
        Assert.Equal(1, box.Items.Count);

        ((MP3RecordingThreadWrapper)Item(form, 0).Object).IsCapturing = true;
        // Deleting a capturing entry asks twice; No to the second question keeps it.
        Assert.Equal(2, Ui.Answer(() => Ui.Raise(form, "DeleteItem_Click"), DialogResult.Yes, DialogResult.No).Count);
        Assert.Equal(1, box.Items.Count);

        ((MP3RecordingThreadWrapper)Item(form, 0).Object).IsCapturing = false;
        Ui.Answer(() => Ui.Raise(form, "DeleteItem_Click"), DialogResult.Yes);
        Assert.Equal(0, box.Items.Count);
      }
    }

    [Fact]
    public void TheCheckColumnTogglesAnEntryButNotOffWhileItRecords()
    {
      Ui.WorkFolder();
      File.WriteAllText("recinfo.xml", Reservation);
      using (MainWindow form = new MainWindow())
      {
        form.Show();
        ExtendedCheckedListBox box = Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox");
        // A left click at x=5, y=10 lands in the check column of the first row. The later click at
        // x=60 is outside that column and must not toggle.
        MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, 5, 10, 0);
        Ui.Call(box, "OnMouseDown", click);
        Assert.Equal(CheckState.Checked, Item(form, 0).State);

        ((MP3RecordingThreadWrapper)Item(form, 0).Object).IsCapturing = true;
        // While capturing, the click that would uncheck shows one box, answered OK, and the entry
        // stays checked.
        Assert.Single(Ui.Answer(() => Ui.Call(box, "OnMouseDown", click), DialogResult.OK));
        Assert.Equal(CheckState.Checked, Item(form, 0).State);

        ((MP3RecordingThreadWrapper)Item(form, 0).Object).IsCapturing = false;
        Ui.Call(box, "OnMouseDown", click);
        Assert.Equal(CheckState.Unchecked, Item(form, 0).State);
        Ui.Call(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 60, 10, 0));
        Assert.Equal(CheckState.Unchecked, Item(form, 0).State);
      }
    }

    [Fact]
    public void MinimizingHidesTheWindowAndTheTrayMenuShowsIt()
    {
      Ui.WorkFolder();
      using (MainWindow form = new MainWindow())
      {
        form.Show();
        form.WindowState = FormWindowState.Minimized;
        // Visible is read only after a 200 ms wait following the change to Minimized.
        Ui.Wait(200);
        Assert.False(form.Visible);

        // notifyIcon_ is the NotifyIcon inside Shell_NotifyIconEx. ConnectMyMenu gave it the
        // form's context menu whose handle matched, and that menu's first item brings the form
        // back.
        NotifyIcon icon = Ui.Get<NotifyIcon>(Ui.Get<Shell_NotifyIconEx>(form, "notifyBalloonIcon"), "notifyIcon_");
        Assert.True(icon.Visible);
        icon.ContextMenu.MenuItems[0].PerformClick();
        Assert.True(form.Visible);
      }
    }
  }
}
