/*
 * Describes a recording device as a GUID plus a native string name, with accessors, cleanup and a
 * DirectSound enumeration callback that counts devices. Also lays out the Windows wave-format and
 * system-time records used by the recorder. DeleteRecordingDeviceInformation frees the name, and
 * when bit 0 of flags is set it frees the record itself as well.
 */
using System;
using System.Runtime.InteropServices;
using RadioRecorder.Interop;

namespace RadioRecorderNative
{
    /// <summary>
    /// A 16-byte GUID followed by the 28-byte string makes 44 bytes, which is the span
    /// RecordingThreadNative gives it before its flags.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RecordingDeviceInformationNative
    {
      public Guid DeviceGUID; // Nativ: GUID
      public RadioRecorder.Interop.std.StlStringAnsi DeviceName; // Nativ: std::string

      public string DeviceNameProperty
      {
        get { return DeviceName.Property; }
      }
    }

    internal static unsafe class RadioRecorderAudioCapture
    {
      #region Methods

      public static Guid* get_DeviceGUID(RecordingDeviceInformationNative* @this, Guid* result)
      {
        *result = @this->DeviceGUID;
        return result;
      }

      public static void set_DeviceGUID(RecordingDeviceInformationNative* @this, Guid guid)
      {
        @this->DeviceGUID = guid;
      }

      public static string get_DeviceName(RecordingDeviceInformationNative* @this)
      {
        return @this->DeviceNameProperty;
      }

      public static void set_DeviceName(RecordingDeviceInformationNative* @this, sbyte* str)
      {
        uint length = std.strlen(str);
        // str must be NUL-terminated; strlen gives the length handed to Module.gl together with
        // the existing name.
        Module.gl(&@this->DeviceName, str, length);
      }

      public static void DestroyRecordingDeviceInformation(RecordingDeviceInformationNative* @this)
      {
        std.DeleteString(&@this->DeviceName);
      }

      public static void* DeleteRecordingDeviceInformation(RecordingDeviceInformationNative* @this, uint flags)
      {
        DestroyRecordingDeviceInformation(@this);
        // With bit 0 clear, only the name is released. The same address is returned either way,
        // even after the record has been freed.
        if ((flags & 1u) != 0u)
        {
          std.delete(@this);
        }
        return @this;
      }
      #endregion

      #region Callback-Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool EnumerateRecordingDevicesCallback(Guid* lpGuid, sbyte* lpcstrDescription, sbyte* lpcstrModule, void* lpContext)
      {
        (*(int*)lpContext)++;
        return true;
      }
      #endregion
    }
} // Namespace RadioRecorderNative

[StructLayout(LayoutKind.Sequential)]
internal struct tWAVEFORMATEX
{
  public ushort wFormatTag;
  public ushort nChannels;
  public uint nSamplesPerSec;
  public uint nAvgBytesPerSec;
  public ushort nBlockAlign;
  public ushort wBitsPerSample;
  public ushort cbSize;
}

/// <summary>
/// The Windows SYSTEMTIME: eight ushorts, year first.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _SYSTEMTIME
{
  public ushort wYear;
  public ushort wMonth;
  public ushort wDayOfWeek;
  public ushort wDay;
  public ushort wHour;
  public ushort wMinute;
  public ushort wSecond;
  public ushort wMilliseconds;
}
