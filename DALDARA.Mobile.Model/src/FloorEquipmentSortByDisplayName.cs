/*
 * Orders floor equipment alphabetically by DisplayName under the current culture, ignoring case.
 * Equipment with neither label nor model name sorts first, as the empty string.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class FloorEquipmentSortByDisplayName :IComparer<FloorEquipment>
    {
        #region IComparer<FloorEquipment> Members

        public int Compare(FloorEquipment x, FloorEquipment y)
        {
            return String.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCultureIgnoreCase);
        }

        #endregion
    }
}
