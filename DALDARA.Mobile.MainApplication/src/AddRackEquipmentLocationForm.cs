/*
 * Collects where the equipment of an AddMoveRackEquipmentRecord goes, then adds or moves it there.
 * The location comes from the record, a location picker or a scanned rack barcode, and every
 * change goes through SetLocation. SetLocation stores the room and rack, redraws the rack picture
 * and fills either the rack setup control or the container setup control. The choice between those
 * two controls is made once, from whether the equipment is a blade. The setup controls report the
 * chosen position back so it is highlighted in the picture. The container control also writes the
 * chosen enclosure into the record. On OK the form validates its input, runs the store-room,
 * container or rack path, and then labels the new equipment.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Asset.AddRackEquipment;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Last step of adding equipment, and the form for moving it: picks the rack (or store room)
    /// and the position, then adds or moves the equipment of the record.
    /// </summary>
    public class AddRackEquipmentLocationForm : BaseForm
    {
        /// <summary>
        /// Shared with the setup controls through UpdateAll; the chosen blade enclosure is written
        /// back into it.
        /// </summary>
        private AddMoveRackEquipmentRecord m_record;
        /// <summary>
        /// Fixed for the form's lifetime, so changing the rack never switches between the rack and
        /// container setup controls.
        /// </summary>
        private bool m_isBlade;
        /// <summary>
        /// Current destination. A null m_floorEquipment means only a room is chosen, which
        /// c_mnuOk_Click accepts only for a store room.
        /// </summary>
        private Room m_room;
        private FloorEquipment m_floorEquipment;

        /// <param name="record">The equipment to add or move, with its first destination.</param>
        public AddRackEquipmentLocationForm(AddMoveRackEquipmentRecord record)
        {
            InitializeComponent();

            m_record = record;
            // When moving, the equipment is a blade if it is a RackEquipmentContainerItem; when
            // adding, if the catalog item is a CatalogItemBlade.
            m_isBlade = record.IsMoving ? record.EquipmentToMove is RackEquipmentContainerItem : record.CatalogItemToAdd is CatalogItemBlade;
            this.Text = string.Format(CultureInfo.CurrentCulture, Resources.StrLocationFormat, record.IsMoving ? record.EquipmentToMove.DisplayName : record.CatalogItemToAdd.ModelName);

            // Both setup controls feed the same handler, so the highlight follows whichever
            // control is visible.
            c_setupRack.MountPositionChanged += HandleMountPositionChanged;
            c_setupContainer.MountPositionChanged += HandleMountPositionChanged;
            c_setupContainer.BladeEnclosureSelected += HandleBladeEnclosureSelected;
            c_setupContainer.ShowBladeEnclosureRequested += HandleShowBladeEnclosureRequested;

            // The record's destination may be partly or fully null; with no room the location text
            // stays empty.
            SetLocation(record.Room, record.FloorEquipment);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Lets the setup controls drop their connections to the rack's events; for
            // SetupRackEquipment this disposes its added and removed connections.
            c_setupRack.OnClosed(e);
            c_setupContainer.OnClosed(e);
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);
            base.OnOpenHelp(e);
        }

        protected override void OnReadId(string idData)
        {
            FloorEquipment floorEquipment;
            using (new WaitCursor())
            {
                floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
            }

            // Only floor equipment of type Rack is accepted. An unknown barcode, or equipment of
            // any other type, leaves the location unchanged and shows the scanned id in a message.
            if (floorEquipment != null && floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack)
            {
                SetLocation(floorEquipment.GetParentRoom(), floorEquipment);
            }
            else
            {
                MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.StrRackNotFoundFormat, idData), Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            }
        }

        private void SetLocation(Room room, FloorEquipment floorEquipment)
        {
            // With no room given, the room is taken from the rack. For example, (null, rackA)
            // gives rackA's parent room, while (roomB, null) keeps roomB with no rack.
            m_room = (room == null && floorEquipment != null) ? floorEquipment.GetParentRoom() : room;
            m_floorEquipment = floorEquipment;

            // Shows "Room" for a room alone and "Room / Rack" when a rack is chosen.
            c_txtLocation.Text = (m_room == null) ? "" : (floorEquipment == null) ? m_room.DisplayName : m_room.DisplayName + " / " + floorEquipment.DisplayName;
            // With no rack, both setup controls are hidden, since there is no position to pick.
            c_setupRack.Visible = !m_isBlade && floorEquipment != null;
            c_setupContainer.Visible = m_isBlade && floorEquipment != null;
            // The rack picture is never hidden: RackControl makes its window in its constructor, and under Mono
            // one that is hidden when the form opens keeps that window outside the form.

            using (new WaitCursor())
            {
                c_rackControl.BeginUpdate();
                // The picture is cleared even when there is no rack, so the previous rack's items
                // and highlight do not linger.
                c_rackControl.Items.Clear();
                // The new highlight comes from MountPositionChanged once the setup control is
                // filled below.
                c_rackControl.HighlightItem = null;
                if (floorEquipment != null)
                {
                    c_rackControl.UPositions = floorEquipment.UHeight;
                    foreach (RackEquipment rackEquipment in floorEquipment.GetRackEquipment(null))
                    {
                        c_rackControl.Items.Add(RackViewForm.CreateRackControlItem(rackEquipment));
                    }
                }
                c_rackControl.EndUpdate();
            }

            if (floorEquipment == null)
            {
                return;
            }

            // The setup control is filled only after the picture has been rebuilt, so the
            // highlight it raises lands on the new rack.
            if (m_isBlade)
            {
                c_setupContainer.UpdateAll(m_record, floorEquipment);
                // A store-room move passes the moved item itself as the enclosure.
                if (m_record.BladeEnclosure != null && m_record.BladeEnclosure != m_record.EquipmentToMove)
                {
                    c_setupContainer.SetSelectedEnclosure(m_record.BladeEnclosure);
                }
            }
            else
            {
                c_setupRack.UpdateAll(m_record, floorEquipment);
            }
        }

        /// <summary>
        /// The highlight uses the reported bottom U and height; the first argument is true only for
        /// the Front mount position.
        /// </summary>
        private void HandleMountPositionChanged(int bottomUPosition, RackMountPosition rackMountPosition, int uHeight)
        {
            c_rackControl.HighlightItem = new RackControlItem(rackMountPosition == RackMountPosition.Front, true, bottomUPosition, uHeight);
        }

        private void HandleBladeEnclosureSelected(RackEquipment enclosure)
        {
            // Kept in the record so SetLocation can reselect it when the destination is set again.
            m_record.BladeEnclosure = enclosure;
        }

        private void HandleShowBladeEnclosureRequested(RackEquipment enclosure)
        {
            using (var form = new RackEquipmentContainerView(enclosure, m_floorEquipment, m_room))
            {
                ShowDialogForm(form);
            }
        }

        private void SelectLocation(bool rack)
        {
            using (var form = new LocationSelectForm())
            {
                // The rack menu choice and the room menu choice differ only in this flag; a
                // cancelled picker leaves the location unchanged.
                form.OpenSubPage = rack;
                if (ShowDialogForm(form) == DialogResult.OK)
                {
                    SetLocation(form.Room, form.FloorEquipment);
                }
            }
        }

        private void c_mnuLocation_Click(object sender, EventArgs e)
        {
            c_contextLocation.Show(this, ContextLocation.LowerLeft);
        }

        private void c_mnuRack_Click(object sender, EventArgs e)
        {
            SelectLocation(true);
        }

        private void c_mnuRoom_Click(object sender, EventArgs e)
        {
            SelectLocation(false);
        }

        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            // A missing rack is allowed only when the chosen room is a store room; otherwise the
            // user is asked to select a rack.
            if (m_floorEquipment == null && (m_room == null || m_room.RoomType != RoomType.StoreRoom))
            {
                MessageBox.Show(Resources.StrSelectRack, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            // Position input is checked only when a rack is chosen, using the control that matches
            // the blade flag.
            if (m_floorEquipment != null && !(m_isBlade ? c_setupContainer.ValidateInput() : c_setupRack.ValidateInput()))
            {
                return;
            }

            using (new WaitCursor())
            {
                Equipment added = null;
                // Store-room path: the equipment goes into the room with no position.
                if (m_floorEquipment == null)
                {
                    if (m_record.IsMoving)
                        m_record.EquipmentToMove.MoveEquipment(m_room);
                    else
                        added = m_room.AddRackEquipment(m_record.CatalogItemToAdd);
                }
                else if (m_isBlade)
                {
                    if (m_record.IsMoving)
                        c_setupContainer.MoveBladeToContainer();
                    else
                        added = c_setupContainer.AddBladeToContainer();
                }
                else
                {
                    if (m_record.IsMoving)
                        c_setupRack.MoveRackEquipment();
                    else
                        added = c_setupRack.AddRackEquipment();
                }

                // Moves leave added null, so the label, barcode and catalog properties are applied
                // only to newly added equipment.
                if (added != null)
                {
                    // The update runs when either the label or the barcode is non-empty.
                    if (!string.IsNullOrEmpty(m_record.Label) || !string.IsNullOrEmpty(m_record.Barcode))
                    {
                        added.UpdateEquipment(m_record.Label, m_record.Barcode);
                    }
                    if (m_record.CatalogProperties != null && m_record.CatalogProperties.Count > 0)
                    {
                        added.AddCatalogProperties(m_record.CatalogProperties);
                    }
                }
            }
            // Reached only after a successful add or move; setting DialogResult closes the modal
            // form with OK.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private MainMenu c_mnuMain;
        private MenuItem c_mnuLocation;
        private MenuItem c_mnuOk;
        private ContextMenuEx c_contextLocation;
        private MenuItem c_mnuRack;
        private MenuItem c_mnuRoom;
        private Label c_lblLocation;
        private TextBox c_txtLocation;
        private SetupRackEquipment c_setupRack;
        private SetupRackEquipmentContainer c_setupContainer;
        private RackControl c_rackControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the designer layout, the location menu opens a context menu with a rack choice and a
        /// room choice. The location box is read-only, so the location changes only through that
        /// menu or a scan.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmentLocationForm));
            this.c_mnuMain = new MainMenu();
            this.c_mnuLocation = new MenuItem();
            this.c_mnuOk = new MenuItem();
            this.c_contextLocation = new ContextMenuEx();
            this.c_mnuRack = new MenuItem();
            this.c_mnuRoom = new MenuItem();
            this.c_lblLocation = new Label();
            this.c_txtLocation = new TextBox();
            this.c_setupRack = new SetupRackEquipment();
            this.c_setupContainer = new SetupRackEquipmentContainer();
            this.c_rackControl = new RackControl();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuLocation);
            this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
            // 
            // c_mnuLocation
            // 
            resources.ApplyResources(this.c_mnuLocation, "c_mnuLocation");
            this.c_mnuLocation.Click += new EventHandler(this.c_mnuLocation_Click);
            // 
            // c_mnuOk
            // 
            resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
            this.c_mnuOk.Click += new EventHandler(this.c_mnuOk_Click);
            // 
            // c_contextLocation
            // 
            this.c_contextLocation.MenuItems.Add(this.c_mnuRack);
            this.c_contextLocation.MenuItems.Add(this.c_mnuRoom);
            // 
            // c_mnuRack
            // 
            resources.ApplyResources(this.c_mnuRack, "c_mnuRack");
            this.c_mnuRack.Click += new EventHandler(this.c_mnuRack_Click);
            // 
            // c_mnuRoom
            // 
            resources.ApplyResources(this.c_mnuRoom, "c_mnuRoom");
            this.c_mnuRoom.Click += new EventHandler(this.c_mnuRoom_Click);
            // 
            // c_lblLocation
            // 
            resources.ApplyResources(this.c_lblLocation, "c_lblLocation");
            this.c_lblLocation.Name = "c_lblLocation";
            // 
            // c_txtLocation
            // 
            resources.ApplyResources(this.c_txtLocation, "c_txtLocation");
            this.c_txtLocation.Name = "c_txtLocation";
            this.c_txtLocation.ReadOnly = true;
            this.c_txtLocation.TabStop = false;
            // 
            // c_setupRack
            // 
            resources.ApplyResources(this.c_setupRack, "c_setupRack");
            this.c_setupRack.Name = "c_setupRack";
            // 
            // c_setupContainer
            // 
            resources.ApplyResources(this.c_setupContainer, "c_setupContainer");
            this.c_setupContainer.Name = "c_setupContainer";
            // 
            // c_rackControl
            // 
            this.c_rackControl.ActivateItems = false;
            resources.ApplyResources(this.c_rackControl, "c_rackControl");
            this.c_rackControl.Name = "c_rackControl";
            this.c_rackControl.TabStop = false;
            // 
            // AddRackEquipmentLocationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_lblLocation);
            this.Controls.Add(this.c_txtLocation);
            this.Controls.Add(this.c_setupRack);
            this.Controls.Add(this.c_setupContainer);
            this.Controls.Add(this.c_rackControl);
            this.Menu = this.c_mnuMain;
            this.Name = "AddRackEquipmentLocationForm";
            this.Controls.SetChildIndex(this.c_rackControl, 0);
            this.Controls.SetChildIndex(this.c_setupContainer, 0);
            this.Controls.SetChildIndex(this.c_setupRack, 0);
            this.Controls.SetChildIndex(this.c_txtLocation, 0);
            this.Controls.SetChildIndex(this.c_lblLocation, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
