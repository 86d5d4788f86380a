/*
 * Holds one square off-screen bitmap that every control painting through it shares. It is created
 * on the first GetGraphics call, so GetGraphics must run before DrawTo. A control draws into it,
 * then copies the top-left region it used onto its own surface.
 */
using System;
using System.Drawing;

namespace DALDARA.Mobile.Controls
{
	internal static class BackBuffer
	{
		private const int MIN_BUFFER_SIZE = 320;
		private const int HORZRES = 8;
		private const int VERTRES = 10;

		private static Image s_image;
		private static Graphics s_graphics;

		public static Graphics GetGraphics()
		{
			if (s_graphics == null)
			{
				int screenWidth = Math.Max(PlatformInvoke.GetDeviceCaps(IntPtr.Zero, HORZRES), MIN_BUFFER_SIZE);
				int screenHeight = Math.Max(PlatformInvoke.GetDeviceCaps(IntPtr.Zero, VERTRES), MIN_BUFFER_SIZE);

				// The side is the larger of the two values, each at least 320. For example, 240
				// and 320 give a 320×320 bitmap, so the buffer fits either screen orientation.
				int bufferSize = Math.Max(screenWidth, screenHeight);

				s_image = new Bitmap(bufferSize, bufferSize);
				s_graphics = Graphics.FromImage(s_image);
			}

			return s_graphics;
		}

		public static void DrawTo(Graphics graphics, int width, int height)
		{
			graphics.DrawImage(s_image, 0, 0, new Rectangle(0, 0, width, height), GraphicsUnit.Pixel);
		}

		public static void DrawTo(Graphics graphics, int x, int y, Rectangle section)
		{
			graphics.DrawImage(s_image, x, y, section, GraphicsUnit.Pixel);
		}
	}
}
