/*
 * Lets the user choose a blade enclosure on the current floor equipment and a free position in it
 * for a blade that is being added or moved. UpdateAll fills the enclosure list with containers
 * whose family matches the blade. Choosing an enclosure computes its free positions from a
 * bay-by-slot occupancy grid, fills the position list and raises events for the host. Selection
 * progress is tracked in m_SetupState, which drives control visibility and ValidateInput.
 * Subscriptions to the chosen enclosure and its blades call UpdateAll again whenever they change,
 * and OnClosed releases them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication.Asset.AddRackEquipment
{
    /// <summary>
    /// Host flow: call UpdateAll first so the record and floor equipment are stored, then
    /// ValidateInput, then AddBladeToContainer or MoveBladeToContainer depending on the record.
    /// </summary>
    public class SetupRackEquipmentContainer : UserControl
    {
        /// <summary>
        /// Progress of the two-step choice; controls beyond the enclosure list only appear once a
        /// container has been chosen.
        /// </summary>
        private enum SetupState
        {
            NothingSelected,
            ContainerSelected,
            PositionInContainerSelected,
        }

        #region Delegates

        public delegate void ShowBladeEnclosureRequestedEventHandler(RackEquipment rackEquipment);

        #endregion

        private System.ComponentModel.IContainer components;
        private Label c_lblRackEquipmentContainer;
        private BoxMenu c_boxRackMountPos;
        private Label c_lblPositionInContainer;
        private BoxMenu c_boxPositionInContainer;
        private Button c_btViewContainer;

        /// <summary>
        /// Starts at NothingSelected, the enum's default value, until an enclosure is chosen or
        /// UpdateAll resets it.
        /// </summary>
        private SetupState m_SetupState;

        private RackEquipment m_bladeEnclosure;
        /// <summary>
        /// The three single connections and m_bladeEventHandlers all target the currently chosen
        /// enclosure, so they are replaced together in ConnectEventHandlers.
        /// </summary>
        private Connection<RackEquipmentContainerItem> m_rackEquipmentContainerItemAddedConnection;
        private Connection<RackEquipmentContainerItem> m_rackEquipmentContainerItemRemovedConnection;
        private Connection<Equipment> m_rackEquipmentContainerUpdatedConnection;
        private BladePosition m_BladePosition;

        private FloorEquipment m_ParentFloorEquipment;
        private AddMoveRackEquipmentRecord m_EquipmentToAdd;

        public SetupRackEquipmentContainer()
        {
            InitializeComponent();

            c_lblRackEquipmentContainer.Text = Properties.Resources.StrBladeEnclosure;
            c_btViewContainer.Text = Properties.Resources.StrViewEnclosure;
            c_lblPositionInContainer.Text = Properties.Resources.StrPositionInBladeEnclosure;                

            // The state is still NothingSelected here, so only the enclosure label and list are
            // shown at startup.
            UpdateCtrlVisibility();
        }

        #region Designer generated code

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.c_lblRackEquipmentContainer = new System.Windows.Forms.Label();
            this.c_boxRackMountPos = new Mobile.Controls.BoxMenu();
            this.c_lblPositionInContainer = new System.Windows.Forms.Label();
            this.c_boxPositionInContainer = new Mobile.Controls.BoxMenu();
            this.c_btViewContainer = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // c_lblRackEquipmentContainer
            // 
            this.c_lblRackEquipmentContainer.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_lblRackEquipmentContainer.Location = new System.Drawing.Point(0, 2);
            this.c_lblRackEquipmentContainer.Name = "c_lblRackEquipmentContainer";
            this.c_lblRackEquipmentContainer.Size = new System.Drawing.Size(175, 16);
            this.c_lblRackEquipmentContainer.Text = "__Blade Enclosure";
            // 
            // c_boxRackMountPos
            // 
            this.c_boxRackMountPos.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_boxRackMountPos.Location = new System.Drawing.Point(0, 21);
            this.c_boxRackMountPos.Name = "c_boxRackMountPos";
            this.c_boxRackMountPos.SelectedIndex = -1;
            this.c_boxRackMountPos.SelectedItem = null;
            this.c_boxRackMountPos.Size = new System.Drawing.Size(175, 24);
            this.c_boxRackMountPos.TabIndex = 15;
            this.c_boxRackMountPos.TabStop = false;
            this.c_boxRackMountPos.SelectedIndexChanged += new System.EventHandler(this.c_boxRackMountPos_SelectedIndexChanged);
            // 
            // c_lblPositionInContainer
            // 
            this.c_lblPositionInContainer.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_lblPositionInContainer.Location = new System.Drawing.Point(0, 87);
            this.c_lblPositionInContainer.Name = "c_lblPositionInContainer";
            this.c_lblPositionInContainer.Size = new System.Drawing.Size(175, 16);
            this.c_lblPositionInContainer.Text = "__Position in Blade Enclosure";
            // 
            // c_boxPositionInContainer
            // 
            this.c_boxPositionInContainer.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c_boxPositionInContainer.Location = new System.Drawing.Point(0, 106);
            this.c_boxPositionInContainer.Name = "c_boxPositionInContainer";
            this.c_boxPositionInContainer.SelectedIndex = -1;
            this.c_boxPositionInContainer.SelectedItem = null;
            this.c_boxPositionInContainer.Size = new System.Drawing.Size(175, 24);
            this.c_boxPositionInContainer.TabIndex = 18;
            this.c_boxPositionInContainer.TabStop = false;
            this.c_boxPositionInContainer.SelectedIndexChanged += new System.EventHandler(this.c_boxPositionInContainer_SelectedIndexChanged);
            // 
            // c_btViewContainer
            // 
            this.c_btViewContainer.BackColor = System.Drawing.Color.Gainsboro;
            this.c_btViewContainer.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.c_btViewContainer.Location = new System.Drawing.Point(1, 50);
            this.c_btViewContainer.Name = "c_btViewContainer";
            this.c_btViewContainer.Size = new System.Drawing.Size(134, 25);
            this.c_btViewContainer.TabIndex = 21;
            this.c_btViewContainer.Text = "__View Enclosure";
            this.c_btViewContainer.Click += new System.EventHandler(this.c_btViewContainer_Click);
            // 
            // SetupRackEquipmentContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_btViewContainer);
            this.Controls.Add(this.c_boxPositionInContainer);
            this.Controls.Add(this.c_lblPositionInContainer);
            this.Controls.Add(this.c_lblRackEquipmentContainer);
            this.Controls.Add(this.c_boxRackMountPos);
            this.Name = "SetupRackEquipmentContainer";
            this.Size = new System.Drawing.Size(175, 150);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        /// <summary>
        /// ContainerSelected and PositionInContainerSelected show the same controls; only
        /// NothingSelected hides the position list and the view button.
        /// </summary>
        private void UpdateCtrlVisibility()
        {
            switch (m_SetupState)
            {
                case SetupState.NothingSelected:
                    c_boxRackMountPos.Visible = true;
                    c_lblRackEquipmentContainer.Visible = true;
                    c_lblPositionInContainer.Visible = false;
                    c_boxPositionInContainer.Visible = false;
                    c_btViewContainer.Visible = false;
                    break;
                case SetupState.ContainerSelected:
                    c_boxRackMountPos.Visible = true;
                    c_lblRackEquipmentContainer.Visible = true;
                    c_lblPositionInContainer.Visible = true;
                    c_boxPositionInContainer.Visible = true;
                    c_btViewContainer.Visible = true;
                    break;
                case SetupState.PositionInContainerSelected:
                    c_boxRackMountPos.Visible = true;
                    c_lblRackEquipmentContainer.Visible = true;
                    c_lblPositionInContainer.Visible = true;
                    c_boxPositionInContainer.Visible = true;
                    c_btViewContainer.Visible = true;
                    break;
            }
        }

        private void c_boxRackMountPos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns without action when the selection is cleared, as UpdateAll does by setting
            // the index to -1 before emptying the list.
            var boxItem = c_boxRackMountPos.SelectedItem as EquipmentContainerMenuItem;   
            if (boxItem == null)
            {
                return;
            }
            HandleEnclosureSelected(boxItem.EquipmentContainer);                    
        }

        /// <summary>
        /// Order matters: the position list is filled before visibility is updated and the events
        /// are raised, so listeners see a populated control.
        /// </summary>
        private void HandleEnclosureSelected(RackEquipment enclosure)
        {
            m_bladeEnclosure = enclosure;
            // May be raised to PositionInContainerSelected by the next call, which auto-selects
            // the first free position when one exists.
            m_SetupState = SetupState.ContainerSelected;            

            // The wait cursor is disposed at the end of the using block, so it covers only the
            // occupancy computation and list refill.
            using (new WaitCursor())
            {         
                UpdatePositionInContainer(enclosure);
           }

            ConnectEventHandlers(enclosure);

            UpdateCtrlVisibility();

            // Reports the enclosure's own rack placement, bottom U position, mount position and U
            // height, so the host can show where the blade will sit.
            MountPositionChanged(m_bladeEnclosure.BottomUPosition, m_bladeEnclosure.RackMountPosition, m_bladeEnclosure.UHeight);

            // Notify and update
            BladeEnclosureSelected(enclosure);
        }

        /// <summary>
        /// Initialized with an empty delegate so raising it needs no null check when nobody
        /// subscribes.
        /// </summary>
        public event Action<RackEquipment> BladeEnclosureSelected = delegate {};

        /// <summary>
        /// Each previous connection is disposed before a new one replaces it, so switching
        /// enclosures leaves no handlers attached to the earlier one.
        /// </summary>
        private void ConnectEventHandlers(RackEquipment enclosure)
        {
            if (m_rackEquipmentContainerItemAddedConnection != null)
            {
                m_rackEquipmentContainerItemAddedConnection.Dispose();
            }
            m_rackEquipmentContainerItemAddedConnection = enclosure.OnAddedToRackEquipmentContainer.Connect(HandleBladeInEnclosureChanged);

            if (m_rackEquipmentContainerItemRemovedConnection != null)
            {
                m_rackEquipmentContainerItemRemovedConnection.Dispose();
            }
            m_rackEquipmentContainerItemRemovedConnection = enclosure.OnRemovedFromRackEquipmentContainer.Connect(HandleBladeInEnclosureChanged);

            if (m_rackEquipmentContainerUpdatedConnection != null)
            {
                m_rackEquipmentContainerUpdatedConnection.Dispose();
            }
            m_rackEquipmentContainerUpdatedConnection = enclosure.OnUpdated.Connect(HandleEnclosureUpdated);

            // Blade subscriptions are rebuilt from the enclosure's current blades, one connection
            // per blade.
            foreach (var connection in m_bladeEventHandlers)
            {
                connection.Dispose();
            }
            m_bladeEventHandlers.Clear();
            var blades =      
             enclosure.GetRackEquipmentContainerItems(
                null
              );
            foreach (var blade in blades)
            {
                m_bladeEventHandlers.Add(blade.OnUpdated.Connect(HandleBladeUpdated));
            }

        }

        /// <summary>
        /// Holds one connection per blade in the chosen enclosure, rebuilt on each enclosure
        /// selection.
        /// </summary>
        private List<Connection<Equipment>> m_bladeEventHandlers = new List<Connection<Equipment>>();

        /// <summary>
        /// Must be called by the host when the form closes so the model's signals stop calling into
        /// this control.
        /// </summary>
        public void OnClosed(EventArgs e)
        {
            DisconnectEventHandlers();
        }

        private void DisconnectEventHandlers()
        {
            if (m_rackEquipmentContainerItemAddedConnection != null)
            {
                m_rackEquipmentContainerItemAddedConnection.Dispose();
            }
            if (m_rackEquipmentContainerUpdatedConnection != null)
            {
                m_rackEquipmentContainerUpdatedConnection.Dispose();
            }
            if (m_rackEquipmentContainerItemRemovedConnection != null)
            {
                m_rackEquipmentContainerItemRemovedConnection.Dispose();
            }

            foreach (var connection in m_bladeEventHandlers)
            {
                connection.Dispose();
            }

        }

        /// <summary>
        /// All three change handlers ignore their argument and rebuild the enclosure list from the
        /// stored record, which also returns the state to NothingSelected.
        /// </summary>
        private void HandleEnclosureUpdated(Equipment equipment)
        {
            UpdateAll(m_EquipmentToAdd, m_ParentFloorEquipment);
        }

        private void HandleBladeUpdated(Equipment equipment)
        {
            UpdateAll(m_EquipmentToAdd, m_ParentFloorEquipment);
        }

        private void HandleBladeInEnclosureChanged(RackEquipmentContainerItem blade)
        {
            UpdateAll(m_EquipmentToAdd, m_ParentFloorEquipment);
        }

        /// <summary>
        /// Fills the position list with the free positions and, when at least one exists, selects
        /// the first and calls its handler directly so m_BladePosition and the state follow the
        /// selection.
        /// </summary>
        private void UpdatePositionInContainer(RackEquipment equipmentContainer)
        {
            var availablePositions = GetAvailableBladePositions(equipmentContainer);
            c_boxPositionInContainer.Items.Clear();

            foreach (BladePosition blade in availablePositions)
            {
                // Get number of positions in each slot
                int sum = equipmentContainer.BayCount * ((blade.Slot == RackEquipmentContainerItemSlot.UpperSlot) ? 0 : 1);                
                // Numbers run upper slot first, then lower: in an 8-bay enclosure an upper
                // position with Bay 2 shows as 3, a lower one with Bay 2 shows as 11.
                int offset = (sum + (blade.Bay + 1));
                String text = offset.ToString();

                c_boxPositionInContainer.Items.Add(new BladeEnclosurePositionMenuItem(text, blade));
            }

            // With no free position the user is told and the position list stays empty with no
            // selection, so the state remains ContainerSelected.
            if (availablePositions.Count == 0)
            {
                MessageBox.Show(Properties.Resources.StrNoSpaceForBladeInEnclosure);
                c_boxPositionInContainer.SelectedIndex = -1;
            }
            else
            {
                c_boxPositionInContainer.SelectedIndex = 0;
                c_boxPositionInContainer_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Builds a BayCount-by-2 grid, column 0 for the upper slot and column 1 for the lower,
        /// marks what existing blades occupy, then tests every bay and slot for the blade being
        /// placed.
        /// </summary>
        private List<BladePosition> GetAvailableBladePositions(RackEquipment equipment)
        {
            List<BladePosition> retVal = new List<BladePosition>();
            BladeHeight bladeHeightToAdd = 0;
            BladeWidth bladeWidthToAdd = 0;            
            GetBladeHeightAndWidth(ref bladeHeightToAdd, ref bladeWidthToAdd);

            // A zero height or width means the record gave no usable blade, for example a moved
            // item that is not a container item, so no position is offered.
            if (bladeHeightToAdd == 0 || bladeWidthToAdd == 0)
            {
                return retVal;
            }

            // array representing false = free or true = taken
            var bladePositionsTaken = new bool[equipment.BayCount, 2];

            IList<RackEquipmentContainerItem> bladesInEnclosure = equipment.GetRackEquipmentContainerItems(null);
            foreach (RackEquipmentContainerItem blade in bladesInEnclosure)
            {
                // BayPositionNumber is 1-based, so a blade at position 3 with width 2 marks grid
                // rows 2 and 3.
                for (int x = blade.BayPositionNumber - 1; x < blade.BayPositionNumber - 1 + blade.BladeWidth.AsInt(); x++)
                {
                    if (blade.BladeHeight == BladeHeight.Full)
                    {
                        bladePositionsTaken[x, 0] = true;
                        bladePositionsTaken[x, 1] = true;
                    }
                    else if (blade.BladeHeight == BladeHeight.Half)
                    {
                        if (blade.Slot == RackEquipmentContainerItemSlot.UpperSlot)
                        {
                            bladePositionsTaken[x, 0] = true;
                        }
                        else if (blade.Slot == RackEquipmentContainerItemSlot.LowerSlot)
                        {
                            bladePositionsTaken[x, 1] = true;
                        }
                        
                    }
                }
            }            

            for (int x = 0; x < equipment.BayCount; x++)
            {
                for (int y = 0; y < 2; y++)
                {
                    // Each bay and slot is tested as a start point; a wide blade must fit in
                    // consecutive bays from there.
                    if (IsBladePositionAvailable(bladePositionsTaken, x, y, bladeWidthToAdd.AsInt(), bladeHeightToAdd.AsInt(), equipment.BayCount))
                    {
                        retVal.Add(new BladePosition(x, (y==0)?RackEquipmentContainerItemSlot.UpperSlot:RackEquipmentContainerItemSlot.LowerSlot, equipment.BayCount));
                    }
                }
            }

            // Sorting relies on BladePosition's own comparison, which sets the order shown in the
            // list.
            retVal.Sort();

            return retVal;
        }

        /// <summary>
        /// Leaves both values unchanged (zero as passed by the caller) when the record is neither
        /// moving nor adding, or when the object is not a blade of the expected type.
        /// </summary>
        private void GetBladeHeightAndWidth(ref BladeHeight bladeHeight, ref BladeWidth bladeWidth)
        {
            if (m_EquipmentToAdd.IsMoving)
            {
                RackEquipmentContainerItem blade = m_EquipmentToAdd.EquipmentToMove as RackEquipmentContainerItem;
                if (blade != null)
                {
                    bladeHeight = blade.BladeHeight;
                    bladeWidth = blade.BladeWidth;
                }
            }
            else if (m_EquipmentToAdd.IsAdding)
            {
                var catalogItem = m_EquipmentToAdd.CatalogItemToAdd as CatalogItemBlade;
                if (catalogItem != null)
                {
                    bladeWidth = catalogItem.Width;
                    bladeHeight = catalogItem.Height;
                }
            }
        }

        /// <summary>
        /// Checks every bay the blade would span; for example in an 8-bay enclosure a width-2 blade
        /// starting at bay 7 reaches index 8 and fails the range test.
        /// </summary>
        private bool IsBladePositionAvailable(bool[,] bladePositionsTaken, int bayPos, int slotPos, 
            int bladeWidth, int bladeHeight, int bayCount)
        {
            for (int x = bayPos; x < bayPos + bladeWidth; x++)
            {
                if (x > bayCount - 1)
                {
                    return false;    
                }

                if (bladePositionsTaken[x, slotPos])
                {
                    return false;
                }

                // A height value above 1 needs both slots, so it may only start in the upper slot
                // and the lower slot in each spanned bay must also be free.
                if (bladeHeight > 1)
                {
                    if (slotPos == 1 || bladePositionsTaken[x, 1])
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Stores the record and floor equipment that the later steps and the change handlers
        /// reuse, then rebuilds the enclosure list from scratch.
        /// </summary>
        public void UpdateAll(AddMoveRackEquipmentRecord equipmentToAdd, FloorEquipment parentFloorEquipment)
        {
            m_EquipmentToAdd = equipmentToAdd;
            m_ParentFloorEquipment = parentFloorEquipment;

            // Clearing the selection before the items raises the change event with no item, which
            // the enclosure handler ignores.
            c_boxRackMountPos.SelectedIndex = -1;
            c_boxRackMountPos.Items.Clear();

            // With no floor equipment the list stays empty and the method returns before the state
            // is reset.
            if (parentFloorEquipment == null)
            {
                return;
            }
            
            // The family comes from the catalog item when adding and from the blade being moved
            // otherwise; it stays string.Empty when the relevant cast fails.
            var family = string.Empty;
            if (equipmentToAdd.IsAdding)
            {
                var item = equipmentToAdd.CatalogItemToAdd as CatalogItemBlade;
                if (item != null)
                {
                    family = item.Family;
                }
            }
            else
            {
                var blade = equipmentToAdd.EquipmentToMove as RackEquipmentContainerItem;
                if (blade != null)
                {
                    family = blade.BladeFamily;
                }
            }

            foreach (RackEquipment equipment in parentFloorEquipment.GetRackEquipment(null))
            {
                // Compare family of blade to family of enclosure. 
                if (equipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer && equipment.Family == family)
                {
                    // Only enclosures in the Existing or New stage are offered.
                    if (equipment.Stage == EquipmentStage.Existing || equipment.Stage == EquipmentStage.New)
                    {
                        var item = new EquipmentContainerMenuItem(equipment);
                        c_boxRackMountPos.Items.Add(item);
                    }
                }
            }

            m_SetupState = SetupState.NothingSelected;
            UpdateCtrlVisibility();
        }
       
        /// <summary>
        /// Menu entry that shows an enclosure's display name and keeps the enclosure for the
        /// selection handler.
        /// </summary>
        private class EquipmentContainerMenuItem : MenuItem
        {
            public EquipmentContainerMenuItem(RackEquipment equipmentContainer)
            {
                m_equipmentContainer = equipmentContainer;
                Text = m_equipmentContainer.DisplayName;
            }

            private RackEquipment m_equipmentContainer;
            public RackEquipment EquipmentContainer
            {
                get { return m_equipmentContainer; }
            }
        }

        /// <summary>
        /// Raised by the view button with the chosen enclosure; it is initialized empty like the
        /// other events.
        /// </summary>
        public event ShowBladeEnclosureRequestedEventHandler ShowBladeEnclosureRequested = delegate {};

        private void c_btViewContainer_Click(object sender, EventArgs e)
        {        
            ShowBladeEnclosureRequested(m_bladeEnclosure);   
        }

        /// <summary>
        /// Menu entry pairing the numbered label built in UpdatePositionInContainer with its
        /// BladePosition.
        /// </summary>
        private class BladeEnclosurePositionMenuItem : MenuItem
        {
            public BladePosition Position { get; private set; }            

            public BladeEnclosurePositionMenuItem(string txt, BladePosition position)
            {
                Position = position;
                Text = txt;
            }
        }

        /// <summary>
        /// Shows a message naming the missing step and returns false until both an enclosure and a
        /// position are chosen.
        /// </summary>
        public bool ValidateInput()
        {
            switch(m_SetupState) 
            {
                case SetupState.NothingSelected:
                    MessageBox.Show(Properties.Resources.StrSelectRackContainer, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false;
                case SetupState.ContainerSelected:
                    MessageBox.Show(Properties.Resources.StrSelectRackContainerPosition , Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return false; 
                case SetupState.PositionInContainerSelected:
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Also called directly with null arguments from UpdatePositionInContainer after it sets
        /// the first index.
        /// </summary>
        private void c_boxPositionInContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_BladePosition = ((BladeEnclosurePositionMenuItem) c_boxPositionInContainer.SelectedItem).Position;
            m_SetupState = SetupState.PositionInContainerSelected;
        }

        /// <summary>
        /// Places the catalog item at the chosen position; expects a passing ValidateInput, since
        /// the enclosure and position fields are only set by the selection steps.
        /// </summary>
        public RackEquipmentContainerItem AddBladeToContainer()
        {
            return m_bladeEnclosure.AddRackEquipmentContainerItem(m_EquipmentToAdd.CatalogItemToAdd, m_BladePosition);                   
        }

        public event SetupRackEquipment.MountPositionChangedEventHandler MountPositionChanged = delegate{};

        /// <summary>
        /// Moves the existing item to the chosen position in the chosen enclosure, with the same
        /// precondition as AddBladeToContainer.
        /// </summary>
        public void MoveBladeToContainer()
        {
            m_bladeEnclosure.MoveRackEquipmentContainerItem(m_EquipmentToAdd.EquipmentToMove,
                    m_BladePosition);
        }

        /// <summary>
        /// Selects the list entry whose enclosure has the same Identifier as the given one; a null
        /// argument matches nothing.
        /// </summary>
        public void SetSelectedEnclosure(RackEquipment equipment)
        {
            foreach(MenuItem item in c_boxRackMountPos.Items)
            {
                EquipmentContainerMenuItem enclosureItem = item as EquipmentContainerMenuItem;
                if (enclosureItem != null && equipment != null && enclosureItem.EquipmentContainer.Identifier == equipment.Identifier)
                {
                    c_boxRackMountPos.SelectedItem = item;
                }
            }

            // Runs the full selection sequence explicitly once an entry is selected, rather than
            // waiting on the list's change event.
            if (c_boxRackMountPos.SelectedIndex != -1)
            {
                HandleEnclosureSelected(equipment);
            }
        }
    }
}
