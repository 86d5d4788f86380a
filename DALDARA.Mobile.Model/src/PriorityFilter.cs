/*
 * Chooses which work order priorities pass, with one flag each for High, Medium and Low. All three
 * start on, so a new filter lets every priority through.
 */
namespace DALDARA.Mobile.Model
{
    public class PriorityFilter
    {
        private bool m_high;
        private bool m_medium;
        private bool m_low;


        internal PriorityFilter()
        {
            m_high   = true;
            m_medium = true;
            m_low    = true;
        }


        internal PriorityFilter(PriorityFilter priorityFilter)
        {
            m_high   = priorityFilter.High;
            m_medium = priorityFilter.Medium;
            m_low    = priorityFilter.Low;
        }


        public bool High
        {
            get { return m_high;  }  
            set { m_high = value; }
        }


        public bool Medium
        {
            get { return m_medium;  }  
            set { m_medium = value; }
        }


        public bool Low
        {
            get { return m_low;  }  
            set { m_low = value; }
        }


        public bool WorkOrderIncluded(WorkOrder workOrder)
        {
            // Turning all three flags off has the same effect as turning all on: nothing is
            // filtered out.
            if ((!m_high) && (!m_medium) && (!m_low))
                return true;

            switch (workOrder.Priority)
            {
                case WorkOrderPriority.High:   return m_high;
                case WorkOrderPriority.Medium: return m_medium;
                case WorkOrderPriority.Low:    return m_low;
                // A priority outside the three known values is excluded, unless the early return
                // above already applied.
                default:                       return false;
            }
        }
    }
}
