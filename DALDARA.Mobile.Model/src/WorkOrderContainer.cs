/*
 * Keeps the single shared list of work orders that pass the current filter, loaded lazily from
 * DataSource. Create, delete and update notices keep the list in step. The list field is null
 * until GetFilteredWorkOrders first runs, and it goes back to null when the filter changes or
 * ClearData runs, so the next read queries again. Two signals, made only when first asked for,
 * tell listeners when an order joins or leaves the set. Every order passed in is also added to
 * IdentifiableRegistryCache.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class WorkOrderContainer
    {
        static private WorkOrderContainer s_singelton;

        private WorkOrderFilter m_workOrderFilter;
        private IdentifiableList<WorkOrder> m_workOrders;

        private Signal<WorkOrder> m_onWorkOrderCreatedOrIncluded;
        private Signal<WorkOrder> m_onWorkOrderDeletedOrExcluded;


        internal static WorkOrderContainer GetInstance()
        {
            if (s_singelton == null)
                s_singelton = new WorkOrderContainer();

            return s_singelton;
        }


        private WorkOrderContainer()
        {
            m_workOrderFilter = new WorkOrderFilter();
        }


        public WorkOrderFilter WorkOrderFilter
        {
            // Hands out a copy, so editing the returned filter changes nothing here until it is
            // assigned back.
            get { return new WorkOrderFilter(m_workOrderFilter); }
            set
            {
                // A null or invalid filter is ignored without notice. A valid one is copied and
                // the cached list is dropped, and neither signal fires.
                if ((value != null) && (value.ValidateFilterSettings()))
                {
                    m_workOrders = null;
                    m_workOrderFilter = new WorkOrderFilter(value);
                }
            }
        }


        public Signal<WorkOrder> OnWorkOrderCreatedOrIncluded
        {
            get
            {
                if (m_onWorkOrderCreatedOrIncluded == null)
                    m_onWorkOrderCreatedOrIncluded = new Signal<WorkOrder>();

                return m_onWorkOrderCreatedOrIncluded;
            }
        }


        public Signal<WorkOrder> OnWorkOrderDeletedOrExcluded
        {
            get
            {
                if (m_onWorkOrderDeletedOrExcluded == null)
                    m_onWorkOrderDeletedOrExcluded = new Signal<WorkOrder>();

                return m_onWorkOrderDeletedOrExcluded;
            }
        }


        public IList<WorkOrder> GetFilteredWorkOrders(IComparer<WorkOrder> comparison)
        {
            if (m_workOrders == null)
            {
                m_workOrders = DataSource.GetFilteredWorkOrders(m_workOrderFilter);
                // When the source returns null, an empty read-only list is returned but the field
                // stays null, so the next call asks the source again.
                if (m_workOrders == null)
                {
                    IdentifiableList<WorkOrder> emptyList = new IdentifiableList<WorkOrder>();
                    return emptyList.AsReadOnly();
                }

                foreach (WorkOrder workOrder in m_workOrders)
                    IdentifiableRegistryCache.Add(workOrder);
            }

            // Sorting works on the cached list in place, so a later call with a null comparer
            // keeps the last order.
            if (comparison != null)
                m_workOrders.Sort(comparison);

            return m_workOrders.AsReadOnly();
        }


        internal void ClearData()
        {
            if (m_workOrders != null)
            {
                foreach (WorkOrder workOrder in m_workOrders)
                    workOrder.ClearData();
            }

            m_workOrders = null;
        }


        internal void WorkOrderCreated(WorkOrder workOrder)
        {
            IdentifiableRegistryCache.Add(workOrder);

            if ((m_workOrders != null) &&
                (!m_workOrders.Contains(workOrder)) &&
                (m_workOrderFilter.WorkOrderIncluded(workOrder)))
                m_workOrders.Add(workOrder);

            // The created signal fires even when the list is not loaded or the order fails the
            // filter.
            if (m_onWorkOrderCreatedOrIncluded != null)
                m_onWorkOrderCreatedOrIncluded.Fire(workOrder);
        }


        internal void WorkOrderDeleted(WorkOrder workOrder)
        {
            IdentifiableRegistryCache.Add(workOrder);

            if (m_workOrders != null)
                m_workOrders.Remove(workOrder);

            // The deleted signal fires whether or not the order was in the list.
            if (m_onWorkOrderDeletedOrExcluded != null)
                m_onWorkOrderDeletedOrExcluded.Fire(workOrder);
        }


        internal void WorkOrderUpdated(WorkOrder workOrder)
        {
            IdentifiableRegistryCache.Add(workOrder);

            // Here a signal fires only when membership actually changes in a loaded list. An order
            // that now passes and was missing is added, and one that now fails and was present is
            // removed.
            if (m_workOrderFilter.WorkOrderIncluded(workOrder))
            {
                if ((m_workOrders != null) && (!m_workOrders.Contains(workOrder)))
                {
                    m_workOrders.Add(workOrder);
                    if (m_onWorkOrderCreatedOrIncluded != null)
                        m_onWorkOrderCreatedOrIncluded.Fire(workOrder);
                }
            }
            else
            {
                if ((m_workOrders != null) && (m_workOrders.Remove(workOrder)))
                {
                    if (m_onWorkOrderDeletedOrExcluded != null)
                        m_onWorkOrderDeletedOrExcluded.Fire(workOrder);
                }
            }
        }
    }
}
