/*
 * Reads two device capability values once, in the static constructor, and turns them into scale
 * factors relative to 96 for integer sizes.
 */
using System;

namespace DALDARA.Mobile.Controls
{
	internal static class DpiHelper
	{
		private const float BASE_DPI = 96f;

		static DpiHelper()
		{
			var dcHandle = IntPtr.Zero;
			float xdpi = PlatformInvoke.GetDeviceCaps(dcHandle, 88);
			float ydpi = PlatformInvoke.GetDeviceCaps(dcHandle, 90);
			// A zero reading falls back to 96, giving factor 1 instead of 0.
			if (xdpi == 0f)
			{
				xdpi = BASE_DPI;
			}
			if (ydpi == 0f)
			{
				ydpi = BASE_DPI;
			}
			s_xDpiScale = xdpi / BASE_DPI;
			s_yDpiScale = ydpi / BASE_DPI;
			// Example: 192 and 96 give 2 and 1, averaged to 1.5.
			s_dpiScale = (s_xDpiScale + s_yDpiScale) / 2f;
		}

		public static int ScaleX(int x)
		{
			// The cast truncates: 3 at 1.5 gives 4.
			return (int)(x * s_xDpiScale);
		}

		public static int ScaleY(int y)
		{
			return (int)(y * s_yDpiScale);
		}

		public static int Scale(int v)
		{
			return (int)(v * s_dpiScale);
		}

		private static float s_xDpiScale;
		private static float s_yDpiScale;
		private static float s_dpiScale;
	}
}
