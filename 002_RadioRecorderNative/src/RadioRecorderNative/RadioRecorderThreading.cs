/*
 * Records a DirectSound capture device to an MP3 file through LAME, keeping all state in a native
 * record read at fixed offsets. StartRecording builds the file name, fixes the format at 16-bit
 * stereo 44.1 kHz PCM, and opens a one-second looping capture buffer and the output file. It
 * configures the encoder with the bitrate and mode read through the MP3RecordingThreadNative view
 * of the same record, stores the managed objects as GCHandle values and starts a background
 * thread. That thread polls the buffer every 100 ms and passes each new stretch to Capture, which
 * encodes it and appends it to the file. StopRecording raises UserAbortRequest, waits for the
 * thread's last pass, then flushes and closes everything and frees the handles; both threads share
 * the record throughout.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.DirectX.DirectSound;
using RadioRecorder.Interop;

namespace RadioRecorderNative
{
    /// <summary>
    /// StlStringAnsi takes 28 bytes, so RecordingPath fills bytes 4–31 and SaveLocation 32–59. The
    /// 44-byte DeviceInformation at 308 ends at 352, where the flags begin.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct RecordingThreadNative
    {
                                                                                           // Recording-Parameters
      [FieldOffset(4)]
      public RadioRecorder.Interop.std.StlStringAnsi RecordingPath; // Nativ: std::string
      [FieldOffset(32)]
      public RadioRecorder.Interop.std.StlStringAnsi SaveLocation; // Nativ: std::string
      [FieldOffset(76)]
      public _SYSTEMTIME StartedTime; // Nativ: SYSTEMTIME

                                                                 // Recording-State
      [FieldOffset(124)]
      public RadioRecorder.Interop.std.StlStringAnsi CapturingFileName; // Nativ: std::string
      /// <summary>
      /// Handle from lame_init, set by StartRecording and zeroed by StopRecording after lame_close.
      /// </summary>
      [FieldOffset(152)]
      public IntPtr Encoder; // Nativ: lame_global_flags*
      /// <summary>
      /// This field and the next three hold GCHandle values made with GCHandle.ToIntPtr. The
      /// handles keep the managed objects alive while only this record refers to them, and
      /// StopRecording frees all four.
      /// </summary>
      [FieldOffset(160)]
      public IntPtr CaptureDevice; // Nativ: gcroot<Microsoft::DirectX::DirectSound::Capture^>
      [FieldOffset(168)]
      public IntPtr CaptureBuffer; // Nativ: gcroot<Microsoft::DirectX::DirectSound::CaptureBuffer^>
      [FieldOffset(176)]
      public IntPtr OutputFile; // Nativ: gcroot<System::IO::FileStream^>
      [FieldOffset(184)]
      public IntPtr CaptureThread; // Nativ: gcroot<System::Threading::Thread^>
      /// <summary>
      /// Byte offset in the circular capture buffer where the next unread data starts.
      /// </summary>
      [FieldOffset(192)]
      public int ReadPosition; // Nativ: DWORD
      [FieldOffset(196)]
      public tWAVEFORMATEX WaveFormat; // Nativ: WAVEFORMATEX

      [FieldOffset(308)]
      public RecordingDeviceInformationNative DeviceInformation; // Nativ: RadioRecorderNative::RecordingDeviceInformationNative

                                                                 // State-Flags
      [FieldOffset(352)]
      public bool NightProgram; // Nativ: bool
      /// <summary>
      /// Recording occupies the byte after NightProgram; both are one-byte native bools.
      /// </summary>
      [FieldOffset(353)]
      public bool Recording; // Nativ: bool
      /// <summary>
      /// Set by StopRecording on the caller's thread and read by the capture thread on each pass.
      /// </summary>
      [FieldOffset(354)]
      public bool UserAbortRequest; // Nativ: bool
    }

    internal static unsafe class RadioRecorderThreading
    {
      #region Methods

      /// <summary>
      /// Opens the device and the MP3 file that the format names, starts the encoder and the
      /// capture thread; false when the device or the file can't be opened.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool StartRecording(RecordingThreadNative* @this, RadioRecorder.Interop.std.StlStringAnsi* FilenameFormat)
      {
        string filename = get_FileName(@this, FilenameFormat->Property);
        // AssignString takes a NUL-terminated byte pointer, so the name is marshalled to an ANSI
        // HGlobal buffer that is released right after the call.
        IntPtr pointer = Marshal.StringToHGlobalAnsi(filename);
        std.AssignString(&@this->CapturingFileName, (sbyte*)pointer.ToPointer());
        Marshal.FreeHGlobal(pointer);

        tWAVEFORMATEX waveformat = default(tWAVEFORMATEX);
        waveformat.wFormatTag = 1; // WAVE_FORMAT_PCM
        waveformat.nChannels = 2;
        waveformat.nSamplesPerSec = 44100;
        waveformat.wBitsPerSample = 16;
        // Derives nBlockAlign = 16 × 2 / 8 = 4 and nAvgBytesPerSec = 44100 × 4 = 176400 before the
        // format is copied into the record.
        set_AudioFormat(@this, &waveformat);
        @this->WaveFormat = waveformat;

        WaveFormat format = new WaveFormat();
        format.FormatTag = WaveFormatTag.Pcm;
        format.Channels = (short)waveformat.nChannels;
        format.SamplesPerSecond = (int)waveformat.nSamplesPerSec;
        format.BitsPerSample = (short)waveformat.wBitsPerSample;
        format.BlockAlign = (short)waveformat.nBlockAlign;
        format.AverageBytesPerSecond = (int)waveformat.nAvgBytesPerSec;
        CaptureBufferDescription description = new CaptureBufferDescription();
        description.Format = format;
        // One second of audio, 176400 bytes. CaptureThreadProc wraps read positions modulo
        // nAvgBytesPerSec, so this size and that field must stay equal.
        description.BufferBytes = format.AverageBytesPerSecond;

        Capture device = null;
        CaptureBuffer buffer;
        FileStream file;
        // If any constructor throws, the device is disposed if it was created and false is
        // returned. By then only CapturingFileName and WaveFormat have been written to the record.
        try
        {
          device = new Capture(@this->DeviceInformation.DeviceGUID);
          buffer = new CaptureBuffer(description, device);
          file = new FileStream(filename, FileMode.Create, FileAccess.Write);
        }
        catch (Exception)
        {
          if (device != null) device.Dispose();
          return false;
        }

        // The same memory viewed through the codec layout, to read Bitrate at offset 408 and
        // EncodingMode at 412.
        MP3RecordingThreadNative* codec = (MP3RecordingThreadNative*)@this;
        IntPtr encoder = lame.lame_init();
        lame.lame_set_in_samplerate(encoder, (int)waveformat.nSamplesPerSec);
        lame.lame_set_num_channels(encoder, waveformat.nChannels);
        lame.lame_set_brate(encoder, get_Bitrate(codec));
        lame.lame_set_mode(encoder, get_EncodingMode(codec));
        // A negative result rejects the settings: the encoder, file and device are released and
        // false is returned before any handle is stored.
        if (lame.lame_init_params(encoder) < 0)
        {
          lame.lame_close(encoder);
          file.Close();
          device.Dispose();
          return false;
        }

        Thread thread = new Thread(new ParameterizedThreadStart(CaptureThreadProc));
        // A background thread doesn't keep the process running on its own.
        thread.IsBackground = true;
        // The handles, read position and abort flag are all in place before the buffer and thread
        // start, because the thread reads them from the record as soon as it runs.
        @this->Encoder = encoder;
        @this->CaptureDevice = GCHandle.ToIntPtr(GCHandle.Alloc(device));
        @this->CaptureBuffer = GCHandle.ToIntPtr(GCHandle.Alloc(buffer));
        @this->OutputFile = GCHandle.ToIntPtr(GCHandle.Alloc(file));
        @this->CaptureThread = GCHandle.ToIntPtr(GCHandle.Alloc(thread));
        @this->ReadPosition = 0;
        @this->UserAbortRequest = false;
        set_Recording(@this, true);
        // Looping capture, so the buffer is written circularly and positions wrap at its size.
        buffer.Start(true);
        // The thread receives the record's address, so the record must stay at that address until
        // StopRecording has joined the thread.
        thread.Start(new IntPtr(@this));
        return true;
      }

      /// <summary>
      /// Ends the capture thread, encodes what is left, flushes the encoder and closes the file;
      /// false for a reservation that isn't recording.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool StopRecording(RecordingThreadNative* @this)
      {
        // If recording never started or has already stopped, returns false and touches nothing.
        if (!get_Recording(@this))
        {
          return false;
        }
        // The flag must be set before Join. The thread notices it, makes one last pass over the
        // captured data and exits, and Join waits for that.
        set_UserAbortRequest(@this, true);
        GCHandle thread = GCHandle.FromIntPtr(@this->CaptureThread);
        ((Thread)thread.Target).Join();
        // The buffer is stopped only after the thread has finished reading from it.
        GCHandle buffer = GCHandle.FromIntPtr(@this->CaptureBuffer);
        ((CaptureBuffer)buffer.Target).Stop();

        GCHandle file = GCHandle.FromIntPtr(@this->OutputFile);
        FileStream stream = (FileStream)file.Target;
        // The flush writes the encoder's remaining output into this array; only a positive count
        // is appended to the file.
        byte[] mp3 = new byte[7200];
        int length;
        fixed (byte* mp3buf = mp3)
        {
          length = lame.lame_encode_flush(@this->Encoder, mp3buf, mp3.Length);
        }
        if (length > 0)
        {
          stream.Write(mp3, 0, length);
        }
        // Closing order: the encoder after its flush, then the file, then the device.
        lame.lame_close(@this->Encoder);
        stream.Close();
        GCHandle device = GCHandle.FromIntPtr(@this->CaptureDevice);
        ((Capture)device.Target).Dispose();

        // Handles are freed once their objects are finished with. Zeroing Encoder and clearing
        // Recording make a second StopRecording return false.
        thread.Free();
        buffer.Free();
        file.Free();
        device.Free();
        @this->Encoder = IntPtr.Zero;
        set_Recording(@this, false);
        return true;
      }

      /// <summary>
      /// Encodes one block of interleaved 16-bit samples and appends the MP3 bytes to the file.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Capture(RecordingThreadNative* @this, byte* CaptureData, int length)
      {
        // Frames in the block: 17640 bytes with nBlockAlign 4 give 4410 frames, each holding one
        // left and one right 16-bit sample.
        int samples = length / @this->WaveFormat.nBlockAlign;
        // Output size grows with the frame count plus fixed headroom: 4410 frames give 4410 × 5 /
        // 4 + 7200 = 12712 bytes.
        byte[] mp3 = new byte[samples * 5 / 4 + 7200];
        int encoded;
        fixed (byte* mp3buf = mp3)
        {
          // CaptureData is read as interleaved shorts. The result is the number of MP3 bytes
          // produced, which can be 0 while the encoder buffers.
          encoded = lame.lame_encode_buffer_interleaved(@this->Encoder, (short*)CaptureData, samples, mp3buf, mp3.Length);
        }
        // On an encoder error, nothing is written and false is returned.
        if (encoded < 0)
        {
          return false;
        }
        ((FileStream)GCHandle.FromIntPtr(@this->OutputFile).Target).Write(mp3, 0, encoded);
        return true;
      }

      /// <summary>
      /// Hands each captured block to Capture until StopRecording asks it to end; the last pass
      /// takes what was captured up to then.
      /// </summary>
      private static void CaptureThreadProc(object native)
      {
        RecordingThreadNative* @this = (RecordingThreadNative*)((IntPtr)native).ToPointer();
        CaptureBuffer buffer = (CaptureBuffer)GCHandle.FromIntPtr(@this->CaptureBuffer).Target;
        // StartRecording sized the buffer to nAvgBytesPerSec, so this is its length for
        // wrap-around.
        int bufferBytes = (int)@this->WaveFormat.nAvgBytesPerSec;
        bool abort;
        do
        {
          // The flag is read before the data, so the pass that sees it still takes everything
          // captured up to that moment before ending the loop.
          abort = get_UserAbortRequest(@this);
          int capturePosition, readPosition;
          buffer.GetCurrentPosition(out capturePosition, out readPosition);
          // Distance from the last read to the capture position around the ring. With 176400
          // bytes, ReadPosition 170000 and capturePosition 5000: (5000 − 170000 + 176400) % 176400
          // = 11400. Equal positions give 0 and skip the read.
          int length = (capturePosition - @this->ReadPosition + bufferBytes) % bufferBytes;
          if (length > 0)
          {
            byte[] data = (byte[])buffer.Read(@this->ReadPosition, typeof(byte), LockFlag.None, length);
            fixed (byte* captureData = data)
            {
              Capture(@this, captureData, length);
            }
            // The next pass starts where this pass's data ended.
            @this->ReadPosition = capturePosition;
          }
          // At 176400 bytes a second, a 100 ms pause leaves about 17640 bytes per pass; the final
          // pass doesn't sleep.
          if (!abort)
          {
            Thread.Sleep(100);
          }
        } while (!abort);
      }

      /// <summary>
      /// The format with %file% as the reservation's name and yyyy, mm, dd as the date that the
      /// recording starts, the previous day's for a late-night program before 5:00; in the save
      /// folder, with .mp3 added.
      /// </summary>
      public static string get_FileName(RecordingThreadNative* @this, string FilenameFormat)
      {
        _SYSTEMTIME* time = &@this->StartedTime;
        // Milliseconds are dropped, and field values that DateTime rejects make the constructor
        // throw.
        DateTime date = new DateTime(time->wYear, time->wMonth, time->wDay, time->wHour, time->wMinute, time->wSecond);
        // For a night program, a start at 1:30 takes the previous day's date; from 5:00 on, the
        // start day's date stands.
        if (@this->NightProgram && date.Hour < 5)
        {
          date = date.AddDays(-1);
        }
        // Replace is case-sensitive and changes every occurrence. yyyy becomes four digits, while
        // mm (the month) and dd (the day) become two each, so month 3 gives 03. %file% is replaced
        // last, so the inserted path text isn't rewritten by the date patterns.
        string name = FilenameFormat.Replace("yyyy", date.Year.ToString("D4")).Replace("mm", date.Month.ToString("D2"))
          .Replace("dd", date.Day.ToString("D2")).Replace("%file%", @this->RecordingPath.Property);
        // SaveLocation is the folder, and .mp3 is appended to the substituted format.
        return Path.Combine(@this->SaveLocation.Property, name + ".mp3");
      }

      public static string get_CapturingFileName(RecordingThreadNative* @this) { return @this->CapturingFileName.Property; }

      public static string get_DeviceName(RecordingThreadNative* @this) { return @this->DeviceInformation.DeviceNameProperty; }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool get_UserAbortRequest(RecordingThreadNative* @this) { return @this->UserAbortRequest; }
      public static void set_UserAbortRequest(RecordingThreadNative* @this, [MarshalAs(UnmanagedType.U1)] bool value) { @this->UserAbortRequest = value; }

      public static string get_RecordingPath(RecordingThreadNative* @this) { return @this->RecordingPath.Property; }

      public static void set_Recording(RecordingThreadNative* @this, [MarshalAs(UnmanagedType.U1)] bool value) { @this->Recording = value; }
      [return: MarshalAs(UnmanagedType.U1)]      public static bool get_Recording(RecordingThreadNative* @this) { return @this->Recording; }

      public static void set_AudioFormat(RecordingThreadNative* @this, tWAVEFORMATEX* waveformat)
      {
        // Needs wBitsPerSample, nChannels and nSamplesPerSec set already. For example, 16-bit mono
        // at 22050 would give a block of 2 and 44100 bytes a second.
        waveformat->nBlockAlign = (UInt16)(waveformat->wBitsPerSample * waveformat->nChannels / 8);
        waveformat->nAvgBytesPerSec = (UInt32)(waveformat->nSamplesPerSec * waveformat->nBlockAlign);
      }

      /// <summary>
      /// Bitrate and EncodingMode are passed to lame_set_brate and lame_set_mode in StartRecording.
      /// </summary>
      public static void set_Bitrate(MP3RecordingThreadNative* @this, int bitrate) { @this->Bitrate = bitrate; }
      public static int get_Bitrate(MP3RecordingThreadNative* @this) { return @this->Bitrate; }
      public static void set_EncodingMode(MP3RecordingThreadNative* @this, int mode) { @this->EncodingMode = mode; }
      public static int get_EncodingMode(MP3RecordingThreadNative* @this) { return @this->EncodingMode; }
      #endregion
    }

    /// <summary>
    /// LAME, the MP3 encoder (libmp3lame).
    /// </summary>
    internal static unsafe class lame
    {
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern IntPtr lame_init();
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_set_in_samplerate(IntPtr gfp, int rate);
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_set_num_channels(IntPtr gfp, int channels);
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_set_brate(IntPtr gfp, int brate);
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_set_mode(IntPtr gfp, int mode);
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_init_params(IntPtr gfp);
      /// <summary>
      /// num_samples counts frames per channel, as Capture passes it; the call returns the bytes
      /// written to mp3buf, or a negative error.
      /// </summary>
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_encode_buffer_interleaved(IntPtr gfp, short* pcm, int num_samples, byte* mp3buf, int mp3buf_size);
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_encode_flush(IntPtr gfp, byte* mp3buf, int size);
      [DllImport("libmp3lame.dll", CallingConvention = CallingConvention.Cdecl)]
      public static extern int lame_close(IntPtr gfp);
    }
} // Namespace RadioRecorderNative
