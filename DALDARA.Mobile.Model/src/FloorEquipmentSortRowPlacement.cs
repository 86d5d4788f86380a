/*
 * Orders floor equipment by row placement. Items with a row name come before those without; rows
 * then compare case-insensitively in the current culture, and within a row the lower RowRank comes
 * first.
 */
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class FloorEquipmentSortRowPlacement :IComparer<FloorEquipment>
    {
        #region IComparer<FloorEquipment> Members

        public int Compare(FloorEquipment x, FloorEquipment y)
        {
            if (string.IsNullOrEmpty(x.RowLocationName) && !string.IsNullOrEmpty(y.RowLocationName))
            {
                return 1;
            }
            if (!string.IsNullOrEmpty(x.RowLocationName) && string.IsNullOrEmpty(y.RowLocationName))
            {
                return -1;
            }

            int rowCompare = string.Compare(x.RowLocationName, y.RowLocationName, System.StringComparison.CurrentCultureIgnoreCase);
            if (rowCompare != 0)
            {
                return rowCompare;
            }

            // Example: A-2 precedes A-10 because ranks compare as numbers; two items without a row
            // name fall through to rank order.
            return x.RowRank - y.RowRank;
        }

        #endregion
    }
}
