/*
 * Keeps an optional inclusive range of order numbers. When enabled, a work order passes only if
 * its OrderNumber lies between the two bounds; when disabled, every work order passes.
 */
namespace DALDARA.Mobile.Model
{
    public class OrderNumberFilter
    {
        private bool m_enabled;
        private int m_startOrderNumber;
        private int m_endOrderNumber;


        /// <summary>
        /// Disabled, with both bounds at zero by field default.
        /// </summary>
        internal OrderNumberFilter()
        {}


        internal OrderNumberFilter(OrderNumberFilter orderNumberFilter)
        {
            m_enabled = orderNumberFilter.Enabled;
            m_startOrderNumber = orderNumberFilter.StartOrderNumber;
            m_endOrderNumber   = orderNumberFilter.EndOrderNumber;
        }


        public bool Enabled
        {
            get { return m_enabled;  }
            set { m_enabled = value; }
        }


        public int StartOrderNumber
        {
            get { return m_startOrderNumber;  }
            set { m_startOrderNumber = value; }
        }


        public int EndOrderNumber
        {
            get { return m_endOrderNumber;  }
            set { m_endOrderNumber = value; }
        }


        public bool ValidateFilterSettings()
        {
            if ((m_enabled) && (m_startOrderNumber > m_endOrderNumber))
                return false;

            return true;
        }


        public bool WorkOrderIncluded(WorkOrder workOrder)
        {
            if (!m_enabled)
                return true;

            // With bounds 100 and 200, order 99 is excluded here, 100 and 200 pass, and 201 is
            // excluded by the next test.
            if (workOrder.OrderNumber < StartOrderNumber)
                return false;

            if (workOrder.OrderNumber > EndOrderNumber)
                return false;

            return true;
        }
    }
}
