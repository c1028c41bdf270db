/*
 * Drives the settings dialog and checks how edits move between its page objects and the dialog's
 * own info values. Each test first moves the current directory to a fresh folder, so the dialog's
 * files start out empty. The first test edits a page while the dialog is shown modally, then saves
 * or cancels. The second saves its edits and round-trips the whole dialog through a SOAP file. It
 * then checks that saving the read copy again keeps the read values rather than page defaults.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using RadioRecorder.Configure;
using Xunit;
using ConfigureDialog = global::RadioRecorder.ConfigureDialog;

namespace RadioRecorderTests
{
  public class SettingsTests
  {
    [Fact]
    public void SaveKeepsTheEditsAndCancelDropsThem()
    {
      Ui.WorkFolder();
      ConfigureDialog dialog = new ConfigureDialog();
      Recording recording = Ui.Get<Recording>(dialog, "recording_");
      ConfigureDialogBase shown = null;
      // Ui.Modal hands over the dialog once it is visible. Selecting the list's second entry swaps
      // the shown page into dialog_, which must be the same Recording object the dialog keeps in
      // recording_.
      Ui.Modal(() => dialog.ShowDialog(), delegate(Form form)
      {
        Ui.Get<ListView>(form, "listView").Items[1].Selected = true;
        shown = Ui.Get<ConfigureDialogBase>(form, "dialog_");
        recording.infoBitRate = 224;
        recording.infoDisableNotification = true;
        Ui.Get<DateFormat>(dialog, "dateFormat_").infoNightProgram = false;
        Ui.Get<Button>(form, "buttonSave").PerformClick();
      });
      Assert.Same(recording, shown);
      Assert.Equal("録音の設定", Ui.Get<Label>(dialog, "labelDescription").Text);
      // Save copied the page values into the dialog, so bit rate 224 and both flags set on the
      // pages come back from the dialog's own properties.
      Assert.Equal(224, dialog.infoBitRate);
      Assert.True(dialog.infoDisableNotification);
      Assert.False(dialog.infoNightProgram);

      Ui.Modal(() => dialog.ShowDialog(), delegate(Form form)
      {
        recording.infoBitRate = 32;
        Ui.Get<DateFormat>(dialog, "dateFormat_").infoNightProgram = true;
        Ui.Get<Button>(form, "buttonCancel").PerformClick();
      });
      // Cancel drops the 32 and the true: the dialog stays at 224 and so does the page itself, so
      // the pages are reloaded from the dialog.
      Assert.Equal(224, dialog.infoBitRate);
      Assert.Equal(224, recording.infoBitRate);
      Assert.False(Ui.Get<DateFormat>(dialog, "dateFormat_").infoNightProgram);
    }

    [Fact]
    public void ASavedConfigurationReadsBackWithEveryValue()
    {
      Ui.WorkFolder();
      ConfigureDialog dialog = new ConfigureDialog();
      Ui.Get<MailNotification>(dialog, "mailNotification_").infoEmail = "radio@example.org";
      Ui.Get<MailNotification>(dialog, "mailNotification_").infoSMTPServer = "smtp.example.org";
      Ui.Get<ApplicationCall>(dialog, "applicationCall_").infoBeginCall = "/usr/bin/begin";
      Ui.Get<ApplicationCall>(dialog, "applicationCall_").infoEndCall = "/usr/bin/end";
      Recording recording = Ui.Get<Recording>(dialog, "recording_");
      recording.infoBitRate = 96;
      recording.infoMode = 2;
      recording.infoSaveLocation = "/srv/radio";
      recording.infoDisableNotification = true;
      Ui.Get<DateFormat>(dialog, "dateFormat_").infoFilenameFormat = "yyyy-mm-dd %file%";
      Ui.Get<DateFormat>(dialog, "dateFormat_").infoNightProgram = false;
      // Raise calls the Save handler directly with a null sender, which copies the page values
      // into the dialog without showing it.
      Ui.Raise(dialog, "buttonSave_Click");
      using (Stream stream = File.Create("configure.xml")) new SoapFormatter().Serialize(stream, dialog);

      ConfigureDialog read;
      using (Stream stream = File.OpenRead("configure.xml")) read = (ConfigureDialog)new SoapFormatter().Deserialize(stream);
      Assert.Equal("radio@example.org", read.infoEmail);
      Assert.Equal("smtp.example.org", read.infoSMTPServer);
      Assert.Equal("/usr/bin/begin", read.infoBeginCall);
      Assert.Equal("/usr/bin/end", read.infoEndCall);
      Assert.Equal(96, read.infoBitRate);
      Assert.Equal(2, read.infoMode);
      Assert.Equal("/srv/radio", read.infoSaveLocation);
      Assert.True(read.infoDisableNotification);
      Assert.Equal("yyyy-mm-dd %file%", read.infoFilenameFormat);
      Assert.False(read.infoNightProgram);

      // Saving the deserialized dialog must keep the read values, so its pages were filled from
      // them. A fresh dialog saves night program as true, so the false above came from the file.
      Ui.Raise(read, "buttonSave_Click");
      Assert.False(read.infoNightProgram);
      Assert.Equal(96, read.infoBitRate);
      ConfigureDialog fresh = new ConfigureDialog();
      Ui.Raise(fresh, "buttonSave_Click");
      Assert.True(fresh.infoNightProgram);
    }
  }
}
