/*
 * Propagates a work order deletion: DoAccomplish informs the work order container, then notifies
 * every matching instance found in the registry cache.
 */
using System;
using System.Collections.Generic;

using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model {
	/// <summary>
	/// Occurs when a WorkOrder is deleted.
	/// </summary>
	public class WorkOrderDeletedEvent : IDispatchable {
		private WorkOrder m_workOrder;

		public WorkOrderDeletedEvent(WorkOrder workOrder) {
			// Null is rejected here so that DoAccomplish never works with a null order.
			if (workOrder == null)
				throw new ArgumentNullException("workOrder");

			m_workOrder = workOrder;
		}

		#region IDispatchable Members

		public void DoAccomplish() {
			ModelFacade.WorkOrderContainer.WorkOrderDeleted(m_workOrder);

			IList<WorkOrder> workOrders = IdentifiableRegistryCache.Find<WorkOrder>(m_workOrder);

			foreach (WorkOrder workOrder in workOrders) {
				// Each cached instance gets Updated before Deleted.
				workOrder.Updated(m_workOrder);
				workOrder.Deleted(m_workOrder);
			}
		}

		#endregion
	}
}
