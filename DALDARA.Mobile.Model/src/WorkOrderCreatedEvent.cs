/*
 * Carries the creation of a work order, rejecting null. DoAccomplish first hands the order to the
 * work order container, then refreshes every cached WorkOrder that the registry matches to it from
 * the event's copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class WorkOrderCreatedEvent : IDispatchable
	{
		private WorkOrder m_workOrder;

		public WorkOrderCreatedEvent(WorkOrder workOrder)
		{
			if (workOrder == null)
			{
				throw new ArgumentNullException("workOrder");
			}

			m_workOrder = workOrder;
		}

		public void DoAccomplish()
		{
			ModelFacade.WorkOrderContainer.WorkOrderCreated(m_workOrder);

			IList<WorkOrder> workOrders = IdentifiableRegistryCache.Find<WorkOrder>(m_workOrder);

			foreach (WorkOrder workOrder in workOrders)
			{
				workOrder.Updated(m_workOrder);
			}
		}
	}
}
