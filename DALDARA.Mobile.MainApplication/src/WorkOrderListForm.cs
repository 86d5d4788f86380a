/*
 * Shows the work orders in a list sorted by order number and keeps that list in step with the
 * model. The constructor connects one rebuild handler to the container's created-or-included and
 * deleted-or-excluded signals, then builds the list once. Each rebuild disposes the old items,
 * fetches the filtered work orders and creates new items, each given the same handler as its
 * update callback. Activating an item or choosing Open shows that work order in a modal form.
 * Closing the form disposes the items and both connections.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    public partial class WorkOrderListForm : BaseForm
    {
        public WorkOrderListForm()
        {
            InitializeComponent();

            // Both signals share one handler, and the connections are kept so OnClosed can dispose
            // them.
            m_workOrderAddedConnection = ModelFacade.WorkOrderContainer.OnWorkOrderCreatedOrIncluded.Connect(HandleWorkOrderListChanged);
            m_workOrderRemovedConnection = ModelFacade.WorkOrderContainer.OnWorkOrderDeletedOrExcluded.Connect(HandleWorkOrderListChanged);

            // Builds the initial list. Passing null is fine because the handler never reads its
            // argument.
            HandleWorkOrderListChanged(null);
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Disposing each item releases its update connection, so closed forms stop getting
            // callbacks.
            foreach(WorkOrderSelectionListItem item in c_listWorkOrders.Items)
            {
                item.Dispose();
            }

            if(m_workOrderAddedConnection != null)
                m_workOrderAddedConnection.Dispose();

            if(m_workOrderRemovedConnection != null)
                m_workOrderRemovedConnection.Dispose();
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.WorkOrders);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Rebuilds the whole list, whichever work order changed. The parameter exists only to
        /// match the Connection&lt;WorkOrder&gt; callback signature.
        /// </summary>
        private void HandleWorkOrderListChanged(WorkOrder workOrder)
        {
            using(var cursor = new WaitCursor())
            {
                // Clear current items.

                foreach(WorkOrderSelectionListItem item in c_listWorkOrders.Items)
                {
                    // Items are disposed before Clear so that dropped items release their update
                    // connections.
                    item.Dispose();
                }

                // Fetch new items
                var workOrders = ModelFacade.WorkOrderContainer.GetFilteredWorkOrders(new WorkOrderSortByOrderNumber());

                // BeginUpdate and EndUpdate wrap the Clear and the adds, so the list redraws once.
                c_listWorkOrders.BeginUpdate();

                c_listWorkOrders.Items.Clear();
                foreach(var wo in workOrders)
                {
                    c_listWorkOrders.Items.Add(new WorkOrderSelectionListItem(wo, HandleWorkOrderListChanged));
                }

                c_listWorkOrders.EndUpdate();
            }
        }

        private void c_listWorkOrders_ItemActivate(object sender, EventArgs e)
        {
            // The focused item may be null, so the as-cast plus null check skips activation with
            // nothing focused.
            var focusedItem = c_listWorkOrders.FocusedItem as WorkOrderSelectionListItem;
            if(focusedItem != null)
            {
                // The using block disposes the dialog once ShowDialogForm returns.
                using(var workOrderForm = new WorkOrderForm(focusedItem.WorkOrder))
                    ShowDialogForm(workOrderForm);
            }
        }

        private void c_mnuFilter_Click(object sender, EventArgs e)
        {
            using(var workOrderFilterForm = new WorkOrderFilterForm())
            {
                // Only an OK result rebuilds the list; GetFilteredWorkOrders then picks up the new
                // filter.
                if(ShowDialogForm(workOrderFilterForm) == DialogResult.OK)
                {
                    HandleWorkOrderListChanged(null);
                }
            }
        }

        private void c_contextWorkOrderList_Popup(object sender, EventArgs e)
        {
            var focusedItem = c_listWorkOrders.FocusedItem as WorkOrderSelectionListItem;
            
            // The context menu sets HideDisabledMenuItems, so Open is hidden, not just greyed,
            // when nothing is focused.
            c_mnuOpen.Enabled = (focusedItem != null);
        }

        private partial class WorkOrderSelectionListItem : SelectionListItem, IDisposable
        {
            public WorkOrder WorkOrder
            {
                get
                {
                    return m_workOrder;
                }
            }

            /// <summary>
            /// Releases the update connection; the form calls this before dropping each item.
            /// </summary>
            public void Dispose()
            {
                m_updatedConnection.Dispose();
            }

            private void HandleWorkOrderUpdated(WorkOrder workOrder)
            {
                // Forwards the update to the callback, which is the form's list rebuild.
                m_workOrderUpdateCallback(workOrder);
            }

            private static Bitmap GetImage(WorkOrderPriority priority)
            {
                // High maps to the high image and Medium to the medium image; any other value, Low
                // included, falls to the low image.
                switch(priority)
                {
                    case WorkOrderPriority.High:
                        return Resources.ImgWorkOrderPriorityHigh;

                    case WorkOrderPriority.Medium:
                        return Resources.ImgWorkOrderPriorityMedium;

                    default:
                        return Resources.ImgWorkOrderPriorityLow;
                }
            }

            private WorkOrder m_workOrder;
            private Action<WorkOrder> m_workOrderUpdateCallback;
            private Connection<WorkOrder> m_updatedConnection;
        }

        private System.ComponentModel.IContainer components;
        private MainMenu c_mnuMain;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollWorkOrders;
        private DALDARA.Mobile.Controls.SelectionList c_listWorkOrders;
        private System.Windows.Forms.MenuItem c_mnuFilter;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextWorkOrderList;
        private System.Windows.Forms.MenuItem c_mnuOpen;
        private Connection<WorkOrder> m_workOrderAddedConnection;
        private Connection<WorkOrder> m_workOrderRemovedConnection;

        /// <summary>
        /// Designer-style setup. Open's Click reuses the ItemActivate handler, and the list scrolls
        /// through c_scrollWorkOrders.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkOrderListForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuFilter = new System.Windows.Forms.MenuItem();
            this.c_scrollWorkOrders = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_listWorkOrders = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextWorkOrderList = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuOpen = new System.Windows.Forms.MenuItem();
            
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuFilter);
            //
            // c_mnuFilter
            // 
            resources.ApplyResources(this.c_mnuFilter, "c_mnuFilter");
            this.c_mnuFilter.Click += new System.EventHandler(this.c_mnuFilter_Click);
            // 
            // c_scrollWorkOrders
            // 
            resources.ApplyResources(this.c_scrollWorkOrders, "c_scrollWorkOrders");
            this.c_scrollWorkOrders.Name = "c_scrollWorkOrders";
            this.c_scrollWorkOrders.TabStop = false;
            this.c_scrollWorkOrders.Value = 0;
            // 
            // c_listWorkOrders
            // 
            resources.ApplyResources(this.c_listWorkOrders, "c_listWorkOrders");
            this.c_listWorkOrders.CheckBoxes = false;
            this.c_listWorkOrders.ContextMenu = this.c_contextWorkOrderList;
            this.c_listWorkOrders.Name = "c_listWorkOrders";
            this.c_listWorkOrders.SelectedIndex = -1;
            this.c_listWorkOrders.TabStop = false;
            this.c_listWorkOrders.TransparentImageColor = System.Drawing.Color.White;
            this.c_listWorkOrders.VerticalScrollBar = this.c_scrollWorkOrders;
            this.c_listWorkOrders.ItemActivate += new System.EventHandler(this.c_listWorkOrders_ItemActivate);
            // 
            // c_contextWorkOrderList
            // 
            this.c_contextWorkOrderList.HideDisabledMenuItems = true;
            this.c_contextWorkOrderList.MenuItems.Add(this.c_mnuOpen);
            this.c_contextWorkOrderList.Popup += new System.EventHandler(this.c_contextWorkOrderList_Popup);
            // 
            // c_mnuOpen
            // 
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new System.EventHandler(this.c_listWorkOrders_ItemActivate);
            // 
            // WorkOrderListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_scrollWorkOrders);
            this.Controls.Add(this.c_listWorkOrders);
            this.Menu = this.c_mnuMain;
            this.Name = "WorkOrderListForm";
            this.Controls.SetChildIndex(this.c_listWorkOrders, 0);
            this.Controls.SetChildIndex(this.c_scrollWorkOrders, 0);
            this.ResumeLayout(false);

        }
    }
}
