/*
 * Orders alarms most severe first and, within one severity, newest first.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class AlarmSortBySeverityAndTimeOccurred : IComparer<Alarm>
    {
        Dictionary<AlarmSeverity, Int32> m_sortTable;

        public AlarmSortBySeverityAndTimeOccurred()
        {
            m_sortTable = new Dictionary<AlarmSeverity, int>();
            m_sortTable.Add(AlarmSeverity.Error, 5);
            m_sortTable.Add(AlarmSeverity.Failure, 4);
            m_sortTable.Add(AlarmSeverity.Critical, 3);
            m_sortTable.Add(AlarmSeverity.Warning, 2);
            m_sortTable.Add(AlarmSeverity.Informational, 1);
        }

        public Int32 Compare(Alarm x, Alarm y)
        {
            Int32 x_value;
            m_sortTable.TryGetValue(x.Severity, out x_value);
            Int32 y_value;
            m_sortTable.TryGetValue(y.Severity, out y_value);
            // Weights run from 5 for Error down to 1 for Informational; a severity missing from
            // the table reads as 0 and sorts after all of them. Example: x is Error (5) and y is
            // Warning (2), so 2 - 5 = -3 and x comes first.
            Int32 difference = y_value - x_value;
            if (difference != 0)
            {
                return difference;
            }
            // The arguments are swapped so that a later TimeOccurred sorts earlier.
            return DateTime.Compare(y.TimeOccurred, x.TimeOccurred);
        }
    }
}
