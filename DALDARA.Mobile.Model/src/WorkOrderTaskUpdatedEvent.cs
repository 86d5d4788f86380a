/*
 * IDispatchable event that passes a work order task to Updated on every cached WorkOrderTask with
 * the same identifier; the constructor rejects a null task.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class WorkOrderTaskUpdatedEvent : IDispatchable
    {
        private WorkOrderTask m_task;

        public WorkOrderTaskUpdatedEvent(WorkOrderTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            m_task = task;
        }

        public void DoAccomplish()
        {
            IList<WorkOrderTask> tasks = IdentifiableRegistryCache.Find<WorkOrderTask>(m_task);
            foreach (WorkOrderTask task in tasks)
            {
                task.Updated(m_task);
            }
        }
    }
}
