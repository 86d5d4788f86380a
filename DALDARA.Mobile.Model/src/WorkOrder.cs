/*
 * Represents a work order whose scalar fields are set at construction and later overwritten only
 * through Updated. Its tasks are loaded lazily from DataSource on the first GetTasks call.
 * TaskAdded and TaskRemoved then keep that list in step until ClearData drops it. The internal
 * notice methods Updated, Deleted, TaskAdded and TaskRemoved fire the matching signals. Each
 * signal is created on the first read of its property, and the notice methods fire only signals
 * that already exist. DeduceStatus derives an order status from a set of task statuses without
 * touching any state.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class WorkOrder : Identifiable<Guid>
    {
        private int m_orderNumber;
        private string m_assignedTo;
        private string m_comment;
        private string m_summary;
        private DateTime m_neededByDate;
        private WorkOrderPriority m_priority;
        private WorkOrderStatus m_status;
        /// <summary>
        /// Null means the tasks are not loaded; GetTasks fills this list and ClearData resets it.
        /// </summary>
        private IdentifiableList<WorkOrderTask> m_tasks;

        private Signal<WorkOrder>     m_onUpdated;
        private Signal<WorkOrder>     m_onDeleted;
        private Signal<WorkOrderTask> m_onTaskAdded;
        private Signal<WorkOrderTask> m_onTaskRemoved;


        /// <summary>
        /// The strings may be null; the properties below turn a null into "".
        /// </summary>
        public WorkOrder(Guid identifier, int orderNumber, string assignedTo, string comment, string summary,
                         DateTime neededByDate, WorkOrderPriority priority, WorkOrderStatus status) :
                         base(identifier)
        {
            m_orderNumber  = orderNumber;
            m_assignedTo   = assignedTo;
            m_comment      = comment;
            m_summary      = summary;
            m_neededByDate = neededByDate;
            m_priority     = priority;
            m_status       = status;
        }


        public int OrderNumber
        {
            get { return m_orderNumber;  }
        }


        public string AssignedTo
        {
            get 
            {
                if (m_assignedTo != null)
                    return m_assignedTo;

                return "";
            }
        }


        public string Comment
        {
            get 
            {
                if (m_comment != null)
                    return m_comment;

                return "";
            }
        }


        public string Summary
        {
            get 
            {
                if (m_summary != null)
                    return m_summary;

                return "";
            }
        }


        public DateTime NeededByDate
        {
            get { return m_neededByDate;  }
        }


        public WorkOrderPriority Priority
        {
            get { return m_priority;  }
        }


        public WorkOrderStatus Status
        {
            get { return m_status;  }
        }


        /// <summary>
        /// Created on first read, so the notice methods fire nothing until some caller has accessed
        /// this property.
        /// </summary>
        public Signal<WorkOrder> OnUpdated
        {
            get 
            {
                if (m_onUpdated == null)
                    m_onUpdated = new Signal<WorkOrder>();

                return m_onUpdated;
            }
        }


        public Signal<WorkOrder> OnDeleted
        {
            get
            {
                if (m_onDeleted == null)
                    m_onDeleted = new Signal<WorkOrder>();

                return m_onDeleted;
            }
        }


        public Signal<WorkOrderTask> OnTaskAdded
        {
            get
            {
                if (m_onTaskAdded == null)
                    m_onTaskAdded = new Signal<WorkOrderTask>();

                return m_onTaskAdded;
            }
        }


        public Signal<WorkOrderTask> OnTaskRemoved
        {
            get
            {
                if (m_onTaskRemoved == null)
                    m_onTaskRemoved = new Signal<WorkOrderTask>();

                return m_onTaskRemoved;
            }
        }


        /// <summary>
        /// On the first call this loads the tasks and registers each one in
        /// IdentifiableRegistryCache; later calls reuse the loaded list and return it through
        /// AsReadOnly.
        /// </summary>
        public IList<WorkOrderTask> GetTasks(IComparer<WorkOrderTask> comparison)
        {
            if (m_tasks == null)
            {
                m_tasks = DataSource.GetWorkOrderTasks(this);
                // When the data source returns null, an empty list is returned and m_tasks stays
                // null, so the next call asks DataSource again.
                if (m_tasks == null)
                {
                    IdentifiableList<WorkOrderTask> emptyList = new IdentifiableList<WorkOrderTask>();
                    return emptyList.AsReadOnly();
                }

                foreach (WorkOrderTask workOrderTask in m_tasks)
                    IdentifiableRegistryCache.Add(workOrderTask);
            }

            // The sort works on the stored list in place, so a later call with a null comparer
            // returns the order left by the last sort.
            if (comparison != null)
                m_tasks.Sort(comparison);

            return m_tasks.AsReadOnly();
        }


        /// <summary>
        /// Only forwards to DataSource; this object's fields are not changed here, and the result
        /// is true whenever the call returns.
        /// </summary>
        public bool UpdateWorkOrder(string comment, WorkOrderStatus status)
        {
            DataSource.UpdateWorkOrder(this, comment, status);
            return true;
        }


        /// <summary>
        /// The rules apply in order. Example: {Completed, NotStarted} passes no "all" test, and the
        /// loop meets NotStarted, giving InProgress. {Completed, Canceled} contains neither
        /// InProgress nor NotStarted, giving Completed. {NotStarted, Canceled} gives NotStarted.
        /// </summary>
        public WorkOrderStatus DeduceStatus(ICollection<WorkOrderTaskStatus> taskStatusList)
        {
            // This check must come first, because AllTasksHaveStatus returns true for an empty
            // collection; an empty set keeps the current Status.
            if (taskStatusList.Count == 0)
                return Status;

            if (AllTasksHaveStatus(WorkOrderTaskStatus.NotStarted, taskStatusList))
                return WorkOrderStatus.NotStarted;

            if (AllTasksHaveStatus(WorkOrderTaskStatus.Completed, taskStatusList))
                return WorkOrderStatus.Completed;

            if (AllTasksHaveStatus(WorkOrderTaskStatus.Canceled, taskStatusList))
                return WorkOrderStatus.Canceled;

            if (AllTasksNotStartedOrCancelled(taskStatusList))
                return WorkOrderStatus.NotStarted;

            foreach (WorkOrderTaskStatus taskStatus in taskStatusList)
            {
                if ((taskStatus == WorkOrderTaskStatus.InProgress) || (taskStatus == WorkOrderTaskStatus.NotStarted))
                    return WorkOrderStatus.InProgress;                
            }

            return WorkOrderStatus.Completed;
        }


        /// <summary>
        /// The next GetTasks call reloads the tasks from DataSource.
        /// </summary>
        internal void ClearData()
        {
            m_tasks = null;
        }


        /// <summary>
        /// Data for a different identifier is ignored. The source's string properties never return
        /// null, so the copied strings are non-null afterwards.
        /// </summary>
        internal void Updated(WorkOrder workOrder)
        {
            if (Identifier == workOrder.Identifier)
            {
                m_orderNumber  = workOrder.OrderNumber;
                m_assignedTo   = workOrder.AssignedTo;
                m_comment      = workOrder.Comment;
                m_summary      = workOrder.Summary;
                m_neededByDate = workOrder.NeededByDate;
                m_priority     = workOrder.Priority;
                m_status       = workOrder.Status;
    
                if (m_onUpdated != null)
                    m_onUpdated.Fire(this);
            }
        }


        internal void Deleted(WorkOrder workOrder)
        {
            // The deleted instance is registered in the cache even when its identifier differs
            // from this one; the signal fires only on a match and passes the deleted instance.
            IdentifiableRegistryCache.Add(workOrder);

            if ((Identifier == workOrder.Identifier) && (m_onDeleted != null))
                m_onDeleted.Fire(workOrder);            
        }


        internal void TaskAdded(WorkOrderTask task)
        {
            IdentifiableRegistryCache.Add(task);

            // Only a loaded list is changed. Contains keeps a repeated notice from adding the task
            // twice, and an unloaded list picks the task up on its next load.
            if ((m_tasks != null) && (!m_tasks.Contains(task)))
                m_tasks.Add(task);
            
            if (m_onTaskAdded != null)
                m_onTaskAdded.Fire(task);
        }


        internal void TaskRemoved(WorkOrderTask task)
        {
            IdentifiableRegistryCache.Add(task);

            if (m_tasks != null)
                m_tasks.Remove(task);
            
            // The signal fires whether or not the list was loaded or held the task.
            if (m_onTaskRemoved != null)
                m_onTaskRemoved.Fire(task);
        }


        /// <summary>
        /// Returns true for an empty collection, because no element can fail the comparison.
        /// </summary>
        private static bool AllTasksHaveStatus(WorkOrderTaskStatus status, ICollection<WorkOrderTaskStatus> taskStatusList)
        {
            foreach (WorkOrderTaskStatus taskStatus in taskStatusList)
            {
                if (taskStatus != status)
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Also true for an empty collection; any status other than NotStarted or Canceled ends the
        /// scan with false.
        /// </summary>
        private static bool AllTasksNotStartedOrCancelled(ICollection<WorkOrderTaskStatus> taskStatusList)
        {
            foreach (WorkOrderTaskStatus taskStatus in taskStatusList)
            {
                switch (taskStatus)
                {
                    case WorkOrderTaskStatus.NotStarted: continue;
                    case WorkOrderTaskStatus.Canceled:   continue;
                    default:                             return false;
                }
            }

            return true;
        }
    }
}
