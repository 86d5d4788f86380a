/*
 * Keeps an optional range of whole days for work orders. StartDate is cut to midnight and EndDate
 * is stretched to 23:59:59.999. A work order passes when the filter is disabled, or when its
 * NeededByDate lies inside both bounds, inclusive.
 */
using System;

namespace DALDARA.Mobile.Model
{
    public class DateFilter
    {
        private bool m_enabled;
        private DateTime m_startDate;
        private DateTime m_endDate;


        /// <summary>
        /// Disabled by the field default, with the range set to today's full day.
        /// </summary>
        internal DateFilter()
        {
            m_startDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, 0);
            m_endDate   = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59, 999);
        }


        internal DateFilter(DateFilter dateFilter)
        {
            m_enabled   = dateFilter.Enabled;
            m_startDate = dateFilter.StartDate;
            m_endDate   = dateFilter.EndDate;
        }


        public bool Enabled
        {
            get { return m_enabled;  }
            set { m_enabled = value; }
        }


        public DateTime StartDate
        {
            get { return m_startDate; }
            // Drops the time of day, so 14:30 on any day becomes 00:00:00.000 on that same day.
            set
            {
                m_startDate = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, 0);
            }
        }


        public DateTime EndDate
        {
            get { return m_endDate; }
            set 
            {
                m_endDate = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59, 999); 
            }
        }


        /// <summary>
        /// With whole-day bounds, a start and end on the same day are valid; only a start day later
        /// than the end day fails.
        /// </summary>
        public bool ValidateFilterSettings()
        {
            if ((m_enabled) && (StartDate > EndDate))
                return false;

            return true;
        }


        public bool WorkOrderIncluded(WorkOrder workOrder)
        {
            if ((m_enabled) && (workOrder.NeededByDate < StartDate))
                return false;

            if ((m_enabled) && (workOrder.NeededByDate > EndDate))
                return false;

            return true;
        }
    }
}
