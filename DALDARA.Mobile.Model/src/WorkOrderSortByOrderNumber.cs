/*
 * Orders work orders by descending order number; for 10 and 4, 4 - 10 = -6, so 10 comes first.
 */
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class WorkOrderSortByOrderNumber : IComparer<WorkOrder>
	{
		public int Compare(WorkOrder x, WorkOrder y)
		{
			return y.OrderNumber- x.OrderNumber;
		}
	}
}
