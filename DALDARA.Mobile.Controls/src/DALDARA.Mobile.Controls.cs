/*
 * Declares public enums for placement and key behavior, internal structures whose string fields
 * carry marshaling attributes, and callback delegates that take a window handle and message
 * arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using DALDARA.Mobile.Controls;
using System.Runtime.InteropServices;

namespace DALDARA.Mobile.Controls
{
	public enum ContextLocation
	{
		MouseLocation,
		LowerLeft,
		LowerRight,
		Center,
		TopLeft,
		TopRight,
		Bottom,
	}
}

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Apart from Dismiss (0), the values are distinct powers of two, so they can be combined
	/// bitwise.
	/// </summary>
	public enum SoftKeyType : byte
	{
		Dismiss = 0,
		Hide = 1,
		StayOpen = 2,
		Submit = 4,
		Disabled = 8
	}
}

namespace DALDARA.Mobile.Controls
{
	internal delegate void WndProcPostCallback(IntPtr hwnd, uint msg, uint wParam, int lParam);

	internal enum SHNF
	{
		STRAIGHTTOTRAY = 1,
		CRITICAL = 2,
		FORCEMESSAGE = 8,
		DISPLAYON = 0x10,
		SILENT = 0x20,
		TITLETIME = 0x80,
		SPINNERS = 0x100,
		SHNF_ALERTONUPDATE = 0x200
	}

	internal enum SHNP
	{
		INFORM = 0x1b1,
		ICONIC = 0
	}

	/// <summary>
	/// Structs default to sequential layout, so the field order here is the marshaled layout; the
	/// LPTStr fields are marshaled as platform-native strings.
	/// </summary>
	internal struct SHNOTIFICATIONDATA
	{
		public int cbStruct;
		public int dwID;
		public SHNP npPriority;
		public int csDuration;
		public IntPtr hicon;
		public SHNF grfFlags;
		public Guid clsid;
		public IntPtr hwndSink;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pszHTML;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pszTitle;
		public int lParam;
		public SOFTKEYNOTIFY leftSoftKey;
		public SOFTKEYNOTIFY rightSoftKey;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pszTodaySK;
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pszTodayExec;
	}

	internal struct SOFTKEYCMD
	{
		public uint wpCmd;
		public uint grfFlags;
	}

	internal struct SOFTKEYNOTIFY
	{
		[MarshalAs(UnmanagedType.LPTStr)]
		public string pszTitle;
		public SOFTKEYCMD skc;
	}
}

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Unlike the post callback, this one returns a value and can set handled through the ref
	/// parameter.
	/// </summary>
	internal delegate int WndProcPreCallback(IntPtr hwnd, uint msg, uint wParam, int lParam, ref bool handled);
}
