/*
 * Shows the model's rooms sorted by location, opens a room's contents or an add-equipment dialog
 * for store rooms, and turns scanned barcodes into the matching equipment dialog. The constructor
 * subscribes to room creation and deletion, and each list item subscribes to its own room's
 * updates. All three subscriptions call UpdateRoomList, which disposes the old items and rebuilds
 * the list from the room container. OnClosed disposes the items and both form-level connections,
 * so model signals stop reaching a closed form. Barcode lookup tries floor equipment, then rack
 * equipment, then blades, and offers to create rack equipment when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;

namespace DALDARA.Mobile.MainApplication
{
    public class BrowseRoomsForm : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu c_mnuMain;
        private DALDARA.Mobile.Controls.SelectionList c_listRooms;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollRooms;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextRooms;
        private System.Windows.Forms.MenuItem c_mnuAdd;
        private System.Windows.Forms.MenuItem c_mnuOpen;
        private System.Windows.Forms.MenuItem c_mnuSeperator1;
        private System.Windows.Forms.MenuItem c_mnuMenu;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextForm;
        private System.Windows.Forms.MenuItem c_mnuSearchBarcode;
        /// <summary>
        /// Connection handles returned when subscribing to room creation and deletion; kept so
        /// OnClosed can dispose them.
        /// </summary>
        private DALDARA.Mobile.Foundation.Connection<Room> m_roomAddedConnection;
        private DALDARA.Mobile.Foundation.Connection<Room> m_roomRemovedConnection;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// c_mnuOpen's Click is wired to the same handler as the list's ItemActivate, so the Open
        /// menu item and item activation open the same form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseRoomsForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_listRooms = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextRooms = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuOpen = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator1 = new System.Windows.Forms.MenuItem();
            this.c_mnuAdd = new System.Windows.Forms.MenuItem();
            this.c_scrollRooms = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_mnuMenu = new System.Windows.Forms.MenuItem();
            this.c_contextForm = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuSearchBarcode = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            //
            // c_mnuMain
            //
            this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
            //
            // c_listRooms
            //
            resources.ApplyResources(this.c_listRooms, "c_listRooms");
            this.c_listRooms.CheckBoxes = false;
            this.c_listRooms.ContextMenu = this.c_contextRooms;
            this.c_listRooms.Name = "c_listRooms";
            this.c_listRooms.SelectedIndex = -1;
            this.c_listRooms.TabStop = false;
            this.c_listRooms.TransparentImageColor = System.Drawing.Color.White;
            this.c_listRooms.VerticalScrollBar = this.c_scrollRooms;
            this.c_listRooms.ItemActivate += new System.EventHandler(this.c_listRooms_ItemActivate);
            //
            // c_contextRooms
            //
            this.c_contextRooms.HideDisabledMenuItems = true;
            this.c_contextRooms.MenuItems.Add(this.c_mnuOpen);
            this.c_contextRooms.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextRooms.MenuItems.Add(this.c_mnuAdd);
            this.c_contextRooms.Popup += new System.EventHandler(this.c_contextRooms_Popup);
            //
            // c_mnuOpen
            //
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new System.EventHandler(this.c_listRooms_ItemActivate);
            //
            // c_mnuSeperator1
            //
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            //
            // c_mnuAdd
            //
            resources.ApplyResources(this.c_mnuAdd, "c_mnuAdd");
            this.c_mnuAdd.Click += new System.EventHandler(this.c_mnuAdd_Click);
            //
            // c_scrollRooms
            //
            resources.ApplyResources(this.c_scrollRooms, "c_scrollRooms");
            this.c_scrollRooms.Name = "c_scrollRooms";
            this.c_scrollRooms.TabStop = false;
            this.c_scrollRooms.Value = 0;
            //
            // c_mnuMenu
            //
            resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
            this.c_mnuMenu.Click += new System.EventHandler(this.c_mnuMenu_Click);
            //
            // c_contextForm
            //
            this.c_contextForm.HideDisabledMenuItems = false;
            this.c_contextForm.MenuItems.Add(this.c_mnuSearchBarcode);
            //
            // c_mnuSearchBarcode
            //
            resources.ApplyResources(this.c_mnuSearchBarcode, "c_mnuSearchBarcode");
            this.c_mnuSearchBarcode.Click += new System.EventHandler(this.c_mnuSearchBarcode_Click);
            //
            // BrowseRoomsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_listRooms);
            this.Controls.Add(this.c_scrollRooms);
            this.Menu = this.c_mnuMain;
            this.Name = "BrowseRoomsForm";
            this.Controls.SetChildIndex(this.c_scrollRooms, 0);
            this.Controls.SetChildIndex(this.c_listRooms, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent must run before UpdateRoomList, because UpdateRoomList fills
        /// c_listRooms, which InitializeComponent creates.
        /// </summary>
        public BrowseRoomsForm()
        {
            this.InitializeComponent();
            m_roomAddedConnection = ModelFacade.RoomContainer.OnRoomCreated.Connect(UpdateRoomList);
            m_roomRemovedConnection = ModelFacade.RoomContainer.OnRoomDeleted.Connect(UpdateRoomList);
            // UpdateRoomList ignores its argument, so null is enough to load the initial list.
            this.UpdateRoomList(null);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // Each item holds its own subscription to its room's updates, so it is disposed here.
            // The cast holds because UpdateRoomList adds only RoomSelectionListItem instances.
            foreach (RoomSelectionListItem item in this.c_listRooms.Items)
            {
                item.Dispose();
            }

            if (m_roomAddedConnection != null)
            {
                m_roomAddedConnection.Dispose();
            }

            if (m_roomRemovedConnection != null)
            {
                m_roomRemovedConnection.Dispose();
            }
        }

        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            // Handled records whether HelpManager opened the asset management topic; the base
            // handler is called afterwards either way.
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Each lookup runs under a WaitCursor that is released before any dialog opens. A barcode
        /// matching floor equipment never reaches the rack or blade lookups. Every dialog shown
        /// here is disposed in a finally block, even if ShowDialogForm throws.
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
                // The helper's result is null-checked only before Dispose; the form is passed to
                // ShowDialogForm either way.
                Form detailsForm = UIHelpers.GetDefaultFloorEquipmentForm(floorEquipment, floorEquipment.GetParentRoom());

                try
                {
                    this.ShowDialogForm(detailsForm);
                }
                finally
                {
                    if (detailsForm != null)
                    {
                        detailsForm.Dispose();
                    }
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
                    // Only the two rack equipment types are handled; a match of any other type
                    // shows nothing and does not reach the blade lookup or the add prompt.
                    if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                    {
                        // The details form also gets the equipment's parent floor equipment and
                        // room.
                        RackEquipmentDetailsForm rackEquipmentDetailsForm = new RackEquipmentDetailsForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom());

                        try
                        {
                            this.ShowDialogForm(rackEquipmentDetailsForm);
                        }
                        finally
                        {
                            if (rackEquipmentDetailsForm != null)
                            {
                                rackEquipmentDetailsForm.Dispose();
                            }
                        }
                    }
                    else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                    {
                        RackEquipmentContainerView rackEquipmentContainerView = new RackEquipmentContainerView(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom());

                        try
                        {
                            this.ShowDialogForm(rackEquipmentContainerView);
                        }
                        finally
                        {
                            if (rackEquipmentContainerView != null)
                            {
                                rackEquipmentContainerView.Dispose();
                            }
                        }
                    }
                }
                else
                {
                    RackEquipmentContainerItem rackEquipmentContainerItem;
                    using (new WaitCursor())
                    {
                        // Reached only when neither floor nor rack equipment matched the barcode.
                        rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode(idData);
                    }
                    if (rackEquipmentContainerItem != null)
                    {
                        // A blade's form also gets its enclosure, parent floor equipment and room.
                        RackEquipmentContainerItemDetailsForm form = new RackEquipmentContainerItemDetailsForm(
                            rackEquipmentContainerItem,
                            rackEquipmentContainerItem.GetEnclosure(),
                            rackEquipmentContainerItem.GetParentFloorEquipment(),
                            rackEquipmentContainerItem.GetParentRoom());

                        try
                        {
                            this.ShowDialogForm(form);
                        }
                        finally
                        {
                            if (form != null)
                            {
                                form.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // No equipment of any kind matched, so the user is asked whether to add
                        // it, with the scanned barcode inserted into the prompt.
                        if (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.StrEquipmentBarcodeNotFoundAddFormat, idData), Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            // Builds a draft rack equipment whose only real data is the scanned
                            // barcode (seventh argument). The rest is fixed: empty Guids and
                            // strings, existing stage, rear mounting, 1 and 1, no power
                            // redundancy, zero and two empty lists.
                            RackEquipment newRackEquipment = new RackEquipment(Guid.Empty, RackEquipmentPowerType.Unspecified, RackEquipmentType.RackEquipment, string.Empty, string.Empty, string.Empty, idData, string.Empty, string.Empty, string.Empty, Guid.Empty, EquipmentStage.Existing, RackMountPosition.Rear, 1, 1, PowerRedundancy.None, 0L, new List<RackMountPosition>(), new List<PowerPhase>());
                            // No room is passed, so the add form receives only the draft
                            // equipment.
                            AddRackEquipmentForm form = new AddRackEquipmentForm(null, null, newRackEquipment, null);

                            try
                            {
                                this.ShowDialogForm(form);
                            }
                            finally
                            {
                                if (form != null)
                                {
                                    form.Dispose();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The room argument is ignored: any created, deleted or updated room rebuilds the whole
        /// list. For example, with three rooms the list ends with three new items, each subscribed
        /// to one room.
        /// </summary>
        private void UpdateRoomList(Room room)
        {
            using (new WaitCursor())
            {
                // Old items are disposed before Clear so their room-update subscriptions end.
                // Otherwise a discarded item would still trigger rebuilds.
                foreach (RoomSelectionListItem item in this.c_listRooms.Items)
                {
                    item.Dispose();
                }

                // RoomSortByLocation sets the display order.
                IList<Room> rooms = ModelFacade.RoomContainer.GetRooms(new RoomSortByLocation());

                // BeginUpdate and EndUpdate bracket the clear and refill as one batch.
                c_listRooms.BeginUpdate();
                this.c_listRooms.Items.Clear();

                foreach (Room loopRoom in rooms)
                {
                    RoomSelectionListItem item = new RoomSelectionListItem(loopRoom, UpdateRoomList);
                    this.c_listRooms.Items.Add(item);
                }

                c_listRooms.EndUpdate();
            }
        }

        /// <summary>
        /// Uses the focused item, not a selection. If nothing is focused, or the focused item is
        /// not a room item, nothing opens.
        /// </summary>
        private void c_listRooms_ItemActivate(object sender, EventArgs e)
        {
            RoomSelectionListItem item = c_listRooms.FocusedItem as RoomSelectionListItem;
            if (item != null)
            {
                using (BrowseRoomContentForm form = new BrowseRoomContentForm(item.Room))
                {
                    // The room contents form is disposed when the using block ends, after the
                    // dialog returns.
                    this.ShowDialogForm(form);
                }
            }
        }

        private void c_contextRooms_Popup(object sender, EventArgs e)
        {
            RoomSelectionListItem item = c_listRooms.FocusedItem as RoomSelectionListItem;
            // c_contextRooms hides disabled items, so Open appears only when a room item has
            // focus.
            this.c_mnuOpen.Enabled = item != null;
            // The separator and Add appear only for a focused store room, so no separator is left
            // dangling without Add.
            this.c_mnuSeperator1.Enabled = item != null && item.Room.RoomType == RoomType.StoreRoom;
            this.c_mnuAdd.Enabled = item != null && item.Room.RoomType == RoomType.StoreRoom;
        }

        private void c_mnuAdd_Click(object sender, EventArgs e)
        {
            RoomSelectionListItem item = c_listRooms.FocusedItem as RoomSelectionListItem;
            // The store-room check is repeated because the handler reads the focused item again at
            // click time. Only store rooms get an add dialog, with the room passed as the first
            // argument.
            if ((item != null) && (item.Room.RoomType == RoomType.StoreRoom))
            {
                using (AddRackEquipmentForm form = new AddRackEquipmentForm(item.Room, null, null, null))
                {
                    this.ShowDialogForm(form);
                }
            }
        }

        private void c_mnuMenu_Click(object sender, EventArgs e)
        {
            // The main menu's single item opens the form-level context menu at the top right of
            // the form.
            this.c_contextForm.Show(this, ContextLocation.TopRight);
        }

        private void c_mnuSearchBarcode_Click(object sender, EventArgs e)
        {
            using (SearchBarcodeForm form = new SearchBarcodeForm())
            {
                this.ShowDialogForm(form);
            }
        }

        /// <summary>
        /// Pairs a list row with its room and with the subscription to that room's updates. The row
        /// text comes from the room's display name and location.
        /// </summary>
        private class RoomSelectionListItem : SelectionListItem, IDisposable
        {
            private Room m_room;
            private Action<Room> m_roomUpdateCallback;
            private Connection<Room> m_roomUpdatedConnection;

            public RoomSelectionListItem(Room room, Action<Room> roomUpdateCallback)
                : base(room.DisplayName, room.Location)
            {
                m_room = room;
                m_roomUpdateCallback = roomUpdateCallback;
                // Any update to the room calls back through HandleRoomUpdated, which in this form
                // rebuilds the list.
                m_roomUpdatedConnection = m_room.OnUpdated.Connect(this.HandleRoomUpdated);

                this.Image = GetImage(room);
            }

            public Room Room
            {
                get { return m_room; }
            }

            /// <summary>
            /// Must be called before the item is dropped, or the room keeps its connection to this
            /// item. UpdateRoomList and OnClosed both call it.
            /// </summary>
            public void Dispose()
            {
                m_roomUpdatedConnection.Dispose();
            }

            private void HandleRoomUpdated(Room room)
            {
                m_roomUpdateCallback(room);
            }

            /// <summary>
            /// Store and electrical rooms get their own images; server rooms and any other room
            /// type get the default room image.
            /// </summary>
            private static Bitmap GetImage(Room room)
            {
                switch (room.RoomType)
                {
                    case RoomType.ServerRoom:
                        return Resources.ImgRoom;

                    case RoomType.StoreRoom:
                        return Resources.ImgRoomStore;

                    case RoomType.ElectricalRoom:
                        return Resources.ImgRoomElectrical;
                }
                return Resources.ImgRoom;
            }
        }
    }
}
