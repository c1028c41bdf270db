/*
 * Drives the reservation wizard from the main window and checks what its pages show and which
 * reservation item comes out. Pages are stepped with the wizard's Next and Back buttons inside
 * Ui.Modal, which hands the open wizard to the callback once. Values read there are kept in locals
 * and asserted only after the wizard has closed. The DIRECTSOUND_CAPTURE_WAVS variable decides the
 * capture devices. When it is unset, the new reservation's device reads as Silence; when it holds
 * two WAV paths joined by a colon, the second device is shown as b.wav.
 */
using System;
using System.Windows.Forms;
using OriginalControl;
using RadioRecorder.Wizard;
using RadioRecorderNative;
using Xunit;
using MainWindow = global::RadioRecorder.RadioRecorder;
using ConfigureDialog = global::RadioRecorder.ConfigureDialog;

namespace RadioRecorderTests
{
  public class WizardTests
  {
    private static void Next(Form dialog)
    {
      Ui.Get<Button>(dialog, "NextButton").PerformClick();
    }

    [Fact]
    public void ANewReservationWalksThroughTheWizardWithTheSettingsDefaults()
    {
      string folder = Ui.WorkFolder();
      Environment.SetEnvironmentVariable("DIRECTSOUND_CAPTURE_WAVS", null);
      using (MainWindow form = new MainWindow())
      {
        form.Show();
        ConfigureDialog settings = Ui.Get<ConfigureDialog>(form, "configureDialog");
        global::RadioRecorder.Configure.Recording recording = Ui.Get<global::RadioRecorder.Configure.Recording>(settings, "recording_");
        recording.infoBitRate = 192;
        recording.infoMode = (int)RECORDING_MODE.MONO;
        recording.infoSaveLocation = folder;
        // Saving the settings makes these values the wizard's defaults: the name page shows this
        // folder, and the quality page shows 192 and the mono entry.
        Ui.Raise(settings, "buttonSave_Click");

        string shownFolder = null, keptName = null;
        object shownBitRate = null, shownMode = null;
        Ui.Modal(() => Ui.Raise(form, "NewReserve_Click"), delegate(Form dialog)
        {
          // The first Next leaves the opening page for the name page, where the save path is read
          // before any edit.
          Next(dialog);
          wizardReserveName names = Ui.Get<wizardReserveName>(dialog, "wizardReserveName_");
          shownFolder = Ui.Get<TextBox>(names, "SavePath").Text;
          Ui.Get<TextBox>(names, "ReserveName").Text = "夜のニュース";
          Next(dialog);
          // Going forward and then Back must leave the typed name in the text box.
          Ui.Get<Button>(dialog, "BackButton").PerformClick();
          keptName = Ui.Get<TextBox>(names, "ReserveName").Text;
          // From the name page, three Next clicks reach the quality page. The two clicks after it
          // pass the last page and finish, which adds the reservation.
          Next(dialog);
          Next(dialog);
          Next(dialog);
          wizardRecordingQuality quality = Ui.Get<wizardRecordingQuality>(dialog, "wizardRecordingQuality_");
          shownBitRate = Ui.Get<ComboBox>(quality, "BitRateBox").SelectedItem;
          shownMode = Ui.Get<ComboBox>(quality, "ModeBox").SelectedItem;
          Next(dialog);
          Next(dialog);
        });

        Assert.Equal(folder, shownFolder);
        Assert.Equal("夜のニュース", keptName);
        // SelectedItem is the boxed int, so it compares equal to 192. The mode list holds text
        // rather than numbers.
        Assert.Equal(192, shownBitRate);
        Assert.Equal("モノラル", shownMode);
        ExtendedCheckedItem item = MainWindowTests.Item(form, 0);
        MP3RecordingThreadWrapper thread = (MP3RecordingThreadWrapper)item.Object;
        Assert.Equal(CheckState.Checked, item.State);
        Assert.Equal("夜のニュース", item.ToString());
        Assert.Equal(folder, thread.SaveLocation);
        Assert.Equal(192, thread.BitRate);
        Assert.Equal((int)RECORDING_MODE.MONO, thread.Mode);
        // The date page was passed without edits, so this one hour is the wizard's own default
        // length.
        Assert.Equal(TimeSpan.FromHours(1), thread.RecordingTime);
        Assert.Equal("Silence", thread.Device.ToString());
      }
    }

    [Fact]
    public void AnEmptyNameIsRefused()
    {
      wizardReserveName page = new wizardReserveName();
      // With an empty name, isValid returns false and raises exactly one message box, which
      // Ui.Answer reads and closes with OK.
      Assert.Single(Ui.Answer(() => Assert.False(page.isValid()), DialogResult.OK));
    }

    [Fact]
    public void EditingBringsEveryValueBackAndKeepsTheCheck()
    {
      string folder = Ui.WorkFolder();
      RecordingDeviceInformationWrapper[] devices = new RecordingDeviceInformationWrapper[2];
      // Two short tone files joined by a colon become the two capture devices, and devices[1] is
      // the one backed by b.wav.
      Environment.SetEnvironmentVariable("DIRECTSOUND_CAPTURE_WAVS", Ui.ToneWav(folder, "a.wav", 0.1) + ":" + Ui.ToneWav(folder, "b.wav", 0.1));
      RecordingDeviceInformationWrapper.EnumrateDevices(devices);
      using (MainWindow form = new MainWindow())
      {
        form.Show();
        MP3RecordingThreadWrapper thread = MainWindowTests.Entry("週末", new DateTime(2027, 2, 3, 21, 45, 0), new TimeSpan(0, 50, 0));
        thread.RecordingCondition = (int)RECORDING_CONDITION.ByDayOfWeek;
        // Day indices 2 and 4 are set and index 1 is left clear, so the day list must mirror each
        // index rather than just any checked day.
        thread[2] = true;
        thread[4] = true;
        thread.BitRate = 256;
        thread.Mode = (int)RECORDING_MODE.DUALCHANNEL;
        thread.set_Device(devices[1].Guid);
        ExtendedCheckedListBox box = Ui.Get<ExtendedCheckedListBox>(form, "ReserveBox");
        // The item is added unchecked and selected, so EditItem_Click opens the wizard on it, and
        // the result must keep the unchecked state.
        box.Items.Add(new ExtendedCheckedItem(thread, CheckState.Unchecked));
        box.SelectedIndex = 0;

        string name = null, savePath = null, device = null;
        DateTime start = default(DateTime), length = default(DateTime), date = default(DateTime);
        // Each flag starts opposite to its asserted value, so the assertion fails if the callback
        // never ran.
        bool weekly = false, tuesday = false, thursday = false, monday = true;
        object bitRate = null, mode = null;
        Ui.Modal(() => Ui.Raise(form, "EditItem_Click"), delegate(Form dialog)
        {
          Next(dialog);
          wizardReserveName names = Ui.Get<wizardReserveName>(dialog, "wizardReserveName_");
          name = Ui.Get<TextBox>(names, "ReserveName").Text;
          savePath = Ui.Get<TextBox>(names, "SavePath").Text;
          Ui.Get<TextBox>(names, "ReserveName").Text = "日曜の週末";
          Next(dialog);
          wizardRecordingDate dates = Ui.Get<wizardRecordingDate>(dialog, "wizardRecordingDate_");
          // The date page splits the start into a time picker and a date picker, and shows the
          // length as a time of day, so 50 minutes reads 00:50.
          start = Ui.Get<DateTimePicker>(dates, "ReserveTime").Value;
          length = Ui.Get<DateTimePicker>(dates, "RecordingTime").Value;
          date = Ui.Get<DateTimePicker>(dates, "ReserveDate").Value;
          weekly = Ui.Get<RadioButton>(dates, "ConditionSpecified").Checked;
          CheckedListBox days = Ui.Get<CheckedListBox>(dates, "ReserveDayOfWeek");
          tuesday = days.GetItemChecked(2);
          thursday = days.GetItemChecked(4);
          monday = days.GetItemChecked(1);
          Next(dialog);
          device = Ui.Get<ComboBox>(Ui.Get<wizardRecordingDevice>(dialog, "wizardRecordingDevice_"), "DeviceListBox").SelectedItem.ToString();
          Next(dialog);
          wizardRecordingQuality quality = Ui.Get<wizardRecordingQuality>(dialog, "wizardRecordingQuality_");
          bitRate = Ui.Get<ComboBox>(quality, "BitRateBox").SelectedItem;
          mode = Ui.Get<ComboBox>(quality, "ModeBox").SelectedItem;
          // Only the name was changed, so these clicks accept every other loaded value as it
          // stands.
          Next(dialog);
          Next(dialog);
        });

        Assert.Equal("週末", name);
        Assert.Equal(folder, savePath);
        Assert.Equal(new TimeSpan(21, 45, 0), start.TimeOfDay);
        Assert.Equal(new TimeSpan(0, 50, 0), length.TimeOfDay);
        Assert.Equal(new DateTime(2027, 2, 3), date.Date);
        Assert.True(weekly && tuesday && thursday && !monday);
        Assert.Equal("b.wav", device);
        Assert.Equal(256, bitRate);
        Assert.Equal("デュアルチャンネル", mode);

        ExtendedCheckedItem item = MainWindowTests.Item(form, 0);
        MP3RecordingThreadWrapper edited = (MP3RecordingThreadWrapper)item.Object;
        Assert.Equal(CheckState.Unchecked, item.State);
        Assert.Equal("日曜の週末", edited.ReservationName);
        // The saved start joins the date picker's day with the time picker's 21:45, and every
        // untouched value is written back unchanged.
        Assert.Equal(new DateTime(2027, 2, 3, 21, 45, 0), edited.StartTime);
        Assert.Equal(new TimeSpan(0, 50, 0), edited.RecordingTime);
        Assert.Equal((int)RECORDING_CONDITION.ByDayOfWeek, edited.RecordingCondition);
        Assert.True(edited[2] && edited[4] && !edited[1]);
        Assert.Equal(devices[1].Guid, edited.Device.Guid);
        Assert.Equal(256, edited.BitRate);
        Assert.Equal((int)RECORDING_MODE.DUALCHANNEL, edited.Mode);
      }
    }
  }
}
