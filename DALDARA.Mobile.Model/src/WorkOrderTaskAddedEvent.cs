/*
 * Carries the addition of a task to a work order, rejecting null for either argument. DoAccomplish
 * first refreshes every cached matching WorkOrder and calls TaskAdded on it. It then refreshes
 * every cached matching WorkOrderTask, which registers the work order and fires
 * OnAddedToWorkOrder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class WorkOrderTaskAddedEvent : IDispatchable
	{
		private WorkOrder m_workOrder;
		private WorkOrderTask m_task;

		public WorkOrderTaskAddedEvent(WorkOrder workOrder, WorkOrderTask task)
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
			IList<WorkOrder> workOrders = IdentifiableRegistryCache.Find<WorkOrder>(m_workOrder);

			foreach (WorkOrder workOrder in workOrders)
			{
				workOrder.Updated(m_workOrder);
				workOrder.TaskAdded(m_task);
			}

			// Each cached task copy is refreshed from the event's task before it learns about the
			// work order.
			IList<WorkOrderTask> tasks = IdentifiableRegistryCache.Find<WorkOrderTask>(m_task);

			foreach (WorkOrderTask task in tasks)
			{
				task.Updated(m_task);
				task.AddedToWorkOrder(m_workOrder);
			}
		}
	}
}
