// Stand-in for the Managed DirectX DirectSound capture API, with only the members that the
// recorder calls. Its capture devices are the PCM WAV files listed in DIRECTSOUND_CAPTURE_WAVS
// (separated by ':'), each named after its file, with a GUID derived from its path; with the
// variable unset there is one device that captures silence. A started capture buffer fills in
// real time from the file's samples, and with silence after their end.
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.DirectX.DirectSound
{
  public enum WaveFormatTag : short
  {
    Pcm = 1,
  }

  public enum LockFlag
  {
    None = 0,
  }

  public struct WaveFormat
  {
    public WaveFormatTag FormatTag;
    public short Channels;
    public int SamplesPerSecond;
    public int AverageBytesPerSecond;
    public short BlockAlign;
    public short BitsPerSample;
  }

  public struct DeviceInformation
  {
    public Guid DriverGuid;
    public string Description;
    /// <summary>The WAV file, or null for the silent device.</summary>
    public string ModuleName;
  }

  public class CaptureDevicesCollection : IEnumerable
  {
    private readonly ArrayList devices_ = new ArrayList();

    public CaptureDevicesCollection()
    {
      string list = Environment.GetEnvironmentVariable("DIRECTSOUND_CAPTURE_WAVS");
      if (string.IsNullOrEmpty(list))
      {
        devices_.Add(Create("Silence", null));
        return;
      }
      foreach (string path in list.Split(':'))
      {
        if (path.Length > 0)
        {
          devices_.Add(Create(Path.GetFileName(path), Path.GetFullPath(path)));
        }
      }
    }

    private static DeviceInformation Create(string description, string module)
    {
      DeviceInformation information = new DeviceInformation();
      information.Description = description;
      information.ModuleName = module;
      using (MD5 md5 = MD5.Create())
      {
        information.DriverGuid = new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(module ?? description)));
      }
      return information;
    }

    public int Count
    {
      get { return devices_.Count; }
    }

    public DeviceInformation this[int index]
    {
      get { return (DeviceInformation)devices_[index]; }
    }

    public IEnumerator GetEnumerator()
    {
      return devices_.GetEnumerator();
    }
  }

  /// <summary>
  /// A capture device: the WAV file's format and samples, or silence in any PCM format.
  /// </summary>
  public class Capture : IDisposable
  {
    internal readonly FileStream File;
    internal readonly WaveFormat Format;
    internal readonly long DataOffset;
    internal readonly long DataLength;

    public Capture(Guid driverGuid)
    {
      foreach (DeviceInformation information in new CaptureDevicesCollection())
      {
        if (information.DriverGuid != driverGuid)
        {
          continue;
        }
        if (information.ModuleName == null)
        {
          return;
        }
        File = new FileStream(information.ModuleName, FileMode.Open, FileAccess.Read, FileShare.Read);
        BinaryReader reader = new BinaryReader(File);
        if (new string(reader.ReadChars(4)) != "RIFF" || reader.ReadInt32() < 0 || new string(reader.ReadChars(4)) != "WAVE")
        {
          throw new ArgumentException("not a WAV file: " + information.ModuleName);
        }
        while (File.Position + 8 <= File.Length)
        {
          string id = new string(reader.ReadChars(4));
          long size = reader.ReadUInt32();
          long next = File.Position + size + (size & 1);
          if (id == "fmt ")
          {
            Format.FormatTag = (WaveFormatTag)reader.ReadInt16();
            Format.Channels = reader.ReadInt16();
            Format.SamplesPerSecond = reader.ReadInt32();
            Format.AverageBytesPerSecond = reader.ReadInt32();
            Format.BlockAlign = reader.ReadInt16();
            Format.BitsPerSample = reader.ReadInt16();
          }
          else if (id == "data")
          {
            DataOffset = File.Position;
            DataLength = Math.Min(size, File.Length - DataOffset);
            return;
          }
          File.Seek(next, SeekOrigin.Begin);
        }
        throw new ArgumentException("no samples in " + information.ModuleName);
      }
      throw new ArgumentException("no capture device " + driverGuid);
    }

    public void Dispose()
    {
      if (File != null)
      {
        File.Dispose();
      }
    }
  }

  public class CaptureBufferDescription
  {
    public WaveFormat Format;
    public int BufferBytes;
  }

  /// <summary>
  /// A ring of BufferBytes that the device fills at the format's bytes per second while started.
  /// </summary>
  public class CaptureBuffer : IDisposable
  {
    private readonly Capture device_;
    private readonly WaveFormat format_;
    private readonly int bufferBytes_;
    private readonly System.Diagnostics.Stopwatch clock_ = new System.Diagnostics.Stopwatch();

    public CaptureBuffer(CaptureBufferDescription description, Capture device)
    {
      WaveFormat format = description.Format;
      if (format.FormatTag != WaveFormatTag.Pcm || format.BlockAlign <= 0 || description.BufferBytes < format.BlockAlign)
      {
        throw new ArgumentException("unsupported capture format");
      }
      if (device.File != null && (format.FormatTag != device.Format.FormatTag || format.Channels != device.Format.Channels
        || format.SamplesPerSecond != device.Format.SamplesPerSecond || format.BitsPerSample != device.Format.BitsPerSample))
      {
        throw new ArgumentException("the device does not capture this format");
      }
      device_ = device;
      format_ = format;
      bufferBytes_ = description.BufferBytes - description.BufferBytes % format.BlockAlign;
    }

    /// <summary>Bytes captured since Start, whole blocks only.</summary>
    private long Captured()
    {
      long bytes = clock_.ElapsedTicks * format_.AverageBytesPerSecond / System.Diagnostics.Stopwatch.Frequency;
      return bytes - bytes % format_.BlockAlign;
    }

    public void Start(bool looping)
    {
      clock_.Start();
    }

    public void Stop()
    {
      clock_.Stop();
    }

    public void GetCurrentPosition(out int capturePosition, out int readPosition)
    {
      capturePosition = (int)(Captured() % bufferBytes_);
      readPosition = capturePosition;
    }

    /// <summary>
    /// The bytes that stand in the ring from offset on: the latest captured ones at that place.
    /// </summary>
    public Array Read(int offset, Type returnedDataType, LockFlag flag, params int[] ranks)
    {
      long captured = Captured();
      long behind = ((captured % bufferBytes_) - offset + bufferBytes_) % bufferBytes_;
      long start = captured - (behind == 0 ? bufferBytes_ : behind);
      byte[] data = new byte[ranks[0]];
      if (device_.File == null)
      {
        return data;
      }
      int skip = (int)Math.Max(0, -start);
      long available = Math.Min(data.Length - skip, device_.DataLength - (start + skip));
      if (available > 0)
      {
        device_.File.Seek(device_.DataOffset + start + skip, SeekOrigin.Begin);
        int done = 0;
        while (done < available)
        {
          int read = device_.File.Read(data, skip + done, (int)available - done);
          if (read <= 0)
          {
            break;
          }
          done += read;
        }
      }
      return data;
    }

    public void Dispose()
    {
      clock_.Stop();
    }
  }
}
