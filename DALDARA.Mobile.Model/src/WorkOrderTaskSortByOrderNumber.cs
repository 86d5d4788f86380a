/*
 * Orders tasks by ascending OrderNumber; for example, numbers 3 and 5 give -2, placing 3 first.
 */
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class WorkOrderTaskSortByOrderNumber : IComparer<WorkOrderTask>
    {
        public int Compare(WorkOrderTask x, WorkOrderTask y)
        {
            return x.OrderNumber - y.OrderNumber;
        }
    }
}
