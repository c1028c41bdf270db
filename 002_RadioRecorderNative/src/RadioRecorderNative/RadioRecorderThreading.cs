using System;
using System.Runtime.InteropServices;

namespace RadioRecorderNative
{
    /// <summary>
    /// Explicit offsets mirror the native thread object; other bytes exist natively but are not
    /// mapped here.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct RecordingThreadNative
    {
                                                                                           // Recording-Parameters
      [FieldOffset(4)]
      public RadioRecorder.Interop.std.StlStringAnsi RecordingPath; // Nativ: std::string

      /// <summary>
      /// Holds the device record inline, so its name string lives inside this object.
      /// </summary>
      [FieldOffset(308)]
      public RecordingDeviceInformationNative DeviceInformation; // Nativ: RadioRecorderNative::RecordingDeviceInformationNative

                                                                 // State-Flags
      [FieldOffset(352)]
      public bool UserAbortRequest; // Nativ: bool
      /// <summary>
      /// Recording occupies the byte after UserAbortRequest; both are one-byte native bools.
      /// </summary>
      [FieldOffset(353)]
      public bool Recording; // Nativ: bool
    }

    internal static unsafe class RadioRecorderThreading
    {
      #region Methods

      /// <summary>
      /// Returns false without doing any work.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool StartRecording(RecordingThreadNative* @this, RadioRecorder.Interop.std.StlStringAnsi* FilenameFormat) { return false; }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool StopRecording(RecordingThreadNative* @this) { return false; }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Capture(RecordingThreadNative* @this, byte* CaptureData, int length) { return false; }

      public static string get_DeviceName(RecordingThreadNative* @this) { return @this->DeviceInformation.DeviceNameProperty; }

      /// <summary>
      /// U1 marshalling keeps the flag a single byte, matching the native bool.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool get_UserAbortRequest(RecordingThreadNative* @this) { return @this->UserAbortRequest; }
      public static void set_UserAbortRequest(RecordingThreadNative* @this, [MarshalAs(UnmanagedType.U1)] bool value) { @this->UserAbortRequest = value; }

      public static string get_RecordingPath(RecordingThreadNative* @this) { return @this->RecordingPath.Property; }

      public static void set_Recording(RecordingThreadNative* @this, [MarshalAs(UnmanagedType.U1)] bool value) { @this->Recording = value; }
      [return: MarshalAs(UnmanagedType.U1)]      public static bool get_Recording(RecordingThreadNative* @this) { return @this->Recording; }

      public static void set_AudioFormat(RecordingThreadNative* @this, tWAVEFORMATEX* waveformat)
      {
        waveformat->nBlockAlign = (UInt16)(waveformat->wBitsPerSample * waveformat->nChannels / 8);
        waveformat->nAvgBytesPerSec = (UInt32)(waveformat->nSamplesPerSec * waveformat->nBlockAlign);
      }

      public static void set_Bitrate(MP3RecordingThreadNative* @this, int bitrate) { @this->Bitrate = bitrate; }
      public static int get_Bitrate(MP3RecordingThreadNative* @this) { return @this->Bitrate; }
      public static void set_EncodingMode(MP3RecordingThreadNative* @this, int mode) { @this->EncodingMode = mode; }
      public static int get_EncodingMode(MP3RecordingThreadNative* @this) { return @this->EncodingMode; }
      #endregion
    }
} // Namespace RadioRecorderNative
