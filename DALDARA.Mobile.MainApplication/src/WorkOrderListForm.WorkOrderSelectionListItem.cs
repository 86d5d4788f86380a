/*
 * Builds one entry of the work order selection list: a header from a localised order-number
 * format, the summary as footer, an image chosen by priority, and a subscription to the order's
 * update signal.
 */
using System;
using System.Globalization;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    public partial class WorkOrderListForm
    {
        private partial class WorkOrderSelectionListItem
        {
            public WorkOrderSelectionListItem(WorkOrder workOrder, Action<WorkOrder> workOrderUpdateCallback)
            {
                m_workOrder = workOrder;
                m_workOrderUpdateCallback = workOrderUpdateCallback;
                // Keeps the connection returned by Connect, so HandleWorkOrderUpdated runs on each
                // later update of this work order.
                m_updatedConnection = workOrder.OnUpdated.Connect(HandleWorkOrderUpdated);

                Header = String.Format(CultureInfo.CurrentCulture, Resources.StrWorkOrderFormat, workOrder.OrderNumber);
                Footer = workOrder.Summary;
                Image = GetImage(workOrder.Priority);
            }
        }
    }
}
