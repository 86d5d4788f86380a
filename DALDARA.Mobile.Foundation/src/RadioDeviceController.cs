/*
 * Reads and changes the state of wireless radios through three ordinal exports of ossvcs.dll. Each
 * public method asks GetWirelessDevice for a native linked list of RADIODEVICEDETAILS records,
 * walks it by copying each node into a managed struct with Marshal.PtrToStructure and following
 * pNextDevice, and then passes the list head to FreeDeviceList. A radio type is matched by
 * comparing DeviceType with the enum's integer value.
 */
using System;
using System.Runtime.InteropServices;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// This class provides access to the radio state
	/// </summary>
	public static class RadioDeviceController
	{
		/// <summary>
		/// Determines if the radio device exists
		/// </summary>
		/// <param name="radioDeviceType">The radio device type to check</param>
		/// <returns>true if the radio device exists; false otherwise.</returns>
		public static bool RadioExists(RadioDeviceType radioDeviceType)
		{
			bool result = false;

			// The pointer starts as zero and is filled by GetWirelessDevice; FreeDeviceList below
			// runs whether or not that call returned 0.
			IntPtr list = new IntPtr(0x00);

			// A return value of 0 is taken as success; any other value skips the walk and leaves
			// the result false.
			if (NativeMethods.GetWirelessDevice(ref list, 0) == 0)
			{
				NativeMethods.RADIODEVICEDETAILS pRadio;
				IntPtr radioItem = list;

				while (radioItem != IntPtr.Zero)
				{
					pRadio = (NativeMethods.RADIODEVICEDETAILS)Marshal.PtrToStructure(radioItem, typeof(NativeMethods.RADIODEVICEDETAILS));

					// The search stops at the first record of the requested type, so several
					// radios of one type count the same as one.
					if (pRadio.DeviceType == (int)radioDeviceType)
					{
						result = true;
						//found the device
						break;
					}

					radioItem = pRadio.pNextDevice;
				}
			}

			NativeMethods.FreeDeviceList(list);

			return result;
		}

		/// <summary>
		/// Determines if the device radio is on
		/// </summary>
		/// <param name="radioDeviceType">The radio device type to check</param>
		/// <returns>true if the radio is on; false otherwise.</returns>
		public static bool IsRadioOn(RadioDeviceType radioDeviceType)
		{
			bool result = false;

			IntPtr list = new IntPtr(0x00);

			if (NativeMethods.GetWirelessDevice(ref list, 0) == 0)
			{
				NativeMethods.RADIODEVICEDETAILS pRadio;
				IntPtr radioItem = list;

				while (radioItem != IntPtr.Zero)
				{
					pRadio = (NativeMethods.RADIODEVICEDETAILS)Marshal.PtrToStructure(radioItem, typeof(NativeMethods.RADIODEVICEDETAILS));

					// Here a DeviceState of 1 counts as on; one radio of the type in that state is
					// enough for true, even if others of that type are not.
					if (pRadio.DeviceType == (int)radioDeviceType && pRadio.DeviceState == 1)
					{
						result = true;
						//found a device that is on
						break;
					}

					radioItem = pRadio.pNextDevice;
				}
			}

			NativeMethods.FreeDeviceList(list);

			return result;
		}

		/// <summary>
		/// Set the state of the specified radio device
		/// </summary>
		/// <param name="radioDeviceType">The radio device to control</param>
		/// <param name="radioDeviceState">The state to set the radio devices to</param>
		public static void SetRadioState(RadioDeviceType radioDeviceType, RadioDeviceState radioDeviceState)
		{
			IntPtr list = new IntPtr(0x00);

			if (NativeMethods.GetWirelessDevice(ref list, 0) == 0)
			{
				NativeMethods.RADIODEVICEDETAILS pRadio;
				IntPtr radioItem = list;

				while (radioItem != IntPtr.Zero)
				{
					pRadio = (NativeMethods.RADIODEVICEDETAILS)Marshal.PtrToStructure(radioItem, typeof(NativeMethods.RADIODEVICEDETAILS));

					// Records already in the requested state are passed over; the first one that
					// differs is changed and the loop stops, so at most one radio changes per
					// call. The enum value is used directly as the native state number.
					if (pRadio.DeviceType == (int)radioDeviceType && pRadio.DeviceState != (uint)radioDeviceState)
					{
						// The copied struct goes back to the native call by reference, together
						// with RADIODEVICES_PRE_SAVE.
						NativeMethods.ChangeRadioDeviceState(ref pRadio, (int)radioDeviceState, NativeMethods.RADIODEVICES_PRE_SAVE);
						//changed the device
						break;
					}

					radioItem = pRadio.pNextDevice;
				}
			}

			NativeMethods.FreeDeviceList(list);
		}

		/// <summary>
		/// The native methods for this class
		/// </summary>
		private static class NativeMethods
		{
			/// <summary>
			/// List of  all radio devices
			/// </summary>
			[System.Runtime.InteropServices.DllImportAttribute("ossvcs.dll", EntryPoint = "#276", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
			public static extern uint GetWirelessDevice(ref IntPtr pDevice, int pDeviceValue);

			/// <summary>
			/// Change the state of a radio device
			/// </summary>
			[System.Runtime.InteropServices.DllImportAttribute("ossvcs.dll", EntryPoint = "#273", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
			public static extern uint ChangeRadioDeviceState(ref RADIODEVICEDETAILS pDevice, int dwState, int saveAction);

			/// <summary>
			/// Free resources allocated by GetWirelessDevice
			/// </summary>
			[System.Runtime.InteropServices.DllImportAttribute("ossvcs.dll", EntryPoint = "#280", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
			public static extern uint FreeDeviceList(IntPtr pDevice);

			/// <summary>
			/// Constant to save the radio device settings
			/// </summary>
			public const int RADIODEVICES_PRE_SAVE = 1;

			/// <summary>
			/// Represents information about a radio device
			/// </summary>
			[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
			public struct RADIODEVICEDETAILS
			{
				/// <summary>
				/// Field order must match the native record because the layout is Sequential; the
				/// strings are marshalled as pointers to Unicode text, and pNextDevice is zero on
				/// the last record.
				/// </summary>
				[MarshalAs(UnmanagedType.LPTStr)]
				public string DeviceName;

				[MarshalAs(UnmanagedType.LPTStr)]
				public string DisplayName;

				public uint DeviceState;

				public uint DesiredDevice;

				public int DeviceType;

				public IntPtr pNextDevice;
			}
		}
	}
}
