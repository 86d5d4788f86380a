/*
 * Fills two box menus for rack equipment placed into a rack: a mount position, and then a U
 * position. The equipment comes from the record, either as the RackEquipment being moved or as the
 * catalog item being added. UpdateAll must run before the other public methods, because it sets
 * the record, the rack and the U height they read. Changing the mount position recomputes the U
 * choices, which are shown only for Front, from the rack's free positions; adding or removing rack
 * equipment in the rack triggers the same recompute. Each such pass ends by raising
 * MountPositionChanged. Connections to the rack's events are replaced on each UpdateAll and
 * disposed in OnClosed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication.Asset.AddRackEquipment
{
    /// <summary>
    /// Picks the mount position and U position of rack equipment being added to or moved into a rack.
    /// </summary>
    public class SetupRackEquipment : UserControl
    {
        #region Delegates

        /// <summary>
        /// The bottomUPosition argument is 0 when the mount position is not Front or no U position
        /// is selected.
        /// </summary>
        public delegate void MountPositionChangedEventHandler(int bottomUPosition, RackMountPosition rackMountPosition, int uHeight);

        #endregion

        private System.ComponentModel.IContainer components;
        private Label c_lblMountPosition;
        private BoxMenu c_boxMountPosition;
        private Label c_lblUPosition;
        private BoxMenu c_boxUPosition;

        private AddMoveRackEquipmentRecord m_record;
        private FloorEquipment m_floorEquipment;
        /// <summary>
        /// Height in U of the equipment, taken from the moved equipment or from the catalog item.
        /// </summary>
        private int m_uHeight;
        /// <summary>
        /// True only while Front is the selected mount position; it controls both whether the U
        /// choices are visible and what SelectedUPosition returns.
        /// </summary>
        private bool m_uMounted;
        private Connection<RackEquipment> m_rackEquipmentAddedConnection;
        private Connection<RackEquipment> m_rackEquipmentRemovedConnection;

        public SetupRackEquipment()
        {
            InitializeComponent();

            c_lblMountPosition.Text = Properties.Resources.StrMountPosition;
            c_lblUPosition.Text = Properties.Resources.StrUPosition;
        }

        /// <summary>
        /// The empty default delegate lets the event be raised without a null check.
        /// </summary>
        public event MountPositionChangedEventHandler MountPositionChanged = delegate {};

        /// <summary>
        /// Fills the choices for the equipment of the record in the given rack.
        /// </summary>
        public void UpdateAll(AddMoveRackEquipmentRecord record, FloorEquipment floorEquipment)
        {
            m_record = record;
            // Drops the previous rack's connections before the new rack is stored.
            DisconnectEventHandlers();
            m_floorEquipment = floorEquipment;

            IList<RackMountPosition> positions;
            // When adding, Front is preferred if the catalog item offers it.
            RackMountPosition current = RackMountPosition.Front;
            var rackEquipment = record.EquipmentToMove as RackEquipment;
            if (rackEquipment != null)
            {
                positions = rackEquipment.AvailableRackMountPositions;
                m_uHeight = rackEquipment.UHeight;
                current = rackEquipment.RackMountPosition;
            }
            else
            {
                // Adding requires a CatalogItemRackEquipment; a catalog item of another type
                // throws InvalidCastException here.
                var catalogItem = (CatalogItemRackEquipment)record.CatalogItemToAdd;
                positions = catalogItem.AvailableRackMountPositions;
                m_uHeight = catalogItem.UHeight;
            }

            c_boxMountPosition.SelectedItem = null;
            c_boxMountPosition.Items.Clear();
            foreach (RackMountPosition position in positions)
            {
                var item = new MountPositionMenuItem(position);
                c_boxMountPosition.Items.Add(item);
                // The first item is selected, then replaced by the item that matches current. For
                // example, with [Rear, Front] and current Front, Rear is selected and then Front.
                if (position == current || c_boxMountPosition.SelectedItem == null)
                {
                    c_boxMountPosition.SelectedItem = item;
                }
            }

            // Without a rack no connections are made.
            if (floorEquipment != null)
            {
                m_rackEquipmentAddedConnection = floorEquipment.OnRackEquipmentAdded.Connect(HandleRackEquipmentChanged);
                m_rackEquipmentRemovedConnection = floorEquipment.OnRackEquipmentRemoved.Connect(HandleRackEquipmentChanged);
            }
            // Builds the U choices and raises MountPositionChanged for the new selection.
            c_boxMountPosition_SelectedIndexChanged(null, null);
        }

        public bool ValidateInput()
        {
            if (c_boxMountPosition.SelectedItem == null)
            {
                MessageBox.Show(Properties.Resources.StrSelectMountPosition, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            // Front-mounted equipment with no U position selected means the free-position search
            // found nothing.
            if (m_uMounted && c_boxUPosition.SelectedItem == null)
            {
                MessageBox.Show(Properties.Resources.StrNoSpaceInRack, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        public RackEquipment AddRackEquipment()
        {
            // For equipment that is not front-mounted, the U position passed is 0.
            return m_floorEquipment.AddRackEquipment(m_record.CatalogItemToAdd, SelectedMountPosition, SelectedUPosition);
        }

        public void MoveRackEquipment()
        {
            m_record.EquipmentToMove.MoveEquipment(m_floorEquipment, SelectedMountPosition, SelectedUPosition);
        }

        public void OnClosed(EventArgs e)
        {
            DisconnectEventHandlers();
        }

        private RackMountPosition SelectedMountPosition
        {
            get { return ((MountPositionMenuItem)c_boxMountPosition.SelectedItem).MountPosition; }
        }

        private int SelectedUPosition
        {
            // Returns 0 unless the equipment is U-mounted and a U item is selected; the Tag holds
            // the int stored when the list was filled.
            get { return m_uMounted && c_boxUPosition.SelectedItem != null ? (int)c_boxUPosition.SelectedItem.Tag : 0; }
        }

        private void DisconnectEventHandlers()
        {
            if (m_rackEquipmentAddedConnection != null)
            {
                m_rackEquipmentAddedConnection.Dispose();
            }
            if (m_rackEquipmentRemovedConnection != null)
            {
                m_rackEquipmentRemovedConnection.Dispose();
            }
        }

        private void HandleRackEquipmentChanged(RackEquipment rackEquipment)
        {
            c_boxMountPosition_SelectedIndexChanged(null, null);
        }

        private void c_boxMountPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Read before m_uMounted is recomputed, so a refresh keeps the user's U choice. For
            // example, if U-12 is selected and other equipment is added to the rack, U-12 is
            // reselected if it is still free; otherwise the first free position is chosen.
            int previous = SelectedUPosition;
            m_uMounted = c_boxMountPosition.SelectedItem != null && SelectedMountPosition == RackMountPosition.Front;
            c_lblUPosition.Visible = m_uMounted;
            c_boxUPosition.Visible = m_uMounted;

            if (m_uMounted)
            {
                var rackEquipment = m_record.EquipmentToMove as RackEquipment;
                if (previous == 0 && rackEquipment != null)
                {
                    // On the first pass for a move, the equipment's current bottom U is preferred.
                    previous = rackEquipment.BottomUPosition;
                }

                ICollection<int> uPositions;
                using (new WaitCursor())
                {
                    // A move also passes the equipment's Identifier; an add passes only the
                    // height.
                    uPositions = (rackEquipment != null)
                        ? m_floorEquipment.FindAvailableUPositions(rackEquipment.Identifier, m_uHeight)
                        : m_floorEquipment.FindAvailableUPositions(m_uHeight);
                }

                c_boxUPosition.SelectedItem = null;
                c_boxUPosition.Items.Clear();
                foreach (int uPosition in uPositions)
                {
                    var item = new MenuItem();
                    item.Text = "U-" + uPosition.ToString(CultureInfo.CurrentCulture);
                    item.Tag = uPosition;
                    c_boxUPosition.Items.Add(item);
                    // Uses the same rule as the mount positions: the first item is selected, then
                    // the item that matches previous.
                    if (uPosition == previous || c_boxUPosition.SelectedItem == null)
                    {
                        c_boxUPosition.SelectedItem = item;
                    }
                }
            }

            // Raised even when not U-mounted, so the highlight then reports bottom U 0.
            c_boxUPosition_SelectedIndexChanged(null, null);
        }

        private void c_boxUPosition_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No event is raised until a mount position is selected.
            if (c_boxMountPosition.SelectedItem != null)
            {
                MountPositionChanged(SelectedUPosition, SelectedMountPosition, m_uHeight);
            }
        }

        /// <summary>
        /// Menu item that carries its RackMountPosition, read back by SelectedMountPosition.
        /// </summary>
        private class MountPositionMenuItem : MenuItem
        {
            public MountPositionMenuItem(RackMountPosition mountPosition)
            {
                MountPosition = mountPosition;
                Text = UIHelpers.RackMountPositionToString(mountPosition);
            }

            public RackMountPosition MountPosition { get; private set; }
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks each label above its box; both boxes' selection changes are wired to the handlers
        /// above.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_lblMountPosition = new Label();
            this.c_boxMountPosition = new BoxMenu();
            this.c_lblUPosition = new Label();
            this.c_boxUPosition = new BoxMenu();
            this.SuspendLayout();
            // 
            // c_lblMountPosition
            // 
            this.c_lblMountPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.c_lblMountPosition.Location = new System.Drawing.Point(0, 2);
            this.c_lblMountPosition.Name = "c_lblMountPosition";
            this.c_lblMountPosition.Size = new System.Drawing.Size(175, 16);
            // 
            // c_boxMountPosition
            // 
            this.c_boxMountPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.c_boxMountPosition.Location = new System.Drawing.Point(0, 21);
            this.c_boxMountPosition.Name = "c_boxMountPosition";
            this.c_boxMountPosition.Size = new System.Drawing.Size(175, 24);
            this.c_boxMountPosition.TabStop = false;
            this.c_boxMountPosition.SelectedIndexChanged += new EventHandler(this.c_boxMountPosition_SelectedIndexChanged);
            // 
            // c_lblUPosition
            // 
            this.c_lblUPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.c_lblUPosition.Location = new System.Drawing.Point(0, 50);
            this.c_lblUPosition.Name = "c_lblUPosition";
            this.c_lblUPosition.Size = new System.Drawing.Size(175, 16);
            // 
            // c_boxUPosition
            // 
            this.c_boxUPosition.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.c_boxUPosition.Location = new System.Drawing.Point(0, 69);
            this.c_boxUPosition.Name = "c_boxUPosition";
            this.c_boxUPosition.Size = new System.Drawing.Size(175, 24);
            this.c_boxUPosition.TabStop = false;
            this.c_boxUPosition.SelectedIndexChanged += new EventHandler(this.c_boxUPosition_SelectedIndexChanged);
            // 
            // SetupRackEquipment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_boxUPosition);
            this.Controls.Add(this.c_lblUPosition);
            this.Controls.Add(this.c_boxMountPosition);
            this.Controls.Add(this.c_lblMountPosition);
            this.Name = "SetupRackEquipment";
            this.Size = new System.Drawing.Size(175, 100);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
