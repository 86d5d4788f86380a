/*
 * Dispatches the removal of a task from a work order, updating both sides. Each cached copy of the
 * work order is refreshed with the snapshot and told the task was removed. Then each cached copy
 * of the task is refreshed and told which work order it left.
 */
using DALDARA.Mobile.Foundation;
using System.Collections.Generic;
using System;

namespace DALDARA.Mobile.Model
{
    public class WorkOrderTaskRemovedEvent : IDispatchable
    {
        public WorkOrderTaskRemovedEvent(WorkOrder workOrder, WorkOrderTask task)
        {
            if (workOrder == null)
            {
                throw new ArgumentNullException("workOrder");
            }
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            m_workOrder = workOrder;
            m_task = task;
        }

        public void DoAccomplish()
        {
            IList<WorkOrder> cachedWorkOrders = IdentifiableRegistryCache.Find<WorkOrder>(m_workOrder);
            foreach (WorkOrder workOrder in cachedWorkOrders)
            {
                // Refreshing before TaskRemoved means the removal notification goes out from an
                // object carrying the snapshot's state.
                workOrder.Updated(m_workOrder);
                workOrder.TaskRemoved(m_task);
            }
            IList<WorkOrderTask> cachedTasks = IdentifiableRegistryCache.Find<WorkOrderTask>(m_task);
            foreach (WorkOrderTask task in cachedTasks)
            {
                // The task side runs after all work order copies are handled, and it is done even
                // if no work order copy was cached.
                task.Updated(m_task);
                task.RemovedFromWorkOrder(m_workOrder);
            }

        }

        private WorkOrder m_workOrder;
        private WorkOrderTask m_task;
    }
}
