/*
 * Records through the main window with capture devices taken from the WAV files named in
 * DIRECTSOUND_CAPTURE_WAVS. It then checks the MP3 frame header and, after decoding with the lame
 * command, the audio's length and loudness. Start configures the dialog, adds one due reservation
 * and fires the window's timer once. Other tests call the thread's Start and Stop directly to
 * check file naming, or host the device page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using OriginalControl;
using RadioRecorderNative;
using Xunit;
using MainWindow = global::RadioRecorder.RadioRecorder;
using ConfigureDialog = global::RadioRecorder.ConfigureDialog;

namespace RadioRecorderTests
{
  public class RecordingTests
  {
    private static RecordingDeviceInformationWrapper[] Devices(params string[] wavs)
    {
      // Null when no files are given leaves the single silent device. CountDevices sizes the array
      // before EnumrateDevices fills it, so both read the same variable.
      Environment.SetEnvironmentVariable("DIRECTSOUND_CAPTURE_WAVS", wavs.Length == 0 ? null : string.Join(":", wavs));
      RecordingDeviceInformationWrapper[] devices = new RecordingDeviceInformationWrapper[RecordingDeviceInformationWrapper.CountDevices()];
      RecordingDeviceInformationWrapper.EnumrateDevices(devices);
      return devices;
    }

    /// <summary>The first frame header's bit rate and mode, and the decoded audio's length and level.</summary>
    private static void Check(string mp3, int bitRate, int mode, out double seconds, out double level)
    {
      byte[] data = File.ReadAllBytes(mp3);
      // An MP3 frame starts with eleven set sync bits: all of the first byte and the top three of
      // the second.
      Assert.True(data[0] == 0xFF && (data[1] & 0xE0) == 0xE0);
      // The upper four bits of the third header byte index the bit-rate table, and the top two
      // bits of the fourth hold the channel mode.
      Assert.Equal(bitRate, new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 }[data[2] >> 4]);
      Assert.Equal(mode, data[3] >> 6);
      string wav = mp3 + ".wav";
      Process decoder = Process.Start(new ProcessStartInfo("lame", "--quiet --decode \"" + mp3 + "\" \"" + wav + "\"") { UseShellExecute = false });
      decoder.WaitForExit();
      byte[] pcm = File.ReadAllBytes(wav);
      // The decoded WAV is read as a plain 44-byte header, with the channel count at offset 22 and
      // 16-bit samples from byte 44 on.
      int channels = BitConverter.ToInt16(pcm, 22);
      double sum = 0;
      for (int i = 44; i + 1 < pcm.Length; i += 2) sum += Math.Abs((double)BitConverter.ToInt16(pcm, i));
      // Length assumes 16-bit samples at 44100 Hz, so four seconds of mono is 2 × 1 × 44100 × 4 =
      // 352800 data bytes. Level is the mean absolute sample value.
      seconds = (pcm.Length - 44) / (2.0 * channels * 44100);
      level = sum / ((pcm.Length - 44) / 2);
    }

    private static MainWindow Start(string folder, out ExtendedCheckedItem item, TimeSpan length, string program)
    {
      MainWindow form = new MainWindow();
      form.Show();
      ConfigureDialog settings = Ui.Get<ConfigureDialog>(form, "configureDialog");
      // Begin and end calls go to the same program, so a test can see both in one log.
      Ui.Get<global::RadioRecorder.Configure.ApplicationCall>(settings, "applicationCall_").infoBeginCall = program;
      Ui.Get<global::RadioRecorder.Configure.ApplicationCall>(settings, "applicationCall_").infoEndCall = program;
      Ui.Get<global::RadioRecorder.Configure.DateFormat>(settings, "dateFormat_").infoFilenameFormat = "%file% yyyy-mm-dd";
      Ui.Get<global::RadioRecorder.Configure.DateFormat>(settings, "dateFormat_").infoNightProgram = false;
      Ui.Raise(settings, "buttonSave_Click");

      // The start lies one second in the past, so the single timer_Tick raised below finds the
      // entry due and begins capturing at once.
      MP3RecordingThreadWrapper thread = MainWindowTests.Entry("ラジオ", DateTime.Now.AddSeconds(-1), length);
      // Check later expects exactly this bit rate and mode in the frame header.
      thread.BitRate = 64;
      thread.Mode = 3;
      thread.Device = Devices(Ui.ToneWav(folder, "fm.wav", 10))[0];
      item = new ExtendedCheckedItem(thread, CheckState.Checked);
      ExtendedCheckedListBox box = Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox");
      box.Items.Add(item);
      box.SelectedIndex = 0;
      Ui.Raise(form, "timer_Tick");
      Assert.True(thread.IsCapturing);
      Assert.Equal("状態: 録音中", Ui.Get<Label>(form, "InformationLabelStatus").Text);
      return form;
    }

    [Fact]
    public void AReservationRecordsTheDeviceAtItsTimeAndStopsAfterItsLength()
    {
      string folder = Ui.WorkFolder();
      string program = Path.Combine(folder, "called.sh");
      // The script appends its first argument to calls.txt in the work folder, one line per call.
      File.WriteAllText(program, "#!/bin/sh\necho \"$1\" >> \"" + folder + "/calls.txt\"\n");
      Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();
      ExtendedCheckedItem item;
      using (MainWindow form = Start(folder, out item, TimeSpan.FromSeconds(4), program))
      {
        MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
        // The format's yyyy-mm-dd means year, month and day, as the expected name built with
        // .NET's yyyy-MM-dd shows.
        string mp3 = Path.Combine(folder, "ラジオ " + thread.StartTime.ToString("yyyy-MM-dd") + ".mp3");
        Assert.Equal(mp3, thread.CapturingFileName);
        Ui.Wait(1100);
        Assert.Equal("状態: 録音中", Ui.Get<Label>(form, "InformationLabelStatus").Text);
        // After about 1.1 s the entry still records and the elapsed-time label shows under ten
        // seconds.
        Assert.StartsWith("00:00:0", Ui.Get<Label>(form, "InformationLabelTime").Text);
        // By about 4.6 s the four-second length has passed, so recording must have stopped and the
        // entry been unchecked.
        Ui.Wait(3500);

        Assert.False(thread.IsCapturing);
        Assert.Equal(CheckState.Unchecked, item.State);
        double seconds, level;
        Check(mp3, 64, 3, out seconds, out level);
        Assert.InRange(seconds, 2.0, 4.0);
        Assert.True(level > 3000, "the tone is in the recording");
        // Polls up to 50 × 100 ms until both lines exist; the begin call and the end call each
        // pass the MP3 path.
        for (int i = 0; i < 50 && (!File.Exists("calls.txt") || File.ReadAllLines("calls.txt").Length < 2); i++) Ui.Wait(100);
        Assert.Equal(new[] { mp3, mp3 }, File.ReadAllLines("calls.txt"));
      }
    }

    [Fact]
    public void ForceStopEndsARecordingEarly()
    {
      string folder = Ui.WorkFolder();
      ExtendedCheckedItem item;
      using (MainWindow form = Start(folder, out item, TimeSpan.FromHours(1), ""))
      {
        MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
        // Cast turns the ControlCollection into IEnumerable<Control> so that Assert.Contains can
        // find the stop link in the Reservation frame.
        Assert.Contains(Ui.Get<HoverLabel>(form, "StopItem"), Ui.Get<VbPowerPack.TaskFrame>(form, "Reservation").Controls.Cast());
        Ui.Wait(1000);
        Ui.Answer(() => Ui.Raise(form, "StopItem_Click"), DialogResult.No);
        Assert.True(thread.IsCapturing);
        // Only Yes stops the recording; about one second had been recorded, so the decoded file
        // must last 0.8 to 2 s.
        Ui.Answer(() => Ui.Raise(form, "StopItem_Click"), DialogResult.Yes);
        Assert.False(thread.IsCapturing);
        Assert.Equal(CheckState.Unchecked, item.State);
        double seconds, level;
        Check(thread.CapturingFileName, 64, 3, out seconds, out level);
        Assert.InRange(seconds, 0.8, 2.0);
      }
    }

    [Fact]
    public void TheFileNameFollowsTheFormatAndTheLateNightRule()
    {
      string folder = Ui.WorkFolder();
      MP3RecordingThreadWrapper thread = MainWindowTests.Entry("番組", DateTime.Now, TimeSpan.FromHours(1));
      // With no WAV files the only device is the silent one, so naming can be checked without
      // audio.
      thread.Device = Devices()[0];
      // Stop with nothing recording returns false, as does the second Stop below.
      Assert.False(thread.Stop());

      // With isNightProgram set, 1:30 on 14 December names the file for the 13th, since an
      // early-hours start counts as the previous day. The date comes from StartedTime, not
      // StartTime.
      thread.StartedTime = new DateTime(2026, 12, 14, 1, 30, 0);
      thread.isNightProgram = true;
      Assert.True(thread.Start("%file% yyyy-mm-dd"));
      Assert.Equal(Path.Combine(folder, "番組 2026-12-13.mp3"), thread.CapturingFileName);
      Assert.True(thread.Stop());
      Assert.False(thread.Stop());

      thread.isNightProgram = false;
      Assert.True(thread.Start("yyyy年mm月dd日 %file%"));
      Assert.True(thread.Stop());
      Assert.Equal(Path.Combine(folder, "2026年12月14日 番組.mp3"), thread.CapturingFileName);

      thread.isNightProgram = true;
      thread.StartedTime = new DateTime(2027, 1, 1, 5, 0, 0);
      // At 5:00 the late-night rule no longer shifts the date, so 1 January stays 20270101.
      Assert.True(thread.Start("%file%yyyymmdd"));
      Assert.True(thread.Stop());
      Assert.Equal(Path.Combine(folder, "番組20270101.mp3"), thread.CapturingFileName);

      // A missing save folder, and then a GUID matching no device, each make Start return false
      // and leave nothing capturing.
      thread.SaveLocation = Path.Combine(folder, "missing");
      Assert.False(thread.Start("%file%"));
      thread.SaveLocation = folder;
      thread.set_Device(Guid.NewGuid());
      Assert.False(thread.Start("%file%"));
      Assert.False(thread.IsCapturing);
    }

    [Fact]
    public void TheDevicePageListsTheDevicesAndReselectsASavedOne()
    {
      string folder = Ui.WorkFolder();
      RecordingDeviceInformationWrapper[] devices = Devices(Ui.ToneWav(folder, "first.wav", 0.1), Ui.ToneWav(folder, "second.wav", 0.1));
      // Each device's ToString is its description, here the WAV file name.
      Assert.Equal(new[] { "first.wav", "second.wav" }, Array.ConvertAll(devices, device => device.ToString()));

      global::RadioRecorder.Wizard.wizardRecordingDevice page = new global::RadioRecorder.Wizard.wizardRecordingDevice();
      // The saved device is given only by its GUID. The page must select the matching entry, index
      // 1, and fill in its name.
      page.infoRecordingDevice = new RecordingDeviceInformationWrapper();
      page.infoRecordingDevice.Guid = devices[1].Guid;
      using (Form host = new Form())
      {
        host.Controls.Add(page);
        host.Show();
        ComboBox list = Ui.Get<ComboBox>(page, "DeviceListBox");
        Assert.Equal(2, list.Items.Count);
        Assert.Equal(1, list.SelectedIndex);
        Assert.True(page.isValid());
        Assert.Equal(devices[1].Guid, page.infoRecordingDevice.Guid);
        Assert.Equal("second.wav", page.infoRecordingDevice.ToString());
      }
    }
  }

  internal static class ControlsExtension
  {
    /// <summary>
    /// ControlCollection enumerates only as plain IEnumerable; this yields each control typed, for
    /// generic assertions.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<Control> Cast(this Control.ControlCollection controls)
    {
      foreach (Control control in controls) yield return control;
    }
  }
}
