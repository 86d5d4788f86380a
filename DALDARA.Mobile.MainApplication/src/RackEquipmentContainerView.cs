/*
 * Shows the items inside one rack equipment container in two synchronised views: a selection list
 * and a graphical bay control. The constructor subscribes to the container's update, added and
 * removed events, then fills both views. Each list item holds its own subscription to its item's
 * OnUpdated event, and any such event rebuilds the whole list. Every subscription is disposed
 * before a rebuild, before switching to another container, and when the form closes. Barcode scans
 * and the two context menus open other dialogs or act on the container or on the focused item,
 * with menu entries enabled according to each object's EquipmentStage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Represents a form for displaying the contents of a rack equipment container.
    /// </summary>
    public class RackEquipmentContainerView : BaseForm
    {
        #region Private classes
        /// <summary>
        /// A menu item that carries a RackMountPosition and shows the text UIHelpers produces for
        /// it; its only constructor is private, so it can be built only from inside this class.
        /// </summary>
        private class BladeMountPositionMenuItem : MenuItem
        {
            private RackMountPosition m_bladeMountPosition;

            private BladeMountPositionMenuItem(RackMountPosition bladeMountPosition)
            {
                m_bladeMountPosition = bladeMountPosition;
                this.Text = UIHelpers.RackMountPositionToString(m_bladeMountPosition);
            }

            public RackMountPosition BladeMountPosition
            {
                get { return m_bladeMountPosition; }
            }
        }

        /// <summary>
        /// List row for one container item; it pairs the model item with the graphical control item
        /// built for it in HandleRackEquipmentContainerListChanges and owns a subscription that
        /// Dispose must release.
        /// </summary>
        private class BladeEquipmentSelectionListItem : SelectionListItem, IDisposable
        {
            private RackEquipmentContainerItem m_bladeEquipment;
            /// <summary>
            /// The same object that is added to c_rackEquipmentContainerControl, so the list
            /// selection can be highlighted in the control by reference.
            /// </summary>
            private RackEquipmentContainerControlItem m_bladeControlItem;
            /// <summary>
            /// In this form this callback is always HandleRackEquipmentContainerListChanges, so an
            /// update to any one item rebuilds every row.
            /// </summary>
            private Action<Equipment> m_rackEquipmentContainerItemUpdateCallback;
            private Connection<Equipment> m_rackEquipmentContainerUpdatedConnection;

            public BladeEquipmentSelectionListItem(RackEquipmentContainerItem bladeEquipment, RackEquipmentContainerControlItem bladeControlItem, Action<Equipment> rackEquipmentContainerItemUpdateCallback, int bayCount)
                : base(bladeEquipment.DisplayName, "")
            {
                m_bladeEquipment = bladeEquipment;
                m_bladeControlItem = bladeControlItem;
                m_rackEquipmentContainerItemUpdateCallback = rackEquipmentContainerItemUpdateCallback;
                // Subscribes as soon as the row is built; the row must be disposed to drop this
                // subscription, which the form does on every rebuild and on disconnect.
                m_rackEquipmentContainerUpdatedConnection = m_bladeEquipment.OnUpdated.Connect(this.HandleUpdated);
                // The icon is chosen once here from the item's stage; it changes only when a later
                // rebuild creates a new row.
                this.Image = GetImage(m_bladeEquipment);

                // Numbers lower-slot items after all upper-slot bays: with bayCount 8, an item in
                // bay 3 shows 3 in the upper slot and 3 + 8 = 11 in the lower slot.
                var footer=m_bladeEquipment.BayPositionNumber + bayCount * ((m_bladeEquipment.Slot == RackEquipmentContainerItemSlot.LowerSlot) ? 1 : 0);
                this.Footer = footer.ToString();

            }

            public RackEquipmentContainerItem BladeEquipment
            {
                get { return m_bladeEquipment; }
            }

            public RackEquipmentContainerControlItem BladeEnclosureControlItem
            {
                get { return m_bladeControlItem; }
            }

            #region IDisposable

            /// <summary>
            /// Releases only the OnUpdated subscription; the model item and control item are left
            /// alone.
            /// </summary>
            public void Dispose()
            {
                m_rackEquipmentContainerUpdatedConnection.Dispose();
            }

            #endregion

            /// <summary>
            /// Forwards the updated item to the form's callback, which disposes and replaces this
            /// row while the event is still being handled.
            /// </summary>
            private void HandleUpdated(Equipment rackEquipmentContainerItem)
            {
                m_rackEquipmentContainerItemUpdateCallback.Invoke(rackEquipmentContainerItem);
            }

            /// <summary>
            /// Maps the four pending stages to their own icons; every other stage, Existing and New
            /// included, gets the existing-equipment icon.
            /// </summary>
            private static Bitmap GetImage(Equipment rackEquipment)
            {
                switch (rackEquipment.Stage)
                {
                    case EquipmentStage.PendingMoveDestination:
                        return Resources.ImgEquipmentStagePendingMoveDestination;

                    case EquipmentStage.PendingAdd:
                        return Resources.ImgEquipmentStagePendingAdd;

                    case EquipmentStage.PendingMoveSource:
                        return Resources.ImgEquipmentStagePendingMoveSource;

                    case EquipmentStage.PendingDelete:
                        return Resources.ImgEquipmentStagePendingDelete;

                    default:
                        return Resources.ImgEquipmentStageExisting;
                }
            }
        }
        #endregion

        /// <summary>
        /// Disposed and cleared together with the list rows on each rebuild and in
        /// DisconnectEventHandlers.
        /// </summary>
        private List<BladeEquipmentSelectionListItem> m_unlistedEquipment;
        /// <summary>
        /// The container being shown; replaced only when going to linked equipment, and always with
        /// a disconnect before and a reconnect after.
        /// </summary>
        private RackEquipment m_rackEquipment;
        /// <summary>
        /// Floor equipment and room passed on to the child dialogs; a scanned rack barcode replaces
        /// both without changing the shown container.
        /// </summary>
        private FloorEquipment m_floorEquipment;
        private Room m_parentRoom;
        /// <summary>
        /// The three connections below are created in ConnectEventHandlers and disposed in
        /// DisconnectEventHandlers; each reconnect overwrites them.
        /// </summary>
        private Connection<Equipment> m_rackEquipmentUpdatedConnection;
        private Connection<RackEquipmentContainerItem> m_rackEquipmentContainerItemAddedConnection;
        private Connection<RackEquipmentContainerItem> m_rackEquipmentContainerItemRemovedConnection;

        #region Constructor(s)

        /// <summary>
        /// Initialises an instance of RackEquipmentContainerView.
        /// </summary>
        /// <param name="rackEquipment">The rack equipment container to display.</param>
        /// <param name="floorEquipment">The floor equipment the rack equipment container is located within.</param>
        /// <param name="parentRoom">The room the rack equipment container is located within.</param>
        public RackEquipmentContainerView(RackEquipment rackEquipment, FloorEquipment floorEquipment, Room parentRoom)
        {
            // Controls must exist before the handlers below write titles, positions and list rows
            // into them.
            InitializeComponent();
            m_rackEquipment = rackEquipment;
            m_floorEquipment = floorEquipment;
            m_parentRoom = parentRoom;

            // Subscriptions start before the first fill, so the list is created just after and
            // filled straight away, before any user input can arrive.
            ConnectEventHandlers();

            m_unlistedEquipment = new List<BladeEquipmentSelectionListItem>();
            // Sets the title, bay count and height on the control, replacing the designer's
            // placeholder values.
            HandleRackEquipmentContainerUpdated(m_rackEquipment);
            // The argument is ignored by the rebuild, so null is passed.
            HandleRackEquipmentContainerListChanges(null);
        }

        #endregion

        /// <summary>
        /// Called after the <see cref="BaseForm.Closed"/> event has been fired. This override will call <see cref="DisconnectEventHandlers()"/>.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnClosed(EventArgs e)
        {
            // Disconnecting on close stops the model's events from calling into this form once it
            // is gone; Dispose(bool) does not do this.
            base.OnClosed(e);
            DisconnectEventHandlers();
        }

        /// <summary>
        /// Open this form's help.
        /// </summary>
        /// <param name="e">An <see cref="BaseForm.OpenHelpEventArgs"/> that contains the event data.</param>
        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            // Handled is set before the base call so the base method can tell whether the help
            // topic was opened.
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Processes barcode scan data.
        /// </summary>
        /// <param name="idData">The barcode data to process.</param>
        protected override void OnReadId(string idData)
        {
            // Looks the scan up in order: floor equipment, then rack equipment, then blade; the
            // first hit wins and, if all three miss, the user is offered to add new equipment.
            FloorEquipment floorEquipment;
            using (new WaitCursor())
            {
                floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
            }

            if (floorEquipment != null)
            {
                // A rack keeps this form open: only the floor equipment and room change, the same
                // container's events are re-subscribed, and the list is rebuilt.
                if (floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack)
                {
                    DisconnectEventHandlers();
                    m_floorEquipment = floorEquipment;
                    m_parentRoom = m_floorEquipment.GetParentRoom();
                    ConnectEventHandlers();
                    HandleRackEquipmentContainerListChanges(null);
                }
                else
                {
                    MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.StrEquipmentBarcodeNotRackContainer, idData), Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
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
                    // A plain rack item opens its details; a nested container opens another
                    // instance of this form as a modal dialog; any other type is silently ignored.
                    if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                    {
                        using (var form = new RackEquipmentDetailsForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
                        {
                            ShowDialogForm(form);
                        }
                    }
                    else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                    {
                        using (var form = new RackEquipmentContainerView(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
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
                        // Blades open their details with the enclosure, floor equipment and room
                        // each read from the blade itself rather than from this form.
                        rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode(idData);
                    }

                    if (rackEquipmentContainerItem != null)
                    {
                        using (var form = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem, rackEquipmentContainerItem.GetEnclosure(), rackEquipmentContainerItem.GetParentFloorEquipment(), rackEquipmentContainerItem.GetParentRoom()))
                        {
                            ShowDialogForm(form);
                        }
                    }
                    else
                    {
                        // Yes is the default button, so confirming the prompt opens the add
                        // dialog.
                        if (MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.StrEquipmentBarcodeNotFoundAddFormat, idData), Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // A blank record built from fixed defaults (front mount, one unit high
                            // and wide, no redundancy, empty position and phase lists, stage
                            // Existing) that carries the scanned text into the add form.
                            var addRackEquipment = new DALDARA.Mobile.Model.RackEquipment(Guid.Empty, RackEquipmentPowerType.Unspecified, RackEquipmentType.RackEquipment, "", "", "", idData, "", "", "", Guid.Empty, EquipmentStage.Existing, RackMountPosition.Front, 1, 1, PowerRedundancy.None, 0, new List<RackMountPosition>(), new List<PowerPhase>());
                            // The null last argument means the new equipment is not tied to this
                            // container; c_mnuAdd_Click passes the container there instead.
                            using (var form = new AddRackEquipmentForm(m_parentRoom, m_floorEquipment, addRackEquipment, null))
                            {
                                ShowDialogForm(form);
                            }
                        }
                    }
                }
            }
        }

        #region Private methods

        /// <summary>
        /// All three events come from m_rackEquipment, so this must run after that field holds the
        /// container to be watched.
        /// </summary>
        private void ConnectEventHandlers()
        {
            m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect(this.HandleRackEquipmentContainerUpdated);
            m_rackEquipmentContainerItemAddedConnection = m_rackEquipment.OnAddedToRackEquipmentContainer.Connect(this.HandleRackEquipmentContainerListChanges);
            m_rackEquipmentContainerItemRemovedConnection = m_rackEquipment.OnRemovedFromRackEquipmentContainer.Connect(this.HandleRackEquipmentContainerListChanges);
        }

        /// <summary>
        /// Rows are disposed first so item subscriptions are released as well; the null checks
        /// cover a call made before ConnectEventHandlers has ever run.
        /// </summary>
        private void DisconnectEventHandlers()
        {
            foreach (BladeEquipmentSelectionListItem item in c_listEquipment.Items)
            {
                item.Dispose();
            }

            foreach (BladeEquipmentSelectionListItem item in m_unlistedEquipment)
            {
                item.Dispose();
            }

            if (m_rackEquipmentContainerItemAddedConnection != null)
            {
                m_rackEquipmentContainerItemAddedConnection.Dispose();
            }

            if (m_rackEquipmentContainerItemRemovedConnection != null)
            {
                m_rackEquipmentContainerItemRemovedConnection.Dispose();
            }

            if (m_rackEquipmentUpdatedConnection != null)
            {
                m_rackEquipmentUpdatedConnection.Dispose();
            }
        }

        /// <summary>
        /// The argument is ignored and m_rackEquipment is read instead, so this works as a fresh
        /// refresh whichever object raised the event.
        /// </summary>
        private void HandleRackEquipmentContainerUpdated(Equipment rackEquipment)
        {
            this.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.StrViewFormat, m_rackEquipment.DisplayName);
            c_rackEquipmentContainerControl.Positions = m_rackEquipment.BayCount;
            // The control takes whole units, so the enclosure height is truncated by the cast, for
            // example 4.9 becomes 4.
            c_rackEquipmentContainerControl.RackEquipmentContainerHeight = (int)m_rackEquipment.BladeEnclosureHeight;
        }

        /// <summary>
        /// Rebuilds both views from the model: dispose the old rows, fetch items sorted by
        /// position, then add one row and one control item per container item.
        /// </summary>
        private void HandleRackEquipmentContainerListChanges(Equipment bladeEquipment)
        {
            using (var waitCursor = new WaitCursor())
            {
                // dispose of old items:
                foreach (BladeEquipmentSelectionListItem bladeEquipmentItem in c_listEquipment.Items)
                {
                    // Disposing before Items.Clear drops each old row's OnUpdated subscription;
                    // without this, removed rows would keep triggering rebuilds.
                    bladeEquipmentItem.Dispose();
                }

                foreach (BladeEquipmentSelectionListItem bladeEquipmentItem in m_unlistedEquipment)
                {
                    bladeEquipmentItem.Dispose();
                }

                // get new items:
                var bladeEquipmentList = m_rackEquipment.GetRackEquipmentContainerItems(new RackEquipmentContainerItemSortByPos());

                // populate list with new items:
                m_unlistedEquipment.Clear();
                // BeginUpdate and EndUpdate bracket both views so each is redrawn once after all
                // rows are added rather than once per row.
                c_listEquipment.BeginUpdate();
                c_listEquipment.Items.Clear();
                c_rackEquipmentContainerControl.BeginUpdate();
                c_rackEquipmentContainerControl.Items.Clear();

                foreach (var containerItem in bladeEquipmentList)
                {
                    // The reserved flag is taken from the item's stage, and the height, width and
                    // slot enum are passed to the control as ints.
                    var bladeControlItem = new RackEquipmentContainerControlItem(true, UIHelpers.IsReservedEquipmentStage(containerItem.Stage), containerItem.BayPositionNumber, (int)containerItem.BladeHeight, (int)containerItem.BladeWidth, (int)containerItem.Slot);
                    var bladeItem = new BladeEquipmentSelectionListItem(containerItem, bladeControlItem, this.HandleRackEquipmentContainerListChanges, m_rackEquipment.BayCount);

                    // Rows and control items are added in the same sorted order, so index n in one
                    // view matches index n in the other.
                    c_listEquipment.Items.Add(bladeItem);
                    c_rackEquipmentContainerControl.Items.Add(bladeControlItem);
                }

                c_listEquipment.EndUpdate();
                c_rackEquipmentContainerControl.EndUpdate();
            }
        }

        #endregion

        #region Context menu event handlers

        private void c_mnuMenu_Click(object sender, EventArgs e)
        {
            // The menu's Popup handler recomputes its enabled entries each time it opens.
            c_contextForm.Show(this, ContextLocation.LowerLeft);
        }

        private void c_mnuDetails_Click(object sender, EventArgs e)
        {
            if (m_rackEquipment != null)
            {
                using (var form = new RackEquipmentDetailsForm(m_rackEquipment, m_floorEquipment, m_parentRoom))
                {
                    ShowDialogForm(form);
                }
            }
        }

        private void c_mnuDelete_Click(object sender, EventArgs e)
        {
            // Only non-pending items can be deleted; the prompt defaults to No, and the list
            // refreshes through the removed event rather than here.
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;

            if (selectedBladeItem != null && !UIHelpers.IsPendingEquipmentStage(selectedBladeItem.BladeEquipment.Stage))
            {
                if (DialogResult.Yes == MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.StrDeleteFormat, selectedBladeItem.BladeEquipment.DisplayName), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    selectedBladeItem.BladeEquipment.DeleteRackEquipmentContainerItem();
                }
            }
        }

        private void c_boxBladeMountPos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is cleared first so no stale highlight remains when the rows are
            // replaced.
            c_listEquipment.SelectedIndex = -1;
            HandleRackEquipmentContainerListChanges(null);
        }

        /// <summary>
        /// With no focused row, every entry is disabled, and HideDisabledMenuItems is set on this
        /// menu in the designer.
        /// </summary>
        private void c_contextMenuEquipmentLisit_Popup(object sender, EventArgs e)
        {
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;

            if (selectedBladeItem != null)
            {
                c_mnuOpen.Enabled = true;
                // Move and delete follow the item's pending state; the separator gets the same
                // value but is set back to true in both branches below.
                c_mnuMove.Enabled = !UIHelpers.IsPendingEquipmentStage(selectedBladeItem.BladeEquipment.Stage);
                c_mnuDelete.Enabled = !UIHelpers.IsPendingEquipmentStage(selectedBladeItem.BladeEquipment.Stage);
                c_mnuSeperator1.Enabled = !UIHelpers.IsPendingEquipmentStage(selectedBladeItem.BladeEquipment.Stage);
                // For an Existing or New container, execute and cancel are offered only for items
                // in some other stage; for example, a PendingAdd item gets execute and cancel but
                // not add.
                if (m_rackEquipment.Stage == EquipmentStage.Existing || m_rackEquipment.Stage == EquipmentStage.New)
                {
                    c_mnuExecuteChange.Enabled = selectedBladeItem.BladeEquipment.Stage != EquipmentStage.Existing && selectedBladeItem.BladeEquipment.Stage != EquipmentStage.New;
                    c_mnuCancelChange.Enabled = selectedBladeItem.BladeEquipment.Stage != EquipmentStage.Existing && selectedBladeItem.BladeEquipment.Stage != EquipmentStage.New;
                    c_mnuAdd.Enabled = selectedBladeItem.BladeEquipment.Stage == EquipmentStage.Existing || selectedBladeItem.BladeEquipment.Stage == EquipmentStage.New;
                    c_mnuSeperator1.Enabled = true;
                }
                else
                {
                    // Any other container stage allows only cancelling the item's change.
                    c_mnuExecuteChange.Enabled = false;
                    c_mnuCancelChange.Enabled = true;
                    c_mnuAdd.Enabled = false;
                    c_mnuSeperator1.Enabled = true;
                }
            }
            else
            {
                c_mnuOpen.Enabled = false;
                c_mnuExecuteChange.Enabled = false;
                c_mnuCancelChange.Enabled = false;
                c_mnuMove.Enabled = false;
                c_mnuDelete.Enabled = false;
                c_mnuSeperator1.Enabled = false;
                c_mnuAdd.Enabled = false;
            }
        }

        private void c_mnuCustomProperties_Click(object sender, EventArgs e)
        {
            using (var customPropertyList = new CustomPropertyListForm(m_rackEquipment))
            {
                ShowDialogForm(customPropertyList);
            }
        }

        private void c_mnuTags_Click(object sender, EventArgs e)
        {
            using (var customPropertyList = new TagListEquipmentForm(m_rackEquipment))
            {
                ShowDialogForm(customPropertyList);
            }
        }

        private void c_mnuOpen_Click(object sender, EventArgs e)
        {
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;

            if (selectedBladeItem != null)
            {
                // Opening from the menu and activating a row open the same details dialog with the
                // same four arguments.
                using (RackEquipmentContainerItemDetailsForm form = new RackEquipmentContainerItemDetailsForm(selectedBladeItem.BladeEquipment, m_rackEquipment, m_floorEquipment, m_parentRoom))
                {
                    ShowDialogForm(form);
                }
            }
        }

        private void c_listEquipment_ItemActivate(object sender, EventArgs e)
        {
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;

            if (selectedBladeItem != null)
            {
                using (RackEquipmentContainerItemDetailsForm form = new RackEquipmentContainerItemDetailsForm(selectedBladeItem.BladeEquipment, m_rackEquipment, m_floorEquipment, m_parentRoom))
                {
                    ShowDialogForm(form);
                }
            }
        }

        private void c_listEquipment_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every row added is a BladeEquipmentSelectionListItem, so the direct cast holds; with
            // no focused row the highlight is cleared.
            c_rackEquipmentContainerControl.HighlightItem = (c_listEquipment.FocusedItem != null) ? ((BladeEquipmentSelectionListItem)c_listEquipment.FocusedItem).BladeEnclosureControlItem : null;
        }

        private void c_mnuMove_Click(object sender, EventArgs e)
        {
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;

            if (selectedBladeItem != null)
            {
                // The record pairs the focused item with this form's room and floor equipment,
                // with two null arguments, and is passed to the location dialog.
                var moveRackEquipmentRecord = new AddMoveRackEquipmentRecord(selectedBladeItem.BladeEquipment, m_parentRoom, m_floorEquipment, null, null);
                using (var form = new AddRackEquipmentLocationForm(moveRackEquipmentRecord))
                {
                    ShowDialogForm(form);
                }
            }
        }

        private void c_mnuCancelChange_Click_1(object sender, EventArgs e)
        {
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;
            if (selectedBladeItem != null)
            {
                if (DialogResult.Yes == MessageBox.Show(UIHelpers.CancelChangeString(selectedBladeItem.BladeEquipment), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    // The prompt defaults to No; the list refreshes through the item's events, not
                    // here.
                    selectedBladeItem.BladeEquipment.CancelChange();
                }
            }
        }

        private void c_mnuExecuteChange_Click_1(object sender, EventArgs e)
        {
            var selectedBladeItem = c_listEquipment.FocusedItem as BladeEquipmentSelectionListItem;
            if (selectedBladeItem != null)
            {
                if (DialogResult.Yes == MessageBox.Show(UIHelpers.ExecuteChangeString(selectedBladeItem.BladeEquipment), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    selectedBladeItem.BladeEquipment.ExecuteChange();
                }
            }
        }

        private void c_mnuNetwork_Click(object sender, EventArgs e)
        {
            using (var networkList = new NetworkListForm(m_rackEquipment))
            {
                ShowDialogForm(networkList);
            }
        }

        private void c_mnuAdd_Click(object sender, EventArgs e)
        {
            // A null record with the container as the last argument, the reverse of the
            // barcode-add case in OnReadId.
            using (var form = new AddRackEquipmentForm(m_parentRoom, m_floorEquipment, null, m_rackEquipment))
            {
                ShowDialogForm(form);
            }
        }

        #endregion

        #region Main menu event handlers

        private void c_contextForm_Popup(object sender, EventArgs e)
        {
            // Power is offered only when the power type is specified and at least one
            // phase/voltage bit is set.
            c_mnuPower.Enabled = m_rackEquipment.RackEquipmentPowerType != RackEquipmentPowerType.Unspecified && m_rackEquipment.PowerPhaseVoltageBits != 0;


            // Add, move and delete are enabled exactly when execute and cancel are not, all
            // decided by the container's pending state.
            c_mnuAdd.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
            c_mnuSeperator1.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
            c_mnuMov.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
            c_mnuDel.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
            c_mnuEx.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
            c_mnuCan.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
            // Each move end links to the other end, so destination is offered from a move source
            // and source from a move destination; both use the same handler.
            c_mnuDestination.Enabled = m_rackEquipment.Stage == EquipmentStage.PendingMoveSource;
            c_mnuSource.Enabled = m_rackEquipment.Stage == EquipmentStage.PendingMoveDestination;

        }

        private void c_mnuPower_Click(object sender, EventArgs e)
        {
            using (var powerConsumer = new PowerConsumerForm(m_rackEquipment, m_floorEquipment))
            {
                ShowDialogForm(powerConsumer);
            }
        }

        private void c_mnuMov_Click(object sender, EventArgs e)
        {
            if (!UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
            {
                using (var form = new RackEquipmentMoveForm(m_rackEquipment, m_floorEquipment, m_parentRoom))
                {
                    ShowDialogForm(form);
                }
            }
        }

        /// <summary>
        /// Switches this form to the linked equipment in place; if there is none, nothing changes.
        /// </summary>
        private void c_mnuGoToLinkedEquipment_Click(object sender, EventArgs e)
        {
            RackEquipment otherRackEquipment;
            using (new WaitCursor())
            {
                otherRackEquipment = m_rackEquipment.GetLinkedEquipment();

                if (otherRackEquipment != null)
                {
                    // The disconnect must come before m_rackEquipment is replaced, or the old
                    // container's subscriptions would stay connected.
                    DisconnectEventHandlers();
                    m_rackEquipment = otherRackEquipment;
                    m_floorEquipment = m_rackEquipment.GetParentFloorEquipment();
                    m_parentRoom = m_rackEquipment.GetParentRoom();
                    ConnectEventHandlers();
                    // Both refreshes are called directly because reconnecting raises no events.
                    HandleRackEquipmentContainerUpdated(m_rackEquipment);
                    HandleRackEquipmentContainerListChanges(null);
                }
            }

        }

        private void c_mnuDel_Click(object sender, EventArgs e)
        {
            if (!UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
            {
                if (DialogResult.Yes == MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.StrDeleteFormat, m_rackEquipment.DisplayName), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    m_rackEquipment.DeleteEquipment();
                    // Setting DialogResult closes this modal form after the container is deleted.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
        }

        private void c_mnuEx_Click(object sender, EventArgs e)
        {
            if (UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
            {
                if (DialogResult.Yes == MessageBox.Show(UIHelpers.ExecuteChangeString(m_rackEquipment), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    m_rackEquipment.ExecuteChange();
                    // The stage is read after ExecuteChange; if it is PendingMoveDestination or
                    // PendingDelete, the form closes.
                    if (m_rackEquipment.Stage == EquipmentStage.PendingMoveDestination || m_rackEquipment.Stage == EquipmentStage.PendingDelete)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                }
            }
        }

        private void c_mnuCan_Click(object sender, EventArgs e)
        {
            if (UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
            {
                if (DialogResult.Yes == MessageBox.Show(UIHelpers.CancelChangeString(m_rackEquipment), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    m_rackEquipment.CancelChange();
                    // The stage is read after CancelChange; if it is PendingMoveDestination or
                    // PendingAdd, the form closes.
                    if (m_rackEquipment.Stage == EquipmentStage.PendingMoveDestination || m_rackEquipment.Stage == EquipmentStage.PendingAdd)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                }
            }
        }

        private void c_mnuDetails_Click_1(object sender, EventArgs e)
        {
            using (var form = new RackEquipmentDetailsForm(m_rackEquipment, m_floorEquipment, m_parentRoom))
            {
                ShowDialogForm(form);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-owned fields; c_listEquipment and c_rackEquipmentContainerControl are the two
        /// views that HandleRackEquipmentContainerListChanges fills in step.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MainMenu c_mnuMain;
        private MenuItem c_mnuMenu;
        private VerticalScrollBar c_scrollEquipment;
        private SelectionList c_listEquipment;
        private ContextMenuEx c_contextForm;
        /// <summary>
        /// Context menu attached to the equipment list; c_contextForm is the form-level menu opened
        /// from the main menu.
        /// </summary>
        private ContextMenuEx c_contextMenuEquipmentLisit;
        private MenuItem c_mnuOpen;
        private MenuItem c_mnuCustomProperties;
        private MenuItem c_mnuTags;
        private RackEquipmentContainerControl c_rackEquipmentContainerControl;
        private MenuItem c_mnuDelete;
        private MenuItem c_mnuMove;
        private MenuItem c_mnuExecuteChange;
        private MenuItem c_mnuCancelChange;
        private MenuItem c_mnuSeperator1;
        private Panel panel1;
        private MenuItem c_mnuNetwork;
        private MenuItem c_mnuAdd;
        private MenuItem menuItem1;
        private MenuItem c_mnuPower;
        private MenuItem c_mnuMov;
        private MenuItem c_mnuDel;
        private MenuItem c_mnuEx;
        private MenuItem c_mnuCan;
        private MenuItem c_mnuSource;
        private MenuItem c_mnuDestination;
        private MenuItem c_mnuDetails;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only designer components are released here; model subscriptions are released in
            // OnClosed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, attaches the list to its scrollbar and context menu, wires every
        /// menu handler, and sets 20 positions and height 3 on the container control, which the
        /// constructor replaces with the real container's values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RackEquipmentContainerView));
            this.c_mnuMain = new MainMenu();
            this.c_mnuMenu = new MenuItem();
            this.c_scrollEquipment = new VerticalScrollBar();
            this.c_listEquipment = new SelectionList();
            this.c_contextMenuEquipmentLisit = new ContextMenuEx();
            this.c_mnuOpen = new MenuItem();
            this.c_mnuSeperator1 = new MenuItem();
            this.c_mnuExecuteChange = new MenuItem();
            this.c_mnuCancelChange = new MenuItem();
            this.c_mnuMove = new MenuItem();
            this.c_mnuDelete = new MenuItem();
            this.c_rackEquipmentContainerControl = new RackEquipmentContainerControl();
            this.c_contextForm = new ContextMenuEx();
            this.c_mnuDetails = new MenuItem();
            this.c_mnuCustomProperties = new MenuItem();
            this.c_mnuTags = new MenuItem();
            this.c_mnuPower = new MenuItem();
            this.c_mnuNetwork = new MenuItem();
            this.c_mnuSource = new MenuItem();
            this.c_mnuDestination = new MenuItem();
            this.menuItem1 = new MenuItem();
            this.c_mnuAdd = new MenuItem();
            this.c_mnuMov = new MenuItem();
            this.c_mnuDel = new MenuItem();
            this.c_mnuEx = new MenuItem();
            this.c_mnuCan = new MenuItem();
            this.panel1 = new Panel();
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
            this.c_listEquipment.ContextMenu = this.c_contextMenuEquipmentLisit;
            this.c_listEquipment.Name = "c_listEquipment";
            this.c_listEquipment.SelectedIndex = -1;
            this.c_listEquipment.TabStop = false;
            this.c_listEquipment.TransparentImageColor = Color.White;
            this.c_listEquipment.VerticalScrollBar = this.c_scrollEquipment;
            this.c_listEquipment.ItemActivate += new EventHandler(this.c_listEquipment_ItemActivate);
            this.c_listEquipment.SelectedIndexChanged += new EventHandler(this.c_listEquipment_SelectedIndexChanged);
            // 
            // c_contextMenuEquipmentLisit
            // 
            this.c_contextMenuEquipmentLisit.HideDisabledMenuItems = true;
            this.c_contextMenuEquipmentLisit.MenuItems.Add(this.c_mnuOpen);
            this.c_contextMenuEquipmentLisit.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextMenuEquipmentLisit.MenuItems.Add(this.c_mnuExecuteChange);
            this.c_contextMenuEquipmentLisit.MenuItems.Add(this.c_mnuCancelChange);
            this.c_contextMenuEquipmentLisit.MenuItems.Add(this.c_mnuMove);
            this.c_contextMenuEquipmentLisit.MenuItems.Add(this.c_mnuDelete);
            this.c_contextMenuEquipmentLisit.Popup += new EventHandler(this.c_contextMenuEquipmentLisit_Popup);
            // 
            // c_mnuOpen
            // 
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new EventHandler(this.c_mnuOpen_Click);
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // c_mnuExecuteChange
            // 
            resources.ApplyResources(this.c_mnuExecuteChange, "c_mnuExecuteChange");
            this.c_mnuExecuteChange.Click += new EventHandler(this.c_mnuExecuteChange_Click_1);
            // 
            // c_mnuCancelChange
            // 
            resources.ApplyResources(this.c_mnuCancelChange, "c_mnuCancelChange");
            this.c_mnuCancelChange.Click += new EventHandler(this.c_mnuCancelChange_Click_1);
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
            // c_rackEquipmentContainerControl
            // 
            this.c_rackEquipmentContainerControl.ActivateItems = false;
            this.c_rackEquipmentContainerControl.HighlightItem = null;
            resources.ApplyResources(this.c_rackEquipmentContainerControl, "c_rackEquipmentContainerControl");
            this.c_rackEquipmentContainerControl.Name = "c_rackEquipmentContainerControl";
            this.c_rackEquipmentContainerControl.Positions = 20;
            this.c_rackEquipmentContainerControl.RackEquipmentContainerHeight = 3;
            this.c_rackEquipmentContainerControl.TabStop = false;
            // 
            // c_contextForm
            // 
            this.c_contextForm.HideDisabledMenuItems = true;
            this.c_contextForm.MenuItems.Add(this.c_mnuDetails);
            this.c_contextForm.MenuItems.Add(this.c_mnuCustomProperties);
            this.c_contextForm.MenuItems.Add(this.c_mnuTags);
            this.c_contextForm.MenuItems.Add(this.c_mnuPower);
            this.c_contextForm.MenuItems.Add(this.c_mnuNetwork);
            this.c_contextForm.MenuItems.Add(this.c_mnuSource);
            this.c_contextForm.MenuItems.Add(this.c_mnuDestination);
            this.c_contextForm.MenuItems.Add(this.menuItem1);
            this.c_contextForm.MenuItems.Add(this.c_mnuAdd);
            this.c_contextForm.MenuItems.Add(this.c_mnuMov);
            this.c_contextForm.MenuItems.Add(this.c_mnuDel);
            this.c_contextForm.MenuItems.Add(this.c_mnuEx);
            this.c_contextForm.MenuItems.Add(this.c_mnuCan);
            this.c_contextForm.Popup += new EventHandler(this.c_contextForm_Popup);
            // 
            // c_mnuDetails
            // 
            resources.ApplyResources(this.c_mnuDetails, "c_mnuDetails");
            this.c_mnuDetails.Click += new EventHandler(this.c_mnuDetails_Click_1);
            // 
            // c_mnuCustomProperties
            // 
            resources.ApplyResources(this.c_mnuCustomProperties, "c_mnuCustomProperties");
            this.c_mnuCustomProperties.Click += new EventHandler(this.c_mnuCustomProperties_Click);
            // 
            // c_mnuTags
            // 
            resources.ApplyResources(this.c_mnuTags, "c_mnuTags");
            this.c_mnuTags.Click += new EventHandler(this.c_mnuTags_Click);
            // 
            // c_mnuPower
            // 
            resources.ApplyResources(this.c_mnuPower, "c_mnuPower");
            this.c_mnuPower.Click += new EventHandler(this.c_mnuPower_Click);
            // 
            // c_mnuNetwork
            // 
            resources.ApplyResources(this.c_mnuNetwork, "c_mnuNetwork");
            this.c_mnuNetwork.Click += new EventHandler(this.c_mnuNetwork_Click);
            // 
            // c_mnuSource
            // 
            resources.ApplyResources(this.c_mnuSource, "c_mnuSource");
            this.c_mnuSource.Click += new EventHandler(this.c_mnuGoToLinkedEquipment_Click);
            // 
            // c_mnuDestination
            // 
            resources.ApplyResources(this.c_mnuDestination, "c_mnuDestination");
            this.c_mnuDestination.Click += new EventHandler(this.c_mnuGoToLinkedEquipment_Click);
            // 
            // menuItem1
            // 
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // c_mnuAdd
            // 
            resources.ApplyResources(this.c_mnuAdd, "c_mnuAdd");
            this.c_mnuAdd.Click += new EventHandler(this.c_mnuAdd_Click);
            // 
            // c_mnuMov
            // 
            resources.ApplyResources(this.c_mnuMov, "c_mnuMov");
            this.c_mnuMov.Click += new EventHandler(this.c_mnuMov_Click);
            // 
            // c_mnuDel
            // 
            resources.ApplyResources(this.c_mnuDel, "c_mnuDel");
            this.c_mnuDel.Click += new EventHandler(this.c_mnuDel_Click);
            // 
            // c_mnuEx
            // 
            resources.ApplyResources(this.c_mnuEx, "c_mnuEx");
            this.c_mnuEx.Click += new EventHandler(this.c_mnuEx_Click);
            // 
            // c_mnuCan
            // 
            resources.ApplyResources(this.c_mnuCan, "c_mnuCan");
            this.c_mnuCan.Click += new EventHandler(this.c_mnuCan_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(64, 64, 64);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // RackEquipmentContainerView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.Gainsboro;
            this.Controls.Add(this.c_scrollEquipment);
            this.Controls.Add(this.c_listEquipment);
            this.Controls.Add(this.c_rackEquipmentContainerControl);
            this.Controls.Add(this.panel1);
            this.Menu = this.c_mnuMain;
            this.Name = "RackEquipmentContainerView";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.c_rackEquipmentContainerControl, 0);
            this.Controls.SetChildIndex(this.c_listEquipment, 0);
            this.Controls.SetChildIndex(this.c_scrollEquipment, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
