/*
 * Combines all the criteria for choosing work orders: a result limit, text searches on the
 * assignee and summary, and the status, priority, date and order number filters. WorkOrderIncluded
 * checks them in turn and stops at the first one that rejects the order. The copy constructor
 * builds new sub-filters, so a copy can be edited without touching the filter it came from.
 */
namespace DALDARA.Mobile.Model
{
    public class WorkOrderFilter
    {
        public const int MAX_WORK_ORDER_LIMIT = 1000;

        private int m_workOrderLimit;
        private string m_assignedTo;
        private string m_summary;
        private StatusFilter      m_statusFilter;
        private PriorityFilter    m_priorityFilter;
        private DateFilter        m_dateFilter;
        private OrderNumberFilter m_orderNumberFilter;


        public WorkOrderFilter()
        {
            // Defaults are at most 100 orders, empty search text, and each sub-filter's own
            // defaults.
            m_workOrderLimit   = 100;
            m_assignedTo       = "";
            m_summary          = "";
            m_statusFilter      = new StatusFilter();
            m_priorityFilter    = new PriorityFilter();
            m_dateFilter        = new DateFilter();
            m_orderNumberFilter = new OrderNumberFilter();
        }


        public WorkOrderFilter(WorkOrderFilter filter)
        {
            m_workOrderLimit    = filter.WorkOrderLimit;
            m_assignedTo        = filter.AssignedTo;
            m_summary           = filter.Summary;
            m_statusFilter      = new StatusFilter(filter.Status);
            m_priorityFilter    = new PriorityFilter(filter.Priority);
            m_dateFilter        = new DateFilter(filter.Date);
            m_orderNumberFilter = new OrderNumberFilter(filter.OrderNumber);
        }


        public int WorkOrderLimit
        {
            get { return m_workOrderLimit;  }
            set 
            {
                // Clamps the value into the range 1 to MAX_WORK_ORDER_LIMIT: 5000 becomes 1000, 0
                // or -3 become 1, and 250 stays 250.
                m_workOrderLimit = (value > MAX_WORK_ORDER_LIMIT) ? MAX_WORK_ORDER_LIMIT :
                                   (value < 1)                    ? 1 : 
                                   value; 
            }
        }


        public string AssignedTo
        {
            get
            {
                // A null value stored through the setter reads back as an empty string.
                if (m_assignedTo != null)
                    return m_assignedTo;
             
                return "";
            }
            set { m_assignedTo = value;  }
        }


        public string Summary
        {
            get
            {
                if (m_summary != null)
                    return m_summary;
             
                return "";
            }
            set { m_summary = value;  }
        }


        public StatusFilter Status
        {
            get { return m_statusFilter; }
        }


        public PriorityFilter Priority
        {
            get { return m_priorityFilter;  }
        }


        public DateFilter Date
        {
            get { return m_dateFilter; }
        }


        public OrderNumberFilter OrderNumber
        {
            get { return m_orderNumberFilter;  }
        }


        /// <summary>
        /// Only the date and order number sub-filters have settings that can be invalid; status and
        /// priority are not checked.
        /// </summary>
        public bool ValidateFilterSettings()
        {
            return ((Date.ValidateFilterSettings()) && (OrderNumber.ValidateFilterSettings()));
        }


        public bool WorkOrderIncluded(WorkOrder workOrder)
        {
            // The search is an ordinal, case-sensitive substring match, so a search for "Ann"
            // matches "Anne" but not "ann". An empty search text is found at position 0 and so
            // lets every order through.
            if (workOrder.AssignedTo.IndexOf(AssignedTo, System.StringComparison.Ordinal) == -1)
                return false;

            if (workOrder.Summary.IndexOf(Summary, System.StringComparison.Ordinal) == -1)
                return false;

            if (!Status.WorkOrderIncluded(workOrder))
                return false;

            if (!Priority.WorkOrderIncluded(workOrder))
                return false;

            if (!Date.WorkOrderIncluded(workOrder))
                return false;

            if (!OrderNumber.WorkOrderIncluded(workOrder))
                return false;

            return true;
        }
    }
}
