/*
 * Orders rooms with a culture-aware, case-insensitive comparison of Location, and uses DisplayName
 * only when two locations compare equal.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    /// <summary>
    /// Sorts rooms by location, then by display name.
    /// </summary>
    public class RoomSortByLocation : IComparer<Room>
    {
        public int Compare(Room x, Room y)
        {
            int result = String.Compare(x.Location, y.Location, StringComparison.CurrentCultureIgnoreCase);
            if (result != 0)
                return result;

            // Example: locations "East" and "east" tie, so "Lab 1" sorts before "lab 2" by display
            // name.
            return String.Compare(x.DisplayName, y.DisplayName, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
