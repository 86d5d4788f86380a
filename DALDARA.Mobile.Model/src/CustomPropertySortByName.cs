/*
 * Compares custom properties by Name using current-culture string rules, so the order follows the
 * device's culture.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class CustomPropertySortByName : IComparer<CustomProperty>
    {
        public int Compare(CustomProperty x, CustomProperty y)
        {
            return String.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
        }
    }
}
