using System.Collections.Generic;

using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.SQLCompact
{
	internal static class TableColumnConverter
	{
		public static byte RackMountPositionsToBitmask(ICollection<RackMountPosition> rackMountPositions)
		{
			byte bitmask = 0x0;
			if (rackMountPositions != null)
			{
				foreach (RackMountPosition q in rackMountPositions)
				{
					switch (q)
					{
						case RackMountPosition.Top:
							bitmask |= 0x01;
							break;
						case RackMountPosition.Middle:
							bitmask |= 0x02;
							break;
						case RackMountPosition.Bottom:
							bitmask |= 0x04;
							break;
						case RackMountPosition.Zero:
							bitmask |= 0x08;
							break;
						case RackMountPosition.Left:
							bitmask |= 0x10;
							break;
						case RackMountPosition.Right:
							bitmask |= 0x20;
							break;
					}
				}
			}
			return bitmask;
		}

		public static ICollection<RackMountPosition> BitmaskToRackMountPositions(byte bitmask)
		{
			List<RackMountPosition> rackMountPositions = new List<RackMountPosition>();
			if ((bitmask & 0x01) != 0)
				rackMountPositions.Add(RackMountPosition.Top);
			if ((bitmask & 0x02) != 0)
				rackMountPositions.Add(RackMountPosition.Middle);
			if ((bitmask & 0x04) != 0)
				rackMountPositions.Add(RackMountPosition.Bottom);
			if ((bitmask & 0x08) != 0)
				rackMountPositions.Add(RackMountPosition.Zero);
			if ((bitmask & 0x10) != 0)
				rackMountPositions.Add(RackMountPosition.Left);
			if ((bitmask & 0x20) != 0)
				rackMountPositions.Add(RackMountPosition.Right);
			return rackMountPositions;
		}

		public static byte PhasesToBitmask(ICollection<PowerPhase> powerPhases)
		{
			byte bitmask = 0x0;
			if (powerPhases != null)
			{
				foreach (PowerPhase q in powerPhases)
				{
					switch (q)
					{
						case PowerPhase.LineN:
							bitmask |= 0x01;
							break;
						case PowerPhase.Line2N:
							bitmask |= 0x02;
							break;
						case PowerPhase.Line3N:
							bitmask |= 0x04;
							break;
						case PowerPhase.Line4N:
							bitmask |= 0x08;
							break;
						case PowerPhase.Line12:
							bitmask |= 0x10;
							break;
						case PowerPhase.Line23:
							bitmask |= 0x20;
							break;
						case PowerPhase.Line31:
							bitmask |= 0x40;
							break;
					}
				}
			}
			return bitmask;
		}

		public static ICollection<PowerPhase> BitmaskToPhases(byte bitmask)
		{
			List<PowerPhase> rackMountPositions = new List<PowerPhase>();
			if ((bitmask & 0x01) != 0)
				rackMountPositions.Add(PowerPhase.LineN);
			if ((bitmask & 0x02) != 0)
				rackMountPositions.Add(PowerPhase.Line2N);
			if ((bitmask & 0x04) != 0)
				rackMountPositions.Add(PowerPhase.Line3N);
			if ((bitmask & 0x08) != 0)
				rackMountPositions.Add(PowerPhase.Line4N);
			if ((bitmask & 0x10) != 0)
				rackMountPositions.Add(PowerPhase.Line12);
			if ((bitmask & 0x20) != 0)
				rackMountPositions.Add(PowerPhase.Line23);
			if ((bitmask & 0x40) != 0)
				rackMountPositions.Add(PowerPhase.Line31);
			return rackMountPositions;
		}
	}
}
