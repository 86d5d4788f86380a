/*
 * Applies a change to a work order when dispatched, and the constructor rejects null. The work
 * order container first re-checks the order against its filter, which may add it to or drop it
 * from the filtered list. Then every cached matching instance is brought up to date with the
 * event's copy.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class WorkOrderUpdatedEvent : IDispatchable
    {
        private WorkOrder m_workOrder;


        public WorkOrderUpdatedEvent(WorkOrder workOrder)
        {
            if (workOrder == null)
                throw new ArgumentNullException("workOrder");

            m_workOrder = workOrder;
        }


        public void DoAccomplish()
        {
            ModelFacade.WorkOrderContainer.WorkOrderUpdated(m_workOrder);

            IList<WorkOrder> workOrders = IdentifiableRegistryCache.Find<WorkOrder>(m_workOrder);
            foreach (WorkOrder workOrder in workOrders)
                workOrder.Updated(m_workOrder);
        }
    }
}
