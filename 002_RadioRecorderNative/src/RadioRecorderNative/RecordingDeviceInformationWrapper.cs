using Microsoft.DirectX.DirectSound;
using RadioRecorder.Interop;

namespace RadioRecorderNative
{
	public partial class RecordingDeviceInformationWrapper
	{
		public unsafe RecordingDeviceInformationWrapper()
		{
			device_ = (RecordingDeviceInformationNative *)std.@new((uint)sizeof(RecordingDeviceInformationNative));
			device_->DeviceGUID = System.Guid.Empty;
			std.NewString(&device_->DeviceName);
		}

		/// <summary>
		/// The number of capture devices, counted by the enumeration callback.
		/// </summary>
		public static unsafe int CountDevices()
		{
			int count = 0;
			foreach (DeviceInformation information in new CaptureDevicesCollection())
			{
				System.Guid guid = information.DriverGuid;
				if (!RadioRecorderAudioCapture.EnumerateRecordingDevicesCallback(&guid, null, null, &count))
				{
					break;
				}
			}
			return count;
		}

		/// <summary>
		/// Fills the array with a wrapper for each capture device, as many as it holds.
		/// </summary>
		public static unsafe void EnumrateDevices(RecordingDeviceInformationWrapper[] devices)
		{
			CaptureDevicesCollection collection = new CaptureDevicesCollection();
			for (int i = 0; i < devices.Length && i < collection.Count; i++)
			{
				devices[i] = new RecordingDeviceInformationWrapper();
				devices[i].Guid = collection[i].DriverGuid;
				System.IntPtr pointer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(collection[i].Description);
				RadioRecorderAudioCapture.set_DeviceName(devices[i].device_, (sbyte *)pointer.ToPointer());
				System.Runtime.InteropServices.Marshal.FreeHGlobal(pointer);
			}
		}
	}
}
