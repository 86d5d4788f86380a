/*
 * Chooses which work order statuses pass, with one flag per status. A new filter shows only work
 * that is not started or in progress, because the completed and canceled flags keep their default
 * of false.
 */
namespace DALDARA.Mobile.Model
{
    public class StatusFilter
    {
        private bool m_notStarted;
        private bool m_inProgress;
        private bool m_completed;
        private bool m_canceled;


        internal StatusFilter()
        {
            m_notStarted = true;
            m_inProgress = true;
        }


        internal StatusFilter(StatusFilter statusFilter)
        {
            m_notStarted = statusFilter.NotStarted;
            m_inProgress = statusFilter.InProgress;
            m_completed  = statusFilter.Completed;
            m_canceled   = statusFilter.Canceled;
        }


        public bool NotStarted
        {
            get { return m_notStarted;   }
            set { m_notStarted = value;  }
        }


        public bool InProgress
        {
            get { return m_inProgress;   }
            set { m_inProgress = value;  }
        }


        public bool Completed
        {
            get { return m_completed;   }
            set { m_completed = value;  }
        }


        public bool Canceled
        {
            get { return m_canceled;   }
            set { m_canceled = value;  }
        }


        public bool WorkOrderIncluded(WorkOrder workOrder)
        {
            // Clearing all four flags is read as no filtering, so every work order passes rather
            // than none.
            if ((!m_notStarted) && (!m_inProgress) && (!m_completed) && (!m_canceled))
                return true;

            switch (workOrder.Status)
            {
                case WorkOrderStatus.NotStarted: return m_notStarted;
                case WorkOrderStatus.InProgress: return m_inProgress;
                case WorkOrderStatus.Completed:  return m_completed;
                case WorkOrderStatus.Canceled:   return m_canceled;
                // With only Completed set, a completed order passes and an in-progress one is
                // excluded. A status outside the four cases is excluded here.
                default:                         return false;
            }
        }
    }
}
