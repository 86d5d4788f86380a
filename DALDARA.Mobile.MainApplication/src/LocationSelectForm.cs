/*
 * Lets the user pick a room, or, with OpenSubPage set, a room and then floor equipment in it
 * through LocationSelectRackForm, or jump straight to equipment by scanning a barcode. The choice
 * is read from Room and FloorEquipment once the form closes with OK. The room list is rebuilt from
 * ModelFacade.RoomContainer, sorted by location, when a room is created or deleted and when any
 * listed room reports an update. Each row holds its own connection to its room's OnUpdated, and
 * OnClosed disposes these along with the two container connections.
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
    public class LocationSelectForm : BaseForm
    {
        /// <summary>
        /// A list row tied to one Room, showing DisplayName as header and Location as footer, that
        /// forwards the room's OnUpdated to a callback until disposed.
        /// </summary>
        private class RoomSelectionListItem : SelectionListItem, IDisposable
        {
            private Room m_room;

            private Action<Room> m_roomUpdateCallback;

            /// <summary>
            /// Owned by the item and released only in Dispose, which the form calls before dropping
            /// the row.
            /// </summary>
            private Connection<Room> m_roomUpdatedConnection;

            public RoomSelectionListItem(Room room, Action<Room> roomUpdateCallback) :
                base(room.DisplayName, room.Location)
            {
                m_room = room;
                m_roomUpdateCallback = roomUpdateCallback;
                m_roomUpdatedConnection = m_room.OnUpdated.Connect(HandleRoomUpdated);
                this.Image = GetImage(room);
            }

            public Room Room
            {
                get 
                {
                    return m_room;
                }
            }

            public void Dispose()
            {
                m_roomUpdatedConnection.Dispose();
            }

            private void HandleRoomUpdated(Room room)
            {
                m_roomUpdateCallback(room);
            }

            /// <summary>
            /// RoomTypes other than the three listed fall back to the same ImgRoom icon as
            /// ServerRoom.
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
                    default:
                        return Resources.ImgRoom;
                }
            }
        }

        #region Fields

        private IContainer components;
        private MainMenu c_mnuMain;
        private SelectionList c_listRooms;
        private VerticalScrollBar c_scrollRooms;
        /// <summary>
        /// Read at activation time: false makes activating a row select the room itself, true opens
        /// the rack form for that room.
        /// </summary>
        private bool m_openSubPage;
        private Connection<Room> m_roomAddedConnection;
        private Connection<Room> m_roomRemovedConnection;
        /// <summary>
        /// Set together with m_selectedFloorEquipment just before DialogResult becomes OK; the
        /// equipment is null when only a room was chosen.
        /// </summary>
        private Room m_selectedRoom;
        private FloorEquipment m_selectedFloorEquipment;
        private ContextMenuEx c_contextMenu;
        private MenuItem c_mnuOpenSelect;
        #endregion Fields

        #region Constructors

        public LocationSelectForm()
        {
            this.InitializeComponent();

            m_roomAddedConnection = ModelFacade.RoomContainer.OnRoomCreated.Connect(HandleRoomListChanged);
            m_roomRemovedConnection = ModelFacade.RoomContainer.OnRoomDeleted.Connect(HandleRoomListChanged);

            // Fills the list at start through the same handler; the null argument does no harm
            // because the handler never reads it.
            HandleRoomListChanged(null);
        }

        #endregion Constructors

        #region Properties 

        public bool OpenSubPage
        {
            get 
            {
                return m_openSubPage;
            }
            set
            {
                m_openSubPage = value;
            }
        }

        public Room Room
        {
            get
            {
                return m_selectedRoom;
            }
        }

        public FloorEquipment FloorEquipment
        {
            get
            {
                return m_selectedFloorEquipment;
            }
        }

        #endregion Properties

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            // The rows' room connections are released first, then the container connections, which
            // are null-checked.
            foreach (RoomSelectionListItem listItem in c_listRooms.Items)
            {
                listItem.Dispose();
            }

            if (m_roomAddedConnection != null)
                m_roomAddedConnection.Dispose();

            if (m_roomRemovedConnection != null)
                m_roomRemovedConnection.Dispose();
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }
        
        /// <summary>
        /// A scanned barcode that matches equipment closes the form with that equipment and its
        /// parent room, whatever OpenSubPage is set to. With no match, a message names the scanned
        /// ID and the form stays open.
        /// </summary>
        protected override void OnReadId(string idData)
        {
            WaitCursor waitCursor = new WaitCursor();
            try
            {    
                FloorEquipment foundEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
                if (foundEquipment != null)
                {
                    m_selectedFloorEquipment = foundEquipment;
                    m_selectedRoom = foundEquipment.GetParentRoom();
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(
                        string.Format(CultureInfo.CurrentCulture, Resources.StrRackNotFoundFormat, idData),
                        Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }
            finally
            {
                if (waitCursor != null)
                    waitCursor.Dispose();
            }
        }

        #endregion Overrides

        #region Methods

        /// <summary>
        /// Rebuilds the whole list rather than a single row. Old rows' connections are disposed
        /// before Clear so replaced rows stop calling back, and each new row gets this method as
        /// its callback, so an update to one room refreshes every row. The room argument is
        /// ignored.
        /// </summary>
        private void HandleRoomListChanged(Room room)
        {
            WaitCursor waitCursor = new WaitCursor();
            try
            {
                foreach (RoomSelectionListItem listItem in c_listRooms.Items)
                {
                    listItem.Dispose();
                }

                IList<Room> rooms = ModelFacade.RoomContainer.GetRooms(new RoomSortByLocation());
                c_listRooms.BeginUpdate();
                c_listRooms.Items.Clear();
                foreach (Room foundRoom in rooms)
                {
                    RoomSelectionListItem listItem = new RoomSelectionListItem(foundRoom, HandleRoomListChanged);
                    c_listRooms.Items.Add(listItem);
                }
                c_listRooms.EndUpdate();
            }
            finally
            {
                if (waitCursor != null)
                    waitCursor.Dispose();
            }
        }

        private void c_listRooms_ItemActivate(object sender, EventArgs e)
        {
            // The as-cast yields null when nothing has focus, so activation then does nothing.
            RoomSelectionListItem selectedItem = c_listRooms.FocusedItem as RoomSelectionListItem;
            if (selectedItem != null)
            {
                if (m_openSubPage)
                {
                    // If the rack form is not closed with OK, this form stays open and the earlier
                    // selection is kept.
                    using (LocationSelectRackForm rackForm = new LocationSelectRackForm(selectedItem.Room))
                    {
                        if (ShowDialogForm(rackForm) == DialogResult.OK)
                        {
                            m_selectedRoom = rackForm.Room;
                            m_selectedFloorEquipment = rackForm.FloorEquipment;
                            DialogResult = DialogResult.OK;
                        }
                    }
                }
                else
                {
                    m_selectedRoom = selectedItem.Room;
                    m_selectedFloorEquipment = null;
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void c_contextMenu_Popup(object sender, EventArgs e)
        {
            RoomSelectionListItem selectedItem = c_listRooms.FocusedItem as RoomSelectionListItem;
            c_mnuOpenSelect.Enabled = selectedItem != null;
            // The label follows OpenSubPage, so it names what activating the row will do: open the
            // rack list or select the room.
            c_mnuOpenSelect.Text = m_openSubPage ? Resources.StrOpen : Resources.StrSelect;
        }

        #endregion Methods

        #region Designer

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationSelectForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_listRooms = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextMenu = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuOpenSelect = new System.Windows.Forms.MenuItem();
            this.c_scrollRooms = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.SuspendLayout();
            // 
            // c_listRooms
            // 
            resources.ApplyResources(this.c_listRooms, "c_listRooms");
            this.c_listRooms.CheckBoxes = false;
            this.c_listRooms.ContextMenu = this.c_contextMenu;
            this.c_listRooms.Name = "c_listRooms";
            this.c_listRooms.SelectedIndex = -1;
            this.c_listRooms.TabStop = false;
            this.c_listRooms.TransparentImageColor = System.Drawing.Color.White;
            this.c_listRooms.VerticalScrollBar = this.c_scrollRooms;
            this.c_listRooms.ItemActivate += new System.EventHandler(this.c_listRooms_ItemActivate);
            // 
            // c_contextMenu
            // 
            this.c_contextMenu.HideDisabledMenuItems = true;
            this.c_contextMenu.MenuItems.Add(this.c_mnuOpenSelect);
            this.c_contextMenu.Popup += new System.EventHandler(this.c_contextMenu_Popup);
            // 
            // c_mnuOpenSelect
            // 
            resources.ApplyResources(this.c_mnuOpenSelect, "c_mnuOpenSelect");
            this.c_mnuOpenSelect.Click += new System.EventHandler(this.c_listRooms_ItemActivate);
            // 
            // c_scrollRooms
            // 
            resources.ApplyResources(this.c_scrollRooms, "c_scrollRooms");
            this.c_scrollRooms.Name = "c_scrollRooms";
            this.c_scrollRooms.TabStop = false;
            this.c_scrollRooms.Value = 0;
            // 
            // LocationSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_listRooms);
            this.Controls.Add(this.c_scrollRooms);
            this.Menu = this.c_mnuMain;
            this.Name = "LocationSelectForm";
            this.Controls.SetChildIndex(this.c_scrollRooms, 0);
            this.Controls.SetChildIndex(this.c_listRooms, 0);
            this.ResumeLayout(false);

        }

        #endregion Designer
    }
}
