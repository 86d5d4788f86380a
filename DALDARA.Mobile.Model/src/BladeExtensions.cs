/*
 * Converts blade height and width enums to the integers 1 and 2 and back, so Half or Single map to
 * 1 and Full or Double to 2. Any other enum value gives 0, and any integer other than 1 or 2 gives
 * Unspecified, so 0, 3 or -1 all become Unspecified.
 */
using System;

namespace DALDARA.Mobile.Model
{
	public static class BladeExtensions
	{
		public static int AsInt(this BladeHeight height)
		{
			switch (height)
			{
				case BladeHeight.Half: return 1;
				case BladeHeight.Full: return 2;
				default: return 0;
			}
		}

		public static int AsInt(this BladeWidth width)
		{
			switch (width)
			{
				case BladeWidth.Single: return 1;
				case BladeWidth.Double: return 2;
				default: return 0;
			}
		}

		public static BladeWidth AsBladeWidth(this int width)
		{
			switch (width)
			{
				case 1: return BladeWidth.Single;
				case 2: return BladeWidth.Double;
				default: return BladeWidth.Unspecified;
			}
		}

		public static BladeHeight AsBladeHeight(this int height)
		{
			switch (height)
			{
				case 1: return BladeHeight.Half;
				case 2: return BladeHeight.Full;
				default: return BladeHeight.Unspecified;
			}
		}
	}
}
