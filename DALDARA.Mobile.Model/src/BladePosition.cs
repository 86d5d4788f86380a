/*
 * Orders blade positions in an enclosure by folding bay and slot into one number. The upper slot
 * keeps the bay number, and any other slot adds the enclosure's bay count.
 */
using System;

namespace DALDARA.Mobile.Model
{
    public class BladePosition: IComparable<BladePosition>
    {
        public BladePosition(int bay, RackEquipmentContainerItemSlot slot, int maxBayCount)
        {
            Bay = bay;
            Slot = slot;
            PositionInEnclosure = GetPosition(maxBayCount);
        }

        public int Bay { get; private set; }

        public RackEquipmentContainerItemSlot Slot { get; private set; }

        public int PositionInEnclosure { get; private set; }

        private int GetPosition(int maxBay)
        {
            // Example: with maxBay 8, bay 3 in the upper slot gives 3, and bay 3 in any other slot
            // gives 11.
            return Bay + (maxBay * (Slot == RackEquipmentContainerItemSlot.UpperSlot ? 0 : 1));
        }

        #region IComparable Members

        public int CompareTo(BladePosition other)
        {
            return PositionInEnclosure - other.PositionInEnclosure;
        }

        #endregion
    }
}
