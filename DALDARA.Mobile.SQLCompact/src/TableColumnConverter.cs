/*
 * Packs collections of rack mount positions and power phases into single bytes and unpacks them
 * again, with each enum value owning one bit. Each encode method ORs the bit of every member into
 * a byte, and its decode partner tests the bits in a fixed order to rebuild a list, so each pair
 * must keep the same bit table.
 */
using System.Collections.Generic;

using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.SQLCompact
{
	internal static class TableColumnConverter
	{
		/// <summary>
		/// A null collection yields 0, duplicates set the same bit once, and a value with no case
		/// leaves the byte unchanged. For example, Front and Top give 0x01 | 0x20 = 0x21.
		/// </summary>
		public static byte RackMountPositionsToBitmask(ICollection<RackMountPosition> rackMountPositions)
		{
			byte bitmask = 0x0;
			if (rackMountPositions != null)
			{
				foreach (RackMountPosition q in rackMountPositions)
				{
					switch (q)
					{
						case RackMountPosition.Front:
							bitmask |= 0x01;
							break;
						case RackMountPosition.Rear:
							bitmask |= 0x02;
							break;
						case RackMountPosition.LeftRear:
							bitmask |= 0x04;
							break;
						case RackMountPosition.RightRear:
							bitmask |= 0x08;
							break;
						case RackMountPosition.NotMounted:
							bitmask |= 0x10;
							break;
						case RackMountPosition.Top:
							bitmask |= 0x20;
							break;
					}
				}
			}
			return bitmask;
		}

		/// <summary>
		/// Returns a new list in bit order, not the order used when encoding; bits 0x40 and 0x80
		/// are ignored, and 0 yields an empty list.
		/// </summary>
		public static ICollection<RackMountPosition> BitmaskToRackMountPositions(byte bitmask)
		{
			List<RackMountPosition> rackMountPositions = new List<RackMountPosition>();
			if ((bitmask & 0x01) != 0)
				rackMountPositions.Add(RackMountPosition.Front);
			if ((bitmask & 0x02) != 0)
				rackMountPositions.Add(RackMountPosition.Rear);
			if ((bitmask & 0x04) != 0)
				rackMountPositions.Add(RackMountPosition.LeftRear);
			if ((bitmask & 0x08) != 0)
				rackMountPositions.Add(RackMountPosition.RightRear);
			if ((bitmask & 0x10) != 0)
				rackMountPositions.Add(RackMountPosition.NotMounted);
			if ((bitmask & 0x20) != 0)
				rackMountPositions.Add(RackMountPosition.Top);
			return rackMountPositions;
		}

		/// <summary>
		/// Combined phases get their own bit rather than the OR of their single-phase bits, so
		/// L1_L2 is 0x08, not 0x03.
		/// </summary>
		public static byte PhasesToBitmask(ICollection<PowerPhase> powerPhases)
		{
			byte bitmask = 0x0;
			if (powerPhases != null)
			{
				foreach (PowerPhase q in powerPhases)
				{
					switch (q)
					{
						case PowerPhase.L1:
							bitmask |= 0x01;
							break;
						case PowerPhase.L2:
							bitmask |= 0x02;
							break;
						case PowerPhase.L3:
							bitmask |= 0x04;
							break;
						case PowerPhase.L1_L2:
							bitmask |= 0x08;
							break;
						case PowerPhase.L1_L3:
							bitmask |= 0x10;
							break;
						case PowerPhase.L2_L3:
							bitmask |= 0x20;
							break;
						case PowerPhase.L1_L2_L3:
							bitmask |= 0x40;
							break;
					}
				}
			}
			return bitmask;
		}

		/// <summary>
		/// Decoding 0x09 gives L1 then L1_L2; bit 0x80 is never read.
		/// </summary>
		public static ICollection<PowerPhase> BitmaskToPhases(byte bitmask)
		{
			List<PowerPhase> rackMountPositions = new List<PowerPhase>();
			if ((bitmask & 0x01) != 0)
				rackMountPositions.Add(PowerPhase.L1);
			if ((bitmask & 0x02) != 0)
				rackMountPositions.Add(PowerPhase.L2);
			if ((bitmask & 0x04) != 0)
				rackMountPositions.Add(PowerPhase.L3);
			if ((bitmask & 0x08) != 0)
				rackMountPositions.Add(PowerPhase.L1_L2);
			if ((bitmask & 0x10) != 0)
				rackMountPositions.Add(PowerPhase.L1_L3);
			if ((bitmask & 0x20) != 0)
				rackMountPositions.Add(PowerPhase.L2_L3);
			if ((bitmask & 0x40) != 0)
				rackMountPositions.Add(PowerPhase.L1_L2_L3);
			return rackMountPositions;
		}
	}
}
