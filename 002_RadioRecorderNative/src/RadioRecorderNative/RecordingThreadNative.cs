/*
 * Wraps a natively allocated MP3 recording-thread structure and a device-information structure so
 * that managed code can configure and run a recording. The MP3 wrapper's constructor allocates and
 * zeroes the native block and builds its strings in place. Properties then read and write fields
 * at fixed byte offsets, or go through RadioRecorderThreading and RadioRecorderAudioCapture calls.
 * A device chosen by GUID is kept as a managed wrapper and is copied into the native device
 * information only when Start runs. Stop ends the recording.
 */
using RadioRecorder.Interop;

namespace RadioRecorderNative
{
	public partial class RecordingDeviceInformationWrapper
	{
		private unsafe RecordingDeviceInformationNative *device_;

		public unsafe System.Guid Guid
		{
			set
			{
				RadioRecorderAudioCapture.set_DeviceGUID(device_, value);
			}
			get
			{
				System.Guid result;
				// get_DeviceGUID is handed the address of a local to fill, and the pointer it
				// returns is dereferenced to produce the value.
				return *RadioRecorderAudioCapture.get_DeviceGUID(device_, &result);
			}
		}

		public override unsafe string ToString()
		{
			return RadioRecorderAudioCapture.get_DeviceName(device_);
		}

		/// <summary>
		/// Only suppresses finalization of this wrapper.
		/// </summary>
		public void __dtor()
		{
			System.GC.SuppressFinalize(this);
		}
	}

	public class MP3RecordingThreadWrapper
	{
		private unsafe MP3RecordingThreadNative *native_;
		private RecordingDeviceInformationWrapper device_;

		public unsafe MP3RecordingThreadWrapper()
		{
			// Every byte is zeroed before the strings are built, so all int fields start at 0 and
			// all flags start false.
			native_ = (MP3RecordingThreadNative *)std.@new((uint)sizeof(MP3RecordingThreadNative));
			for (int offset = 0; offset < sizeof(MP3RecordingThreadNative); offset++)
			{
				*(byte *)((nint)native_ + offset) = 0;
			}
			// The four strings must be constructed here, before Start, ToString or any string
			// setter touches them. The one at offset 32 is the same string that SaveLocation uses.
			RecordingThreadNative *thread = (RecordingThreadNative *)native_;
			std.NewString(&thread->RecordingPath);
			std.NewString((std.StlStringAnsi *)((nint)native_ + 32));
			std.NewString(&thread->CapturingFileName);
			std.NewString(&thread->DeviceInformation.DeviceName);
		}

		/// <summary>
		/// Records the device's audio to an MP3 whose name the format gives; false when the device or
		/// the file can't be opened.
		/// </summary>
		public unsafe bool Start(string filenameFormat)
		{
			RecordingThreadNative *thread = (RecordingThreadNative *)native_;
			// With no device assigned, the native device information keeps whatever GUID it
			// already holds.
			if (device_ != null)
			{
				RadioRecorderAudioCapture.set_DeviceGUID(&thread->DeviceInformation, device_.Guid);
			}
			// The managed format string is turned into a temporary ANSI buffer. That buffer is
			// freed once NewString has been called, before StartRecording runs.
			System.IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(filenameFormat);
			std.StlStringAnsi format;
			std.NewString(&format, (sbyte *)pointer.ToPointer());
			System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);
			bool result = RadioRecorderThreading.StartRecording(thread, &format);
			// The native format string is deleted after StartRecording returns, whatever the
			// result.
			std.DeleteString(&format);
			return result;
		}

		/// <summary>
		/// Milliseconds are written here but not read back by the getters. DayOfWeek casts directly
		/// because Sunday is 0 in both System.DayOfWeek and SYSTEMTIME.
		/// </summary>
		private static unsafe void set_SystemTime(_SYSTEMTIME *time, System.DateTime value)
		{
			time->wYear = (ushort)value.Year;
			time->wMonth = (ushort)value.Month;
			time->wDayOfWeek = (ushort)value.DayOfWeek;
			time->wDay = (ushort)value.Day;
			time->wHour = (ushort)value.Hour;
			time->wMinute = (ushort)value.Minute;
			time->wSecond = (ushort)value.Second;
			time->wMilliseconds = (ushort)value.Millisecond;
		}

		public unsafe bool Stop()
		{
			return RadioRecorderThreading.StopRecording((RecordingThreadNative *)native_);
		}

		public override unsafe string ToString()
		{
			return RadioRecorderThreading.get_RecordingPath((RecordingThreadNative *)native_);
		}

		public unsafe int BitRate
		{
			set
			{
				*(int *)((nint)native_ + 408) = value;
			}
			get
			{
				return *(int *)((nint)native_ + 408);
			}
		}

		public unsafe int Mode
		{
			set
			{
				*(int *)((nint)native_ + 412) = value;
			}
			get
			{
				return *(int *)((nint)native_ + 412);
			}
		}

		public unsafe bool IsCapturing
		{
			set
			{
				*(bool *)((nint)native_ + 353) = value;
			}
			get
			{
				// Any nonzero byte reads as true.
				return *(byte *)((nint)native_ + 353) != 0;
			}
		}

		public unsafe string CapturingFileName
		{
			get
			{
				return RadioRecorderThreading.get_CapturingFileName((RecordingThreadNative *)native_);
			}
		}

		public unsafe bool isNightProgram
		{
			get
			{
				return *(byte *)((nint)native_ + 352) != 0;
			}
			set
			{
				*(bool *)((nint)native_ + 352) = value;
			}
		}

		public void set_Device(System.Guid guid)
		{
			// Replaces any current device with a fresh wrapper holding guid. It only reaches the
			// native structure on the next Start.
			device_ = new RecordingDeviceInformationWrapper();
			device_.Guid = guid;
		}

		public RecordingDeviceInformationWrapper Device
		{
			set
			{
				device_ = value;
			}
			get
			{
				return device_;
			}
		}

		public unsafe string ReservationName
		{
			get
			{
				return RadioRecorderThreading.get_RecordingPath((RecordingThreadNative *)native_);
			}
			// The string is written at offset 4, while the getter reads through get_RecordingPath.
			set
			{
				sbyte *buffer;
				nint handle;
				uint length;
				System.IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
				buffer = (sbyte *)pointer.ToPointer();
				length = std.strlen(buffer);
				Module.gl((std.StlStringAnsi *)((nint)native_ + 4), buffer, length);
				handle = default(nint);
				handle = new System.IntPtr((void *)buffer);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
			}
		}

		public unsafe string SaveLocation
		{
			get
			{
				return ((std.StlStringAnsi *)((nint)native_ + 32))->Property;
			}
			set
			{
				sbyte *buffer;
				nint handle;
				uint length;
				System.IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
				buffer = (sbyte *)pointer.ToPointer();
				length = std.strlen(buffer);
				Module.gl((std.StlStringAnsi *)((nint)native_ + 32), buffer, length);
				handle = default(nint);
				handle = new System.IntPtr((void *)buffer);
				System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
			}
		}

		public unsafe System.DateTime StartTime
		{
			set
			{
				set_SystemTime((_SYSTEMTIME *)((nint)native_ + 60), value);
			}
			get
			{
				_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 60);
				System.DateTime result, value;
				value = default(System.DateTime);
				// Uses the standard SYSTEMTIME layout: year at 0, month at 2, day at 6, hour at 8,
				// minute at 10 and second at 12. Day-of-week at 4 and milliseconds at 14 are
				// skipped, so a value set to 10:15:30.250 reads back as 10:15:30.
				value = new System.DateTime((int)(*(ushort *)time), (int)(*(ushort *)((nint)time + 2)), (int)(*(ushort *)((nint)time + 6)), (int)(*(ushort *)((nint)time + 8)), (int)(*(ushort *)((nint)time + 10)), (int)(*(ushort *)((nint)time + 12)));
				result = value;
				return result;
			}
		}

		public unsafe System.DateTime StartedTime
		{
			set
			{
				set_SystemTime((_SYSTEMTIME *)((nint)native_ + 76), value);
			}
			get
			{
				_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 76);
				System.DateTime result, value;
				value = default(System.DateTime);
				value = new System.DateTime((int)(*(ushort *)time), (int)(*(ushort *)((nint)time + 2)), (int)(*(ushort *)((nint)time + 6)), (int)(*(ushort *)((nint)time + 8)), (int)(*(ushort *)((nint)time + 10)), (int)(*(ushort *)((nint)time + 12)));
				result = value;
				return result;
			}
		}

		public unsafe System.TimeSpan RecordingTime
		{
			set
			{
				_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 92);
				*time = default(_SYSTEMTIME);
				time->wDay = (ushort)value.Days;
				time->wHour = (ushort)value.Hours;
				time->wMinute = (ushort)value.Minutes;
				time->wSecond = (ushort)value.Seconds;
			}
			get
			{
				_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 92);
				System.TimeSpan result;
				result = default(System.TimeSpan);
				result = new System.TimeSpan((int)(*(ushort *)((nint)time + 6)), (int)(*(ushort *)((nint)time + 8)), (int)(*(ushort *)((nint)time + 10)), (int)(*(ushort *)((nint)time + 12)));
				return result;
			}
		}

		public unsafe int RecordingCondition
		{
			set
			{
				*(int *)((nint)native_ + 108) = value;
			}
			get
			{
				return *(int *)((nint)native_ + 108);
			}
		}

		public unsafe bool get_DayOfWeek(int date)
		{
			// date selects a byte counted from offset 116, so date 0 reads 116 and date 6 reads
			// 122. The next byte, 123, holds the check state.
			return *(byte *)(date + (nint)native_ + 116) != 0;
		}

		public unsafe void set_DayOfWeek(int date, bool state)
		{
			*(bool *)(date + (nint)native_ + 116) = state;
		}

		/// <summary>
		/// Forwards to get_DayOfWeek and set_DayOfWeek, so it uses the same byte indexing from
		/// offset 116.
		/// </summary>
		public bool this[int date]
		{
			get
			{
				return get_DayOfWeek(date);
			}
			set
			{
				set_DayOfWeek(date, value);
			}
		}

		public unsafe bool get_CheckState()
		{
			return *(byte *)((nint)native_ + 123) != 0;
		}

		public unsafe void set_CheckState(bool state)
		{
			*(bool *)((nint)native_ + 123) = state;
		}

		/// <summary>
		/// Only suppresses finalization, as RecordingDeviceInformationWrapper.__dtor does.
		/// </summary>
		public void __dtor()
		{
			System.GC.SuppressFinalize(this);
		}
	}
}
