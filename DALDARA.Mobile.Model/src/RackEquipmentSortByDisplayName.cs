/*
 * Compares rack equipment by DisplayName using current-culture string rules, so the order follows
 * the device's culture.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class RackEquipmentSortByDisplayName : IComparer<RackEquipment>
    {
        public int Compare(RackEquipment x, RackEquipment y)
        {
            return String.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCulture);
        }
    }
}
