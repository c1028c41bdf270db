/*
 * Overlays two MP3 encoder settings, bitrate and encoding mode, at fixed offsets of the recording
 * record.
 */
using System.Runtime.InteropServices;

namespace RadioRecorderNative
{
  [StructLayout(LayoutKind.Explicit)]
  internal struct MP3RecordingThreadNative
  {
    // Recording-Codec-Parameters
    [FieldOffset(412)]
    public int EncodingMode;
    [FieldOffset(408)]
    public int Bitrate;
  }
} //  namespace RadioRecorderNative
