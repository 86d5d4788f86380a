/*
 * Shows a rack as a RackControl picture and as a SelectionList of its rack equipment sorted by U
 * position, and rebuilds both from scratch whenever the rack, its equipment list or any listed
 * equipment reports a change. Three connections to the rack's events and one per list item keep
 * this going. DisconnectEventHandlers drops them all when the form closes or when a scanned rack
 * barcode switches the view to another rack. Other scans open the found rack equipment or blade,
 * or offer to add new equipment with that barcode. Two context menus open, move, delete, add and
 * audit, and execute or cancel pending changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Shows a rack as a picture and as a list of the rack equipment in it.
    /// </summary>
    public class RackViewForm : BaseForm
    {
        /// <summary>
        /// The rack on show; a rack scan replaces it, so the connections below always belong to the
        /// current value.
        /// </summary>
        private FloorEquipment m_rack;
        /// <summary>
        /// Passed to the detail, move and add forms; replaced with the scanned rack's own parent
        /// room when the rack changes.
        /// </summary>
        private Room m_parentRoom;
        /// <summary>
        /// Rebuilds the title and both lists on rack updates; must be disposed before m_rack is
        /// replaced.
        /// </summary>
        private Connection<FloorEquipment> m_rackUpdatedConnection;
        /// <summary>
        /// The added and removed connections both go to the same full rebuild.
        /// </summary>
        private Connection<RackEquipment> m_rackEquipmentAddedConnection;
        private Connection<RackEquipment> m_rackEquipmentRemovedConnection;

        /// <param name="rack">The rack to show.</param>
        /// <param name="parentRoom">The room the rack stands in.</param>
        public RackViewForm(FloorEquipment rack, Room parentRoom)
        {
            InitializeComponent();

            m_rack = rack;
            m_parentRoom = parentRoom;
            // Connects before the first fill, so the handlers exist for the current rack when the
            // lists are built.
            ConnectEventHandlers();
            // Fills the title and both lists for the first time.
            HandleRackUpdated(m_rack);
        }

        /// <summary>
        /// Creates the picture item of rack equipment for a <see cref="RackControl"/>.
        /// </summary>
        internal static RackControlItem CreateRackControlItem(RackEquipment rackEquipment)
        {
            // The picture item takes the front-mount flag, the reserved-stage flag, the bottom U
            // and the U height.
            var item = new RackControlItem(rackEquipment.RackMountPosition == RackMountPosition.Front, UIHelpers.IsReservedEquipmentStage(rackEquipment.Stage), rackEquipment.BottomUPosition, rackEquipment.UHeight);
            // Container-type rack equipment is drawn as a blade enclosure.
            item.IsBladeEnclosure = (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer);
            return item;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Drops the model connections so later model events no longer rebuild this closed
            // form.
            DisconnectEventHandlers();
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }

        protected override void OnReadId(string idData)
        {
            FloorEquipment floorEquipment;
            using (new WaitCursor())
            {
                // A scan is first tried as floor equipment, then as rack equipment, then as a
                // blade.
                floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
            }

            if (floorEquipment != null)
            {
                // Only a rack switches the view; other floor equipment just gets a message.
                if (floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack)
                {
                    // Order matters: the old rack's connections and the item connections are
                    // dropped first, then the rack and room are swapped, then new connections are
                    // made and the lists are rebuilt.
                    DisconnectEventHandlers();
                    m_rack = floorEquipment;
                    m_parentRoom = m_rack.GetParentRoom();
                    ConnectEventHandlers();
                    HandleRackUpdated(m_rack);
                }
                else
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.StrEquipmentBarcodeNotRackContainer, idData), Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
                // Any floor equipment match ends the scan here, so rack equipment and blades are
                // not looked up.
                return;
            }

            RackEquipment rackEquipment;
            RackEquipmentContainerItem blade = null;
            using (new WaitCursor())
            {
                rackEquipment = ModelFacade.GetRackEquipmentByBarcode(idData);
                if (rackEquipment == null)
                {
                    // Blades are searched only when no rack equipment matches.
                    blade = ModelFacade.GetBladeByBarcode(idData);
                }
            }

            if (rackEquipment != null)
            {
                // Uses the found equipment's own parent rack and room, which need not be the rack
                // on show.
                using (Form form = CreateEquipmentForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
                {
                    ShowDialogForm(form);
                }
            }
            else if (blade != null)
            {
                using (var form = new RackEquipmentContainerItemDetailsForm(blade, blade.GetEnclosure(), blade.GetParentFloorEquipment(), blade.GetParentRoom()))
                {
                    ShowDialogForm(form);
                }
            }
            else if (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.StrEquipmentBarcodeNotFoundAddFormat, idData), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // A template that carries the scanned barcode with default values, handed to the
                // add form together with the current room and rack.
                var template = new RackEquipment(Guid.Empty, RackEquipmentPowerType.Unspecified, RackEquipmentType.RackEquipment, "", "", "", idData, "", "", "", Guid.Empty, EquipmentStage.Existing, RackMountPosition.Front, 1, 1, PowerRedundancy.None, 0, new List<RackMountPosition>(), new List<PowerPhase>());
                using (var form = new AddRackEquipmentForm(m_parentRoom, m_rack, template, null))
                {
                    ShowDialogForm(form);
                }
            }
        }

        /// <summary>
        /// Container types open the container view; all other rack equipment opens the details
        /// form.
        /// </summary>
        private static Form CreateEquipmentForm(RackEquipment rackEquipment, FloorEquipment floorEquipment, Room room)
        {
            if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
            {
                return new RackEquipmentContainerView(rackEquipment, floorEquipment, room);
            }
            return new RackEquipmentDetailsForm(rackEquipment, floorEquipment, room);
        }

        private void ConnectEventHandlers()
        {
            m_rackUpdatedConnection = m_rack.OnUpdated.Connect(HandleRackUpdated);
            m_rackEquipmentAddedConnection = m_rack.OnRackEquipmentAdded.Connect(HandleRackEquipmentListChanged);
            m_rackEquipmentRemovedConnection = m_rack.OnRackEquipmentRemoved.Connect(HandleRackEquipmentListChanged);
        }

        private void DisconnectEventHandlers()
        {
            // Item connections are disposed here, but the items stay in the list until the next
            // rebuild clears them.
            foreach (RackEquipmentSelectionListItem item in c_listEquipment.Items)
            {
                item.Dispose();
            }
            m_rackUpdatedConnection.Dispose();
            m_rackEquipmentAddedConnection.Dispose();
            m_rackEquipmentRemovedConnection.Dispose();
        }

        private void HandleRackUpdated(FloorEquipment rack)
        {
            this.Text = string.Format(CultureInfo.CurrentCulture, Resources.StrViewFormat, m_rack.DisplayName);
            // Passes null because the rebuild ignores its argument.
            HandleRackEquipmentListChanged(null);
        }

        /// <summary>
        /// Also the callback of every list item, so an update to any single piece of equipment
        /// rebuilds everything.
        /// </summary>
        private void HandleRackEquipmentListChanged(Equipment rackEquipment)
        {
            using (new WaitCursor())
            {
                // The old items' update connections are dropped before Clear removes the items.
                foreach (RackEquipmentSelectionListItem item in c_listEquipment.Items)
                {
                    item.Dispose();
                }

                c_listEquipment.BeginUpdate();
                c_listEquipment.Items.Clear();
                c_rackControl.BeginUpdate();
                c_rackControl.Items.Clear();
                // Cleared because the highlighted item belonged to the removed set.
                c_rackControl.HighlightItem = null;
                // The picture's height in U follows the rack's UHeight.
                c_rackControl.UPositions = m_rack.UHeight;

                foreach (RackEquipment equipment in m_rack.GetRackEquipment(new RackEquipmentSortByUPos()))
                {
                    RackControlItem controlItem = CreateRackControlItem(equipment);
                    c_rackControl.Items.Add(controlItem);
                    // Each list item keeps its matching picture item so a list selection can
                    // highlight it.
                    c_listEquipment.Items.Add(new RackEquipmentSelectionListItem(equipment, controlItem, HandleRackEquipmentListChanged));
                }

                c_listEquipment.EndUpdate();
                c_rackControl.EndUpdate();
            }
        }

        /// <summary>
        /// Null when nothing has focus or the focused item is not a rack equipment row.
        /// </summary>
        private RackEquipment FocusedRackEquipment
        {
            get
            {
                var item = c_listEquipment.FocusedItem as RackEquipmentSelectionListItem;
                return (item != null) ? item.RackEquipment : null;
            }
        }

        private void c_listEquipment_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = c_listEquipment.FocusedItem as RackEquipmentSelectionListItem;
            // The picture highlight follows the list focus and is cleared when nothing is focused.
            c_rackControl.HighlightItem = (item != null) ? item.RackControlItem : null;
        }

        /// <summary>
        /// Also the Click handler of c_mnuOpen.
        /// </summary>
        private void c_listEquipment_ItemActivate(object sender, EventArgs e)
        {
            if (FocusedRackEquipment != null)
            {
                using (Form form = CreateEquipmentForm(FocusedRackEquipment, m_rack, m_parentRoom))
                {
                    ShowDialogForm(form);
                }
            }
        }

        private void c_contextEquipmentList_Popup(object sender, EventArgs e)
        {
            RackEquipment rackEquipment = FocusedRackEquipment;
            bool pending = rackEquipment != null && UIHelpers.IsPendingEquipmentStage(rackEquipment.Stage);

            // Pending equipment shows only execute and cancel; other equipment shows only move and
            // delete. The context menu hides its disabled items.
            c_mnuOpen.Enabled = (rackEquipment != null);
            c_mnuSeperator1.Enabled = (rackEquipment != null);
            c_mnuExecuteChange.Enabled = pending;
            c_mnuCancelChange.Enabled = pending;
            c_mnuMove.Enabled = (rackEquipment != null) && !pending;
            c_mnuDelete.Enabled = (rackEquipment != null) && !pending;
        }

        private void c_mnuExecuteChange_Click(object sender, EventArgs e)
        {
            RackEquipment rackEquipment = FocusedRackEquipment;
            // Rechecks the conditions the popup used, then asks with No as the default.
            if (rackEquipment != null && UIHelpers.IsPendingEquipmentStage(rackEquipment.Stage) &&
                DialogResult.Yes == MessageBox.Show(UIHelpers.ExecuteChangeString(rackEquipment), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                rackEquipment.ExecuteChange();
            }
        }

        private void c_mnuCancelChange_Click(object sender, EventArgs e)
        {
            RackEquipment rackEquipment = FocusedRackEquipment;
            if (rackEquipment != null && UIHelpers.IsPendingEquipmentStage(rackEquipment.Stage) &&
                DialogResult.Yes == MessageBox.Show(UIHelpers.CancelChangeString(rackEquipment), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                rackEquipment.CancelChange();
            }
        }

        private void c_mnuMove_Click(object sender, EventArgs e)
        {
            RackEquipment rackEquipment = FocusedRackEquipment;
            // Moving is refused for pending equipment, as in the popup.
            if (rackEquipment != null && !UIHelpers.IsPendingEquipmentStage(rackEquipment.Stage))
            {
                using (var form = new RackEquipmentMoveForm(rackEquipment, m_rack, m_parentRoom))
                {
                    ShowDialogForm(form);
                }
            }
        }

        private void c_mnuDelete_Click(object sender, EventArgs e)
        {
            RackEquipment rackEquipment = FocusedRackEquipment;
            if (rackEquipment != null && !UIHelpers.IsPendingEquipmentStage(rackEquipment.Stage) &&
                DialogResult.Yes == MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.StrDeleteFormat, rackEquipment.DisplayName), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                // Nothing here refreshes the list; any rebuild comes through the connected model
                // events.
                rackEquipment.DeleteEquipment();
            }
        }

        private void c_mnuMenu_Click(object sender, EventArgs e)
        {
            c_contextForm.Show(this, ContextLocation.LowerLeft);
        }

        private void c_contextForm_Popup(object sender, EventArgs e)
        {
            // Audit is enabled only when the log-on result allows changes, and is hidden
            // otherwise.
            c_mnuAudit.Enabled = ModelFacade.LogOnResult.ChangeFeatureEnabled;
        }

        private void c_mnuDetails_Click(object sender, EventArgs e)
        {
            using (var form = new FloorEquipmentDetailsForm(m_rack, m_parentRoom))
            {
                ShowDialogForm(form);
            }
        }

        private void c_mnuAdd_Click(object sender, EventArgs e)
        {
            // A null template opens the add form without a prefilled barcode.
            using (var form = new AddRackEquipmentForm(m_parentRoom, m_rack, null, null))
            {
                ShowDialogForm(form);
            }
        }

        private void c_mnuAudit_Click(object sender, EventArgs e)
        {
            using (var form = new AuditRackForm(m_rack))
            {
                ShowDialogForm(form);
            }
        }

        /// <summary>
        /// A list row that links rack equipment to its picture item and forwards the equipment's
        /// update event to the form's rebuild; it must be disposed to drop that subscription.
        /// </summary>
        private class RackEquipmentSelectionListItem : SelectionListItem, IDisposable
        {
            private RackEquipment m_rackEquipment;
            private RackControlItem m_rackControlItem;
            private Action<Equipment> m_rackEquipmentUpdateCallback;
            private Connection<Equipment> m_rackEquipmentUpdatedConnection;

            /// <summary>
            /// Front-mounted equipment shows "U-" with its bottom U and the front label, e.g.
            /// bottom U 12 gives "U-12 " plus StrFront; other positions use UIHelpers text.
            /// </summary>
            public RackEquipmentSelectionListItem(RackEquipment rackEquipment, RackControlItem rackControlItem, Action<Equipment> rackEquipmentUpdateCallback)
                : base(rackEquipment.DisplayName, rackEquipment.RackMountPosition == RackMountPosition.Front
                    ? string.Format(CultureInfo.CurrentCulture, "U-{0} {1}", rackEquipment.BottomUPosition, Resources.StrFront)
                    : UIHelpers.RackMountPositionToString(rackEquipment.RackMountPosition))
            {
                m_rackEquipment = rackEquipment;
                m_rackControlItem = rackControlItem;
                m_rackEquipmentUpdateCallback = rackEquipmentUpdateCallback;
                m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect(HandleRackEquipmentUpdated);
                // The image is chosen once here, so a stage change shows only after a rebuild
                // makes a new item.
                Image = GetImage(m_rackEquipment);
            }

            public RackEquipment RackEquipment
            {
                get { return m_rackEquipment; }
            }

            public RackControlItem RackControlItem
            {
                get { return m_rackControlItem; }
            }

            public void Dispose()
            {
                m_rackEquipmentUpdatedConnection.Dispose();
            }

            private void HandleRackEquipmentUpdated(Equipment rackEquipment)
            {
                // The callback is the form's rebuild, which disposes this item and replaces it.
                m_rackEquipmentUpdateCallback(rackEquipment);
            }

            private static Bitmap GetImage(RackEquipment rackEquipment)
            {
                bool container = (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer);
                // Pending stages get their own images; Existing and any other stage fall through
                // to the default.
                switch (rackEquipment.Stage)
                {
                    case EquipmentStage.PendingMoveDestination:
                        return container ? Resources.ImgEquipmentContainerStagePendingMoveDestination : Resources.ImgEquipmentStagePendingMoveDestination;
                    case EquipmentStage.PendingAdd:
                        return container ? Resources.ImgEquipmentContainerStagePendingAdd : Resources.ImgEquipmentStagePendingAdd;
                    case EquipmentStage.PendingMoveSource:
                        return container ? Resources.ImgEquipmentContainerStagePendingMoveSource : Resources.ImgEquipmentStagePendingMoveSource;
                    case EquipmentStage.PendingDelete:
                        return container ? Resources.ImgEquipmentContainerStagePendingDelete : Resources.ImgEquipmentStagePendingDelete;
                    default:
                        return container ? Resources.ImgEquipmentContainerStageExisting : Resources.ImgEquipmentStageExisting;
                }
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private MainMenu c_mnuMain;
        private MenuItem c_mnuMenu;
        private RackControl c_rackControl;
        private VerticalScrollBar c_scrollEquipment;
        private SelectionList c_listEquipment;
        private ContextMenuEx c_contextEquipmentList;
        private MenuItem c_mnuOpen;
        private MenuItem c_mnuSeperator1;
        private MenuItem c_mnuExecuteChange;
        private MenuItem c_mnuCancelChange;
        private MenuItem c_mnuMove;
        private MenuItem c_mnuDelete;
        private ContextMenuEx c_contextForm;
        private MenuItem c_mnuDetails;
        private MenuItem c_mnuAdd;
        private MenuItem c_mnuAudit;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// c_mnuOpen reuses the ItemActivate handler, and both context menus hide their disabled
        /// items.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RackViewForm));
            this.c_mnuMain = new MainMenu();
            this.c_mnuMenu = new MenuItem();
            this.c_rackControl = new RackControl();
            this.c_scrollEquipment = new VerticalScrollBar();
            this.c_listEquipment = new SelectionList();
            this.c_contextEquipmentList = new ContextMenuEx();
            this.c_mnuOpen = new MenuItem();
            this.c_mnuSeperator1 = new MenuItem();
            this.c_mnuExecuteChange = new MenuItem();
            this.c_mnuCancelChange = new MenuItem();
            this.c_mnuMove = new MenuItem();
            this.c_mnuDelete = new MenuItem();
            this.c_contextForm = new ContextMenuEx();
            this.c_mnuDetails = new MenuItem();
            this.c_mnuAdd = new MenuItem();
            this.c_mnuAudit = new MenuItem();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
            // 
            // c_mnuMenu
            // 
            resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
            this.c_mnuMenu.Click += new EventHandler(this.c_mnuMenu_Click);
            // 
            // c_rackControl
            // 
            this.c_rackControl.ActivateItems = false;
            this.c_rackControl.HighlightItem = null;
            resources.ApplyResources(this.c_rackControl, "c_rackControl");
            this.c_rackControl.Name = "c_rackControl";
            this.c_rackControl.TabStop = false;
            // 
            // c_scrollEquipment
            // 
            resources.ApplyResources(this.c_scrollEquipment, "c_scrollEquipment");
            this.c_scrollEquipment.Name = "c_scrollEquipment";
            this.c_scrollEquipment.TabStop = false;
            this.c_scrollEquipment.Value = 0;
            // 
            // c_listEquipment
            // 
            resources.ApplyResources(this.c_listEquipment, "c_listEquipment");
            this.c_listEquipment.CheckBoxes = false;
            this.c_listEquipment.ContextMenu = this.c_contextEquipmentList;
            this.c_listEquipment.Name = "c_listEquipment";
            this.c_listEquipment.SelectedIndex = -1;
            this.c_listEquipment.TabStop = false;
            this.c_listEquipment.TransparentImageColor = Color.White;
            this.c_listEquipment.VerticalScrollBar = this.c_scrollEquipment;
            this.c_listEquipment.ItemActivate += new EventHandler(this.c_listEquipment_ItemActivate);
            this.c_listEquipment.SelectedIndexChanged += new EventHandler(this.c_listEquipment_SelectedIndexChanged);
            // 
            // c_contextEquipmentList
            // 
            this.c_contextEquipmentList.HideDisabledMenuItems = true;
            this.c_contextEquipmentList.MenuItems.Add(this.c_mnuOpen);
            this.c_contextEquipmentList.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextEquipmentList.MenuItems.Add(this.c_mnuExecuteChange);
            this.c_contextEquipmentList.MenuItems.Add(this.c_mnuCancelChange);
            this.c_contextEquipmentList.MenuItems.Add(this.c_mnuMove);
            this.c_contextEquipmentList.MenuItems.Add(this.c_mnuDelete);
            this.c_contextEquipmentList.Popup += new EventHandler(this.c_contextEquipmentList_Popup);
            // 
            // c_mnuOpen
            // 
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new EventHandler(this.c_listEquipment_ItemActivate);
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // c_mnuExecuteChange
            // 
            resources.ApplyResources(this.c_mnuExecuteChange, "c_mnuExecuteChange");
            this.c_mnuExecuteChange.Click += new EventHandler(this.c_mnuExecuteChange_Click);
            // 
            // c_mnuCancelChange
            // 
            resources.ApplyResources(this.c_mnuCancelChange, "c_mnuCancelChange");
            this.c_mnuCancelChange.Click += new EventHandler(this.c_mnuCancelChange_Click);
            // 
            // c_mnuMove
            // 
            resources.ApplyResources(this.c_mnuMove, "c_mnuMove");
            this.c_mnuMove.Click += new EventHandler(this.c_mnuMove_Click);
            // 
            // c_mnuDelete
            // 
            resources.ApplyResources(this.c_mnuDelete, "c_mnuDelete");
            this.c_mnuDelete.Click += new EventHandler(this.c_mnuDelete_Click);
            // 
            // c_contextForm
            // 
            this.c_contextForm.HideDisabledMenuItems = true;
            this.c_contextForm.MenuItems.Add(this.c_mnuDetails);
            this.c_contextForm.MenuItems.Add(this.c_mnuAdd);
            this.c_contextForm.MenuItems.Add(this.c_mnuAudit);
            this.c_contextForm.Popup += new EventHandler(this.c_contextForm_Popup);
            // 
            // c_mnuDetails
            // 
            resources.ApplyResources(this.c_mnuDetails, "c_mnuDetails");
            this.c_mnuDetails.Click += new EventHandler(this.c_mnuDetails_Click);
            // 
            // c_mnuAdd
            // 
            resources.ApplyResources(this.c_mnuAdd, "c_mnuAdd");
            this.c_mnuAdd.Click += new EventHandler(this.c_mnuAdd_Click);
            // 
            // c_mnuAudit
            // 
            resources.ApplyResources(this.c_mnuAudit, "c_mnuAudit");
            this.c_mnuAudit.Click += new EventHandler(this.c_mnuAudit_Click);
            // 
            // RackViewForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_scrollEquipment);
            this.Controls.Add(this.c_listEquipment);
            this.Controls.Add(this.c_rackControl);
            this.Menu = this.c_mnuMain;
            this.Name = "RackViewForm";
            this.Controls.SetChildIndex(this.c_rackControl, 0);
            this.Controls.SetChildIndex(this.c_listEquipment, 0);
            this.Controls.SetChildIndex(this.c_scrollEquipment, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
