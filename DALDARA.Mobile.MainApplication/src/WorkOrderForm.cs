/*
 * Shows one work order on three panels that the More menu cycles through: the task list with the
 * order status, an editable comment, and read-only summary fields. The form subscribes to the work
 * order's update, task-added and task-removed signals, and each task row subscribes to its own
 * task. A task list change rebuilds every row, and any row change re-derives the order status
 * shown in the status box from the statuses of all rows. Task and status edits stay in the rows,
 * the status box and the comment box until Apply writes the values that differ to the model.
 * Scanned barcodes are looked up as floor equipment, then rack equipment, then blade, and the
 * first match opens a details form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Controls;

namespace DALDARA.Mobile.MainApplication
{
    public partial class WorkOrderForm : BaseForm
    {
        #region WorkOrderStatusMenuItem
        /// <summary>
        /// Menu item tied to one WorkOrderStatus and shown in the status box; GetInstance hands out
        /// shared instances, so every WorkOrderForm adds and selects the same four objects.
        /// </summary>
        private class WorkOrderStatusMenuItem : MenuItem
        {
            /// <summary>
            /// Filled on the first GetInstance call and kept for the life of the process, one item
            /// per status.
            /// </summary>
            private static Dictionary<WorkOrderStatus, WorkOrderStatusMenuItem> s_workOrderStatusDictionary;

            public static WorkOrderStatusMenuItem GetInstance(WorkOrderStatus workOrderStatus)
            {
                // Only the four listed statuses are added, so asking for any other value makes the
                // dictionary indexer throw KeyNotFoundException.
                if (s_workOrderStatusDictionary == null)
                {
                    s_workOrderStatusDictionary = new Dictionary<WorkOrderStatus, WorkOrderStatusMenuItem>();
                    s_workOrderStatusDictionary.Add(WorkOrderStatus.NotStarted, new WorkOrderStatusMenuItem(WorkOrderStatus.NotStarted));
                    s_workOrderStatusDictionary.Add(WorkOrderStatus.InProgress, new WorkOrderStatusMenuItem(WorkOrderStatus.InProgress));
                    s_workOrderStatusDictionary.Add(WorkOrderStatus.Completed, new WorkOrderStatusMenuItem(WorkOrderStatus.Completed));
                    s_workOrderStatusDictionary.Add(WorkOrderStatus.Canceled, new WorkOrderStatusMenuItem(WorkOrderStatus.Canceled));
                }

                // Returning the cached object lets DeduceAndUpdateWorkOrderStatus select the very
                // object the form constructor added to the status box.
                return s_workOrderStatusDictionary[workOrderStatus];
            }

            private WorkOrderStatus m_workOrderStatus;

            private WorkOrderStatusMenuItem(WorkOrderStatus workOrderStatus)
            {
                m_workOrderStatus = workOrderStatus;
                // The caption is read from resources once, when the item is created.
                Text = WorkOrderStatusToString(m_workOrderStatus);
            }

            public WorkOrderStatus WorkOrderStatus { get { return m_workOrderStatus; } }

            private static string WorkOrderStatusToString(WorkOrderStatus status)
            {
                switch (status)
                {
                    case WorkOrderStatus.NotStarted: return Properties.Resources.StrNotStarted;
                    case WorkOrderStatus.InProgress: return Properties.Resources.StrInProgress;
                    case WorkOrderStatus.Completed: return Properties.Resources.StrComplete;
                    // Canceled and any status not listed above both get the canceled caption.
                    default: return Properties.Resources.StrCanceled;
                }
            }
        }
        #endregion

        #region WorkOrderTaskSelectionListItem
        /// <summary>
        /// Called by a task row after it refreshes; the form passes DeduceAndUpdateWorkOrderStatus
        /// so the order status follows every row change.
        /// </summary>
        private delegate void WorkOrderTaskUpdateCallback();

        /// <summary>
        /// List row for one task; m_status is the pending status, which may differ from Task.Status
        /// until Apply calls UpdateTask.
        /// </summary>
        private class WorkOrderTaskSelectionListItem : SelectionListItem, IDisposable
        {
            private WorkOrderTask m_task;
            private WorkOrderTaskUpdateCallback m_workOrderTaskUpdateCallback;

            /// <summary>
            /// Starts as the task's model status; a user choice overwrites it, and a task update
            /// signal replaces it with the model value again.
            /// </summary>
            private WorkOrderTaskStatus m_status;
            /// <summary>
            /// Subscription to the task's OnUpdated signal; Dispose releases it, and the form
            /// disposes rows before clearing the list and when it closes.
            /// </summary>
            private Connection<WorkOrderTask> m_taskUpdatedConnection;

            public WorkOrderTaskSelectionListItem(WorkOrderTask task, WorkOrderTaskUpdateCallback workOrderTaskUpdateCallback)
            {
                m_task = task;
                m_workOrderTaskUpdateCallback = workOrderTaskUpdateCallback;

                m_status = m_task.Status;
                m_taskUpdatedConnection = m_task.OnUpdated.Connect(HandleTaskUpdated);

                // Set directly instead of through HandleTaskUpdated, so creating a row does not
                // invoke the callback.
                Header = GetText();
                Image = GetImage(m_status);
            }

            public WorkOrderTask Task { get { return m_task; } }

            public WorkOrderTaskStatus Status
            {
                get
                {
                    return m_status;
                }

                // Stores the pending value and then refreshes with a null task, which keeps that
                // value instead of reloading it from the model while still redrawing the row and
                // re-deriving the order status.
                set
                {
                    m_status = value;
                    HandleTaskUpdated(null);
                }
            }

            public void Dispose()
            {
                m_taskUpdatedConnection.Dispose();
            }

            /// <summary>
            /// Builds the row text from the task type: most types fill a format string from
            /// resources with item names and locations, disconnect tasks get fixed text, system and
            /// user tasks show their own text, and unknown types give an empty string. The
            /// description box reuses it.
            /// </summary>
            public string GetText()
            {
                switch (m_task.TaskType)
                {
                    case WorkOrderTaskType.AddTask: { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrWorkOrderAddTaskFormat, m_task.ItemName, m_task.DestinationItemLocation); }
                    case WorkOrderTaskType.ConnectCableTask: { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrWorkOrderConnectCableTaskFormat, m_task.DestinationItemLocation, m_task.SourceItemLocation, m_task.PowerPhase); }
                    case WorkOrderTaskType.DisconnectCableTask: { return "Disconnect Cable"; }
                    case WorkOrderTaskType.MoveTask: { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrWorkOrderMoveTaskFormat, m_task.ItemName, m_task.SourceItemLocation, m_task.DestinationItemLocation); }
                    case WorkOrderTaskType.RemoveTask: { return string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrWorkOrderRemoveTaskFormat, m_task.ItemName, m_task.SourceItemLocation); }
                    case WorkOrderTaskType.SystemTask:
                    case WorkOrderTaskType.UserTask: { return m_task.Text; }
                    default: { return ""; }
                }
            }

            /// <summary>
            /// Reached with the task from the OnUpdated signal, which adopts the model status, or
            /// with null from the Status setter, which keeps the pending status.
            /// </summary>
            private void HandleTaskUpdated(WorkOrderTask task)
            {
                if (task != null)
                {
                    m_status = task.Status;
                }

                Header = GetText();
                Image = GetImage(m_status);

                // Runs on every refresh, so a model update or a user choice both reselect the
                // order status.
                m_workOrderTaskUpdateCallback.Invoke();
            }

            /// <summary>
            /// Maps a task status to its icon; anything other than the first three gets the
            /// canceled icon.
            /// </summary>
            private static Bitmap GetImage(WorkOrderTaskStatus status)
            {
                switch (status)
                {
                    case WorkOrderTaskStatus.NotStarted: { return Properties.Resources.ImgWorkOrderStatusNotStarted; }
                    case WorkOrderTaskStatus.InProgress: { return Properties.Resources.ImgWorkOrderStatusInProgress; }
                    case WorkOrderTaskStatus.Completed: { return Properties.Resources.ImgWorkOrderStatusComplete; }
                    default: { return Properties.Resources.ImgWorkOrderStatusCanceled; }
                }
            }
        }
        #endregion

        /// <summary>
        /// The order shown; HandleWorkOrderUpdated reads from this field rather than from its
        /// argument.
        /// </summary>
        private WorkOrder m_workOrder;
        /// <summary>
        /// These three subscriptions are released in OnClosed.
        /// </summary>
        private Connection<WorkOrder> m_updatedConnection;
        private Connection<WorkOrderTask> m_taskAddedConnection;
        private Connection<WorkOrderTask> m_taskRemovedConnection;

        public WorkOrderForm(WorkOrder workOrder)
        {
            // Must come first because every step below uses the designer-created controls.
            InitializeComponent();

            m_workOrder = workOrder;

            // The status items have to be in the box before HandleWorkOrderUpdated, because its
            // status deduction selects one of them.
            c_boxStatus.Items.Add(WorkOrderStatusMenuItem.GetInstance(WorkOrderStatus.NotStarted));
            c_boxStatus.Items.Add(WorkOrderStatusMenuItem.GetInstance(WorkOrderStatus.InProgress));
            c_boxStatus.Items.Add(WorkOrderStatusMenuItem.GetInstance(WorkOrderStatus.Completed));
            c_boxStatus.Items.Add(WorkOrderStatusMenuItem.GetInstance(WorkOrderStatus.Canceled));

            m_updatedConnection = m_workOrder.OnUpdated.Connect(HandleWorkOrderUpdated);
            m_taskAddedConnection = m_workOrder.OnTaskAdded.Connect(HandleTaskListChanged);
            m_taskRemovedConnection = m_workOrder.OnTaskRemoved.Connect(HandleTaskListChanged);

            // Rows are built before HandleWorkOrderUpdated so the status deduction sees the task
            // statuses; the null argument is not read.
            HandleTaskListChanged(null);
            HandleWorkOrderUpdated(m_workOrder);

            // Resets Apply after loading: setting the comment box can raise TextChanged, which
            // enables Apply, so Apply ends up enabled only if the deduced status differs from the
            // stored one, for example when the tasks yield a status other than m_workOrder.Status.
            c_mnuApply.Enabled = m_workOrder.Status != ((WorkOrderStatusMenuItem)c_boxStatus.SelectedItem).WorkOrderStatus;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Releases each row's task subscription, then the form's own three subscriptions.
            foreach (WorkOrderTaskSelectionListItem item in c_listTasks.Items)
            {
                item.Dispose();
            }

            if( m_updatedConnection != null ) { m_updatedConnection.Dispose(); }
            if( m_taskAddedConnection != null ) { m_taskAddedConnection.Dispose(); }
            if( m_taskRemovedConnection != null ) { m_taskRemovedConnection.Dispose(); }
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.WorkOrders);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Tries floor equipment, rack equipment and blade lookups in that order under a wait
        /// cursor, and opens a modal form for the first match. Rack equipment of any type other
        /// than the two handled opens nothing.
        /// </summary>
        protected override void OnReadId(string idData)
        {
            FloorEquipment floorEquipment;
            using (new WaitCursor())
            {
                floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
            }

            if (floorEquipment != null)
            {
                using (Form form = UIHelpers.GetDefaultFloorEquipmentForm(floorEquipment, floorEquipment.GetParentRoom()))
                {
                    ShowDialogForm(form);
                }
            }
            else
            {
                RackEquipment rackEquipment;
                using (new WaitCursor())
                {
                    rackEquipment = ModelFacade.GetRackEquipmentByBarcode(idData);
                }

                if (rackEquipment != null)
                {
                    if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                    {
                        using (RackEquipmentDetailsForm form = new RackEquipmentDetailsForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
                        {
                            ShowDialogForm(form);
                        }
                    }
                    else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                    {
                        using (RackEquipmentContainerView form = new RackEquipmentContainerView(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
                        {
                            ShowDialogForm(form);
                        }
                    }
                }
                else
                {
                    RackEquipmentContainerItem rackEquipmentContainerItem;
                    using (new WaitCursor())
                    {
                        rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode(idData);
                    }

                    if (rackEquipmentContainerItem != null)
                    {
                        using (RackEquipmentContainerItemDetailsForm form = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem,
                            rackEquipmentContainerItem.GetEnclosure(),
                            rackEquipmentContainerItem.GetParentFloorEquipment(),
                            rackEquipmentContainerItem.GetParentRoom()))
                        {
                            ShowDialogForm(form);
                        }
                    }
                    else
                    {
                        // With no match, a Yes answer builds new rack equipment with an empty id
                        // that carries the scanned value and default placement and power settings,
                        // and opens the add form for it.
                        if (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrEquipmentBarcodeNotFoundAddFormat, idData), Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            RackEquipment rackEquip = new RackEquipment(Guid.Empty, RackEquipmentPowerType.Unspecified, RackEquipmentType.RackEquipment, "", "", "", idData, "", "", "", Guid.Empty, EquipmentStage.Existing, RackMountPosition.Front, 1, 1, PowerRedundancy.N, 0, new List<RackMountPosition>(), new List<PowerPhase>());
                            using (AddRackEquipmentForm form = new AddRackEquipmentForm(null, null, rackEquip, null))
                            {
                                ShowDialogForm(form);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the pending row statuses, not the model ones, in list order and selects the
        /// status the work order deduces from them.
        /// </summary>
        private void DeduceAndUpdateWorkOrderStatus()
        {
            List<WorkOrderTaskStatus> taskStatusList = new List<WorkOrderTaskStatus>(c_listTasks.Items.Count);
            foreach (WorkOrderTaskSelectionListItem item in c_listTasks.Items)
            {
                taskStatusList.Add(item.Status);
            }

            c_boxStatus.SelectedItem = WorkOrderStatusMenuItem.GetInstance(m_workOrder.DeduceStatus(taskStatusList));
        }

        /// <summary>
        /// Refreshes the caption and the detail fields; the comment box is overwritten, so an
        /// unapplied comment edit is lost when the order signals an update.
        /// </summary>
        private void HandleWorkOrderUpdated(WorkOrder workOrder)
        {
            Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrWorkOrderFormat, m_workOrder.OrderNumber);
            c_txtComment.Text = m_workOrder.Comment;
            // ToShortDateString formats the date with the current culture.
            c_txtNeededBy.Text = m_workOrder.NeededByDate.ToShortDateString();
            c_txtAssignedTo.Text = m_workOrder.AssignedTo;
            c_txtPriority.Text = WorkOrderPriorityToString(m_workOrder.Priority);
            c_txtSummary.Text = m_workOrder.Summary;
            DeduceAndUpdateWorkOrderStatus();
        }

        /// <summary>
        /// Rebuilds the task rows after a task is added or removed; the argument is not read.
        /// </summary>
        private void HandleTaskListChanged(WorkOrderTask workOrderTask)
        {
            using (new WaitCursor())
            {
                // Dispose
                {
                    // Old rows are disposed before Clear so their tasks no longer call back into
                    // rows that have left the list.
                    foreach (WorkOrderTaskSelectionListItem item in c_listTasks.Items)
                    {
                        item.Dispose();
                    }
                }

                IList<WorkOrderTask> workOrderTaskList = m_workOrder.GetTasks(new WorkOrderTaskSortByOrderNumber());

                // Update List
                {
                    c_listTasks.BeginUpdate();
                    c_listTasks.Items.Clear();

                    foreach (WorkOrderTask task in workOrderTaskList)
                    {
                        // New rows start from the model status, so pending statuses not yet
                        // applied are dropped by a rebuild.
                        c_listTasks.Items.Add(new WorkOrderTaskSelectionListItem(task, DeduceAndUpdateWorkOrderStatus));
                    }

                    c_listTasks.EndUpdate();
                    // The status can only be picked by hand when there are no tasks; with one or
                    // more tasks the box is disabled and the status comes from the tasks.
                    c_boxStatus.Enabled = (workOrderTaskList.Count == 0);
                }
            }
        }

        /// <summary>
        /// Works on the focused row and does nothing when no row is focused or the status is
        /// already the one asked for; the Status setter re-derives the order status and Apply is
        /// enabled.
        /// </summary>
        private void SetTaskStatus(WorkOrderTaskStatus status)
        {
            WorkOrderTaskSelectionListItem selectionListItem = c_listTasks.FocusedItem as WorkOrderTaskSelectionListItem;
            if (selectionListItem != null && selectionListItem.Status != status)
            {
                selectionListItem.Status = status;
                c_mnuApply.Enabled = true;
            }
        }

        /// <summary>
        /// Any priority other than High or Medium is shown as Low.
        /// </summary>
        private static string WorkOrderPriorityToString(WorkOrderPriority priority)
        {
            switch (priority)
            {
                case WorkOrderPriority.High: { return Properties.Resources.StrHigh; }
                case WorkOrderPriority.Medium: { return Properties.Resources.StrMedium; }
                default: { return Properties.Resources.StrLow; }
            }
        }

        private void c_boxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables Apply when the chosen status differs from the stored one, but never disables
            // it.
            if( m_workOrder.Status != ((WorkOrderStatusMenuItem)c_boxStatus.SelectedItem).WorkOrderStatus ) { c_mnuApply.Enabled = true; }
        }

        private void c_contextTasks_Popup(object sender, EventArgs e)
        {
            WorkOrderTaskSelectionListItem selectedItem = c_listTasks.FocusedItem as WorkOrderTaskSelectionListItem;
            // Status choices depend on the task's model status, not the pending one: a task
            // already Completed or Canceled in the model stays locked even after a pending change.
            bool enabled = (selectedItem != null && (selectedItem.Task.Status == WorkOrderTaskStatus.NotStarted || selectedItem.Task.Status == WorkOrderTaskStatus.InProgress));
            c_mnuNotStarted.Enabled = enabled;
            c_mnuInProgress.Enabled = enabled;
            c_mnuCompleted.Enabled = enabled;
            c_mnuCanceled.Enabled = enabled;
            c_mnuSeperator1.Enabled = enabled;

            // Details are offered only when the task has a destination identifier other than
            // Guid.Empty.
            c_mnuEquipmentDetails.Enabled = (selectedItem != null && selectedItem.Task.DestinationItemIdentifier != Guid.Empty);
        }

        private void c_mnuNotStarted_Click(object sender, EventArgs e)
        {
            SetTaskStatus(WorkOrderTaskStatus.NotStarted);
        }

        private void c_mnuInProgress_Click(object sender, EventArgs e)
        {
            SetTaskStatus(WorkOrderTaskStatus.InProgress);
        }

        private void c_mnuCompleted_Click(object sender, EventArgs e)
        {
            WorkOrderTaskSelectionListItem selectionListItem = c_listTasks.FocusedItem as WorkOrderTaskSelectionListItem;
            // Completion is checked only for tasks whose destination is a container item: the
            // parent container must be in the Existing stage, otherwise a message names both
            // models and the status stays unchanged. If that parent is not found, nothing happens.
            RackEquipmentContainerItem m_rackItem = selectionListItem.Task.GetRackEquipmentContainerItem(selectionListItem.Task.DestinationItemIdentifier);

            if (m_rackItem != null)
            {
                RackEquipment m_rackEquip = selectionListItem.Task.GetParentRackEquipmentContainer(m_rackItem);

                if (m_rackEquip != null)
                {
                    if (m_rackEquip.Stage == EquipmentStage.Existing)
                    {
                        SetTaskStatus(WorkOrderTaskStatus.Completed);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrWorkOrderNotAbleToExecuteTask, m_rackEquip.ModelName, m_rackItem.ModelName),
                                        Properties.Resources.StrMessageBoxHeader,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information,
                                        MessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
            {
                // Destinations that are not container items are completed without further checks.
                SetTaskStatus(WorkOrderTaskStatus.Completed);
            }
        }

        private void c_mnuCanceled_Click(object sender, EventArgs e)
        {
            SetTaskStatus(WorkOrderTaskStatus.Canceled);
        }

        private void c_listTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            WorkOrderTaskSelectionListItem selectionListItem = c_listTasks.FocusedItem as WorkOrderTaskSelectionListItem;
            // Shows the full text of the focused row, or clears the box when no row is focused.
            c_txtDescription.Text = (selectionListItem != null ? selectionListItem.GetText() : "");
        }

        private void c_txtComment_TextChanged(object sender, EventArgs e)
        {
            c_mnuApply.Enabled = true;
        }

        private void c_mnuMore_Click(object sender, EventArgs e)
        {
            // Cycles the panels 1, 2, 3 and back to 1; the last branch also restores page 1 if no
            // panel is visible.
            if (c_panelPage1.Visible)
            {
                c_panelPage1.Visible = false;
                c_panelPage2.Visible = true;
                c_panelPage3.Visible = false;
            }
            else if (c_panelPage2.Visible)
            {
                c_panelPage1.Visible = false;
                c_panelPage2.Visible = false;
                c_panelPage3.Visible = true;
            }
            else
            {
                c_panelPage1.Visible = true;
                c_panelPage2.Visible = false;
                c_panelPage3.Visible = false;
            }
        }

        private void c_mnuApply_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Task changes are written first, and only for rows whose pending status differs
                // from the model.
                foreach (WorkOrderTaskSelectionListItem item in c_listTasks.Items)
                {
                    if (item.Status != item.Task.Status)
                    {
                        item.Task.UpdateTask(item.Status);
                    }
                }

                // The order is updated only when its status or comment differs, and both values
                // are sent together.
                if (m_workOrder.Status != ((WorkOrderStatusMenuItem)c_boxStatus.SelectedItem).WorkOrderStatus ||
                    m_workOrder.Comment != c_txtComment.Text)
                {
                    m_workOrder.UpdateWorkOrder(c_txtComment.Text, ((WorkOrderStatusMenuItem)c_boxStatus.SelectedItem).WorkOrderStatus);
                }

                // Disabled only after all writes, so the next edit or status change enables it
                // again.
                c_mnuApply.Enabled = false;
            }
        }

        private void c_mnuEdit_Click(object sender, EventArgs e)
        {
            WorkOrderTaskSelectionListItem selectedItem = c_listTasks.FocusedItem as WorkOrderTaskSelectionListItem;
            // The destination is resolved first as a container item, then as rack equipment; if
            // neither is found nothing opens.
            RackEquipmentContainerItem rackEquipmentContainerItem = selectedItem.Task.GetRackEquipmentContainerItem(selectedItem.Task.DestinationItemIdentifier);

            if (rackEquipmentContainerItem != null)
            {
                Room room = rackEquipmentContainerItem.GetParentRoom();
                // For items in a store room, no enclosure or floor equipment is passed, only the
                // room.
                if (room.RoomType == RoomType.StoreRoom)
                {
                    using (RackEquipmentContainerItemDetailsForm detailsForm = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem, null, null, room))
                    {
                        ShowDialogForm(detailsForm);
                    }
                }
                else
                {
                    using (RackEquipmentContainerItemDetailsForm detailsForm = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem, selectedItem.Task.GetParentRackEquipmentContainer(rackEquipmentContainerItem), rackEquipmentContainerItem.GetParentFloorEquipment(), rackEquipmentContainerItem.GetParentRoom()))
                    {
                        ShowDialogForm(detailsForm);
                    }
                }
            }
            else
            {
                RackEquipment rackEquipment = selectedItem.Task.GetRackEquipment(selectedItem.Task.DestinationItemIdentifier);
                if (rackEquipment != null)
                {
                    Room room = rackEquipment.GetParentRoom();
                    if (room.RoomType == RoomType.StoreRoom)
                    {
                        // Rack equipment in a store room opens with no floor equipment; types
                        // other than the two handled open nothing.
                        if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                        {
                            using (RackEquipmentDetailsForm form = new RackEquipmentDetailsForm(rackEquipment, null, room)) { ShowDialogForm(form); }
                        }
                        else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                        {
                            using (RackEquipmentContainerView view = new RackEquipmentContainerView(rackEquipment, null, room)) { ShowDialogForm(view); }
                        }
                    }
                    else
                    {
                        FloorEquipment floorEquipment = rackEquipment.GetParentFloorEquipment();
                        if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                        {
                            using (RackEquipmentDetailsForm form = new RackEquipmentDetailsForm(rackEquipment, floorEquipment, room)) 
                            { 
                                ShowDialogForm(form); 
                            }
                        }
                        else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                        {
                            using (RackEquipmentContainerView view = new RackEquipmentContainerView(rackEquipment, floorEquipment, room)) 
                            { 
                                ShowDialogForm(view); 
                            }
                        }
                    }
                }
            }
        }
    }
}
