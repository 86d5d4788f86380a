/*
 * Wraps a few Windows CE system calls from coredll.dll and one registry read: the OEM information
 * string, the shortest positive suspend timeout, and a reset of the system idle timer.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// This class provides access to the device system
	/// </summary>
	public static class SystemService
	{
		/// <summary>
		/// Retrieve the Original Equipment Manufacturer's (OEM) copyright or legal
		/// String, if it exists
		/// </summary>
		/// <returns>The retrieved string or null</returns>
		public static string GetOemInfo()
		{
			// A string of 50 spaces serves as the output buffer; the code relies on the native
			// call writing into its characters and ending the text with '\0'. If no '\0' is
			// present, for example because the call failed and left only spaces, null is returned.
			string result = new string(' ', 50);

			if (NativeMethods.SystemParametersInfo(NativeMethods.SPI_GETOEMINFO, 50, result, 0) == 0)
			{
				TraceEx.WriteLine("Error getting OEM info");
			}

			int terminatorIndex = result.IndexOf('\0');
			result = terminatorIndex >= 0 ? result.Substring(0, terminatorIndex) : null;
			return result;
		}

		/// <summary>
		/// Determines the shortest time between inactivity and turning off
		/// the back light without suspesending
		/// </summary>
		/// <remarks>
		/// This value is retrieved from the Registry and determines the 
		/// effective idle timeout. Values 0 or below will result in the
		/// fall back of 1 second.
		/// </remarks>
		/// <returns>The shortest timeout between idle and turning off the back light</returns>
		public static int ShortestTimeoutInterval()
		{
			// Both registry values are compared with a cap of 1000, and only positive ints can
			// lower it: BattSuspendTimeout 300 and ACSuspendTimeout 0 give 300, and with both
			// missing the result stays 1000.
			int result = 1000;

			RegistryKey timeoutsKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Power\Timeouts");
			object battSuspendTimeout = timeoutsKey?.GetValue("BattSuspendTimeout");
			object acSuspendTimeout = timeoutsKey?.GetValue("ACSuspendTimeout");

			//if we got back the value as an integer
			if (battSuspendTimeout is int)
			{
				int battSuspendValue = (int)battSuspendTimeout;

				if (battSuspendValue > 0)
				{
					result = Math.Min(result, battSuspendValue);
				}
			}

			//if we got back the value as an integer
			if (acSuspendTimeout is int)
			{
				int acSuspendValue = (int)acSuspendTimeout;

				if (acSuspendValue > 0)
				{
					result = Math.Min(result, acSuspendValue);
				}
			}

			return result;
		}

		/// <summary>
		/// Resets the system idle timer
		/// </summary>
		public static void SystemIdleTimerReset()
		{
			NativeMethods.SystemIdleTimerReset();
		}

		private static class NativeMethods
		{
			[DllImport("coredll.dll")]
			internal static extern int SystemParametersInfo(int uiAction, int uiParam, string pvParam, int fWinIni);

			internal const int SPI_GETOEMINFO = 258;  // Original equipment manufacturer information struct

			[DllImport("coredll.dll")]
			internal static extern int SystemIdleTimerReset();
		}
	}
}
