/*
 * Checks the native-backed types directly. Every MP3RecordingThreadWrapper field that is written
 * reads back unchanged. A native string keeps short text, grows for longer text and can take a
 * piece of its own contents.
 */
using System;
using RadioRecorder.Interop;
using RadioRecorderNative;
using Xunit;

namespace RadioRecorderTests
{
  public class NativeTests
  {
    [Fact]
    public void TheWrapperReadsEveryFieldBackAsWritten()
    {
      MP3RecordingThreadWrapper thread = new MP3RecordingThreadWrapper();
      // The non-ASCII text and the lengths, well past 32 and 28 bytes, check that no field
      // truncates or mangles what it stores.
      thread.ReservationName = "とても長い予約の名前 with more than thirty-two bytes";
      thread.SaveLocation = "/home/radio/recordings/a folder name longer than 28 bytes";
      thread.StartTime = new DateTime(2027, 3, 4, 5, 6, 7);
      thread.StartedTime = new DateTime(2028, 9, 10, 11, 12, 13);
      thread.RecordingTime = new TimeSpan(1, 2, 3, 4);
      thread.RecordingCondition = 1;
      thread.isNightProgram = true;
      // Odd-numbered days are set through the indexer and must read back the same through
      // get_DayOfWeek.
      for (int i = 0; i < 7; i++) thread[i] = i % 2 == 1;
      thread.BitRate = 320;
      thread.Mode = 3;
      thread.set_Device(new Guid("11223344-5566-7788-99aa-bbccddeeff00"));

      Assert.Equal("とても長い予約の名前 with more than thirty-two bytes", thread.ReservationName);
      Assert.Equal("/home/radio/recordings/a folder name longer than 28 bytes", thread.SaveLocation);
      Assert.Equal(new DateTime(2027, 3, 4, 5, 6, 7), thread.StartTime);
      Assert.Equal(new DateTime(2028, 9, 10, 11, 12, 13), thread.StartedTime);
      Assert.Equal(new TimeSpan(1, 2, 3, 4), thread.RecordingTime);
      Assert.Equal(1, thread.RecordingCondition);
      Assert.True(thread.isNightProgram);
      // IsCapturing is never set here and must read false.
      Assert.False(thread.IsCapturing);
      for (int i = 0; i < 7; i++) Assert.Equal(i % 2 == 1, thread.get_DayOfWeek(i));
      Assert.Equal(320, thread.BitRate);
      Assert.Equal(3, thread.Mode);
      Assert.Equal(new Guid("11223344-5566-7788-99aa-bbccddeeff00"), thread.Device.Guid);
    }

    [Fact]
    public unsafe void AStringGrowsPastItsBufferAndTakesAPartOfItself()
    {
      std.StlStringAnsi text;
      // NewString prepares the string before any assignment, and DeleteString at the end closes
      // its use.
      std.NewString(&text);
      byte[] shortText = System.Text.Encoding.ASCII.GetBytes("fifteen chars!!\0");
      fixed (byte* p = shortText) std.AssignString(&text, (sbyte*)p);
      Assert.Equal("fifteen chars!!", text.Property);
      // A 15-character text leaves _Myres at 15. The 34-character text that follows exceeds that,
      // and its size must read 34.
      Assert.Equal(15u, text._Myres);

      byte[] longText = System.Text.Encoding.ASCII.GetBytes("a text of thirty-four characters!!\0");
      fixed (byte* p = longText) std.AssignString(&text, (sbyte*)p);
      Assert.Equal("a text of thirty-four characters!!", text.Property);
      Assert.Equal(34u, std.StringSize(&text));

      // Offset 10 of the 34-character text is where "thirty" begins, and the expected result is
      // the nine characters from there, "thirty-fo".
      Module.gl(&text, std.StringCStr(&text) + 10, 9u);
      Assert.Equal("thirty-fo", text.Property);
      // Seven characters into "thirty-fo" only "fo" remains, so the count of 100 that runs past
      // the end is expected to yield just those two.
      Module.gl(&text, &text, 7u, 100u);
      Assert.Equal("fo", text.Property);
      std.DeleteString(&text);
    }
  }
}
