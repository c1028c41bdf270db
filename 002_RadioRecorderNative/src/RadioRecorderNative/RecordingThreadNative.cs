namespace RadioRecorderNative
{
	public partial class RecordingDeviceInformationWrapper
	{
		private unsafe RecordingDeviceInformationNative *device_;

		public unsafe void set_Guid(System.Guid guid)
		{
			Module.he(device_, guid);
		}

		public override unsafe string ToString()
		{
			return Module.hh(device_);
		}

		public void __dtor()
		{
			System.GC.SuppressFinalize(this);
		}
	}

	public class MP3RecordingThreadWrapper
	{
		private unsafe MP3RecordingThreadNative *native_;
		private RecordingDeviceInformationWrapper device_;

		public unsafe bool Stop()
		{
			return Module.ia((RecordingThreadNative *)native_);
		}

		public override unsafe string ToString()
		{
			return Module.hy((RecordingThreadNative *)native_);
		}

		/// <summary>
		/// These offsets must match the native MP3RecordingThreadNative layout.
		/// </summary>
		public unsafe void set_BitRate(int bitrate)
		{
			*(int *)((nint)native_ + 408) = bitrate;
		}

		public unsafe int get_BitRate()
		{
			return *(int *)((nint)native_ + 408);
		}

		public unsafe void set_Mode(int mode)
		{
			*(int *)((nint)native_ + 412) = mode;
		}

		public unsafe int get_Mode()
		{
			return *(int *)((nint)native_ + 412);
		}

		public unsafe void set_IsCapturing(bool value)
		{
			*(bool *)((nint)native_ + 353) = value;
		}

		public unsafe bool get_IsCapturing()
		{
			// Reading a byte makes any nonzero value count as true.
			return *(byte *)((nint)native_ + 353) != 0;
		}

		public unsafe string get_CapturingFileName()
		{
			return Module.ht((RecordingThreadNative *)native_);
		}

		public unsafe bool get_isNightProgram()
		{
			return *(byte *)((nint)native_ + 352) != 0;
		}

		public unsafe void set_isNightProgram(bool value)
		{
			*(bool *)((nint)native_ + 352) = value;
		}

		public void set_Device(System.Guid guid)
		{
			// Replaces any shared device wrapper with a fresh one.
			device_ = new RecordingDeviceInformationWrapper();
			device_.set_Device(guid);
		}

		public void set_Device(RecordingDeviceInformationWrapper device)
		{
			device_ = device;
		}

		public RecordingDeviceInformationWrapper get_Device()
		{
			return device_;
		}

		public unsafe void set_ReservationName(string value)
		{
			sbyte *buffer;
			nint handle;
			uint length;
			System.IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
			buffer = (sbyte *)pointer.ToPointer();
			length = Module.strlen(buffer);
			// The ANSI copy is freed right after this call, so the native side must not keep the
			// pointer. Characters outside the system ANSI code page do not survive.
			Module.gl((std.b *)((nint)native_ + 4), buffer, length);
			handle = default(nint);
			handle = new System.IntPtr((void *)buffer);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
		}

		public unsafe void set_SaveLocation(string value)
		{
			sbyte *buffer;
			nint handle;
			uint length;
			System.IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
			buffer = (sbyte *)pointer.ToPointer();
			length = Module.strlen(buffer);
			Module.gl((std.b *)((nint)native_ + 32), buffer, length);
			handle = default(nint);
			handle = new System.IntPtr((void *)buffer);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(handle);
		}

		public unsafe System.DateTime get_StartTime()
		{
			_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 60);
			System.DateTime result, value;
			value = default(System.DateTime);
			// Reads a Win32 SYSTEMTIME: year at 0, month at 2, day at 6, hour at 8, minute at 10,
			// second at 12. Day-of-week at 4 and milliseconds at 14 are dropped. An all-zero
			// struct makes the DateTime constructor throw.
			value = new System.DateTime((int)(*(ushort *)time), (int)(*(ushort *)((nint)time + 2)), (int)(*(ushort *)((nint)time + 6)), (int)(*(ushort *)((nint)time + 8)), (int)(*(ushort *)((nint)time + 10)), (int)(*(ushort *)((nint)time + 12)));
			result = value;
			return result;
		}

		public unsafe System.DateTime get_StartedTime()
		{
			_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 76);
			System.DateTime result, value;
			value = default(System.DateTime);
			value = new System.DateTime((int)(*(ushort *)time), (int)(*(ushort *)((nint)time + 2)), (int)(*(ushort *)((nint)time + 6)), (int)(*(ushort *)((nint)time + 8)), (int)(*(ushort *)((nint)time + 10)), (int)(*(ushort *)((nint)time + 12)));
			result = value;
			return result;
		}

		public unsafe System.TimeSpan get_RecordingTime()
		{
			_SYSTEMTIME *time = (_SYSTEMTIME *)((nint)native_ + 92);
			System.TimeSpan result;
			result = default(System.TimeSpan);
			// Only day, hour, minute and second count, and the day field becomes whole days. For
			// example, day 0, hour 1, minute 30 gives 01:30:00.
			result = new System.TimeSpan((int)(*(ushort *)((nint)time + 6)), (int)(*(ushort *)((nint)time + 8)), (int)(*(ushort *)((nint)time + 10)), (int)(*(ushort *)((nint)time + 12)));
			return result;
		}

		public unsafe void set_RecordingCondition(int condition)
		{
			*(int *)((nint)native_ + 108) = condition;
		}

		public unsafe int get_RecordingCondition()
		{
			return *(int *)((nint)native_ + 108);
		}

		public unsafe bool get_DayOfWeek(int date)
		{
			// The index is added to offset 116 without a check. Only 0 to 6 stay inside the seven
			// day flags, because offset 123 holds CheckState.
			return *(byte *)(date + (nint)native_ + 116) != 0;
		}

		public unsafe void set_DayOfWeek(int date, bool state)
		{
			*(bool *)(date + (nint)native_ + 116) = state;
		}

		public unsafe bool get_CheckState()
		{
			return *(byte *)((nint)native_ + 123) != 0;
		}

		public unsafe void set_CheckState(bool state)
		{
			*(bool *)((nint)native_ + 123) = state;
		}

		public void __dtor()
		{
			System.GC.SuppressFinalize(this);
		}
	}
}
