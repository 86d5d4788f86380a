/*
 * Shows and edits how one rack equipment draws power, namely its redundancy level and which phase
 * it uses on each power distributor of its parent floor equipment. The constructor subscribes to
 * model events and builds the list. Any later change to the equipment, its parent, its cables or a
 * listed distributor rebuilds the whole list through UpdatePowerList. Phase choices from the
 * context menu are only pending values on the list items. They reach the model in c_mnuOk_Click,
 * and a rebuild before that resets them to the cables' current phases. OnClosed disposes every
 * event connection, including those held by list items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Controls;
using System.Globalization;

namespace DALDARA.Mobile.MainApplication
{
    public partial class PowerConsumerForm : BaseForm
    {
        /// <summary>
        /// Equipment being edited. It is never null here, because the constructor dereferences it
        /// at once.
        /// </summary>
        private RackEquipment m_rackEquipment;
        /// <summary>
        /// Floor equipment whose power distributors fill the list. It may be null, and the
        /// add/remove handlers replace or clear it.
        /// </summary>
        private FloorEquipment m_parentFloorEquipment;
        /// <summary>
        /// Each connection is kept so OnClosed can dispose it. The two parent-list connections are
        /// torn down and re-created whenever the parent changes.
        /// </summary>
        private Connection<Equipment> m_rackEquipmentUpdatedConnection;
        private Connection<FloorEquipment> m_rackEquipmentAddedToFloorEquipmentConnection;
        private Connection<FloorEquipment> m_rackEquipmentRemovedFromFloorEquipmentConnection;
        private Connection<Room> m_rackEquipmentAddedToRoomConnection;
        private Connection<PowerCable> m_rackEquipmentConnectedToPowerCableConnection;
        private Connection<PowerCable> m_rackEquipmentDisconnectedFromPowerCableConnection;
        private Connection<RackEquipment> m_rackEquipmentAddedToParentFloorEquipmentConnection;
        private Connection<RackEquipment> m_rackEquipmentRemovedFromParentFloorEquipmentConnection;

        /// <summary>
        /// Passed to each list item as UpdatePowerList, so an update of a distributor or cable
        /// rebuilds the entire list.
        /// </summary>
        private delegate void PowerUpdateCallback();

        /// <summary>
        /// One row takes one of three forms: a distributor with its matching cable, a distributor
        /// with no cable, or a cable whose distributor was not found under the parent. The last
        /// form shows a red "unknown" header.
        /// </summary>
        private class PowerSelectionListItem : SelectionListItem, IDisposable
        {
            private RackEquipment m_powerDistributor = null;
            private PowerCable m_powerCable = null;

            private PowerUpdateCallback m_powerUpdateCallback = null;
            private Connection<Equipment> m_powerDistributorUpdatedConnection = null;
            private Connection<PowerCable> m_powerCableUpdatedConnection = null;
            /// <summary>
            /// Pending phase choice. It starts as the cable's current phase, or None without a
            /// cable, and is compared with OriginalPowerPhase on OK.
            /// </summary>
            private PowerPhase m_newPowerPhase;

            public PowerSelectionListItem(RackEquipment powerDistributor, PowerCable powerCable, PowerUpdateCallback powerUpdateCallback)
            {
                m_powerDistributor = powerDistributor;
                m_powerCable = powerCable;
                m_powerUpdateCallback = powerUpdateCallback;

                // Only one subscription is made. When a distributor is present, updates to its
                // cable are not watched here; they come through the form's connect/disconnect
                // events instead.
                if (m_powerDistributor != null)
                {
                    this.Header = m_powerDistributor.DisplayName;
                    m_powerDistributorUpdatedConnection = m_powerDistributor.OnUpdated.Connect(HandlePowerDistributorUpdated);
                }
                else if (m_powerCable != null)
                {
                    this.Header = Properties.Resources.StrUnknown;
                    this.TextColor = Color.Red;
                    m_powerCableUpdatedConnection = m_powerCable.OnUpdated.Connect(HandlePowerCableUpdated);
                }

                // The footer shows "not connected" for None, otherwise StrPhaseFormat filled with
                // the enum name, for example "L1_L2".
                m_newPowerPhase = m_powerCable != null
                    ? m_powerCable.PowerPhase
                    : PowerPhase.None;
                this.Footer = m_newPowerPhase == PowerPhase.None
                    ? Properties.Resources.StrNotConnected
                    : string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrPhaseFormat, m_newPowerPhase.ToString());
            }

            public RackEquipment PowerDistributor
            {
                get { return m_powerDistributor; }
            }

            public PowerCable PowerCable
            {
                get { return m_powerCable; }
            }

            /// <summary>
            /// Read live from the cable rather than stored, so it reflects the model at the moment
            /// OK is pressed.
            /// </summary>
            public PowerPhase OriginalPowerPhase
            {
                get { return m_powerCable == null ? PowerPhase.None : m_powerCable.PowerPhase; }
            }

            public PowerPhase NewPowerPhase
            {
                get
                {
                    return m_newPowerPhase;
                }
                // Refreshes the footer so the row shows the pending choice before anything is
                // saved.
                set
                {
                    m_newPowerPhase = value;
                    this.Footer = m_newPowerPhase == PowerPhase.None
                        ? Properties.Resources.StrNotConnected
                        : string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrPhaseFormat, m_newPowerPhase.ToString());
                }
            }

            /// <summary>
            /// Must run before an item is dropped from the list. Otherwise its subscriptions would
            /// keep calling UpdatePowerList on a stale item.
            /// </summary>
            public void Dispose()
            {
                if (m_powerDistributorUpdatedConnection != null)
                    m_powerDistributorUpdatedConnection.Dispose();
                if (m_powerCableUpdatedConnection != null)
                    m_powerCableUpdatedConnection.Dispose();
            }

            /// <summary>
            /// Both handlers ignore their argument and rebuild the whole list through the form's
            /// callback.
            /// </summary>
            private void HandlePowerDistributorUpdated(Equipment rackEquipment)
            {
                m_powerUpdateCallback();
            }
            
            private void HandlePowerCableUpdated(PowerCable powerCable)
            {
                m_powerUpdateCallback();
            }
        }

        /// <summary>
        /// A single cached instance per redundancy value. HandleRackEquipmentUpdated can therefore
        /// set SelectedItem to the very object that was added to the box. The cache is static, so
        /// all forms share these menu items.
        /// </summary>
        private class PowerRedundancyMenuItem : MenuItem
        {
            private static Dictionary<PowerRedundancy, PowerRedundancyMenuItem> s_powerRedundancyDictionary;
            private PowerRedundancy m_powerRedundancy;

            /// <summary>
            /// The cache is filled lazily on first use with all five values. A value outside these
            /// would throw KeyNotFoundException from the indexer.
            /// </summary>
            public static PowerRedundancyMenuItem GetInstance(PowerRedundancy powerRedundancy)
            {
                if (s_powerRedundancyDictionary == null)
                {
                    s_powerRedundancyDictionary = new Dictionary<PowerRedundancy,PowerRedundancyMenuItem>();

                    s_powerRedundancyDictionary.Add(PowerRedundancy.None, new PowerRedundancyMenuItem(PowerRedundancy.None));
                    s_powerRedundancyDictionary.Add(PowerRedundancy.N, new PowerRedundancyMenuItem(PowerRedundancy.N));
                    s_powerRedundancyDictionary.Add(PowerRedundancy.NPlusOne, new PowerRedundancyMenuItem(PowerRedundancy.NPlusOne));
                    s_powerRedundancyDictionary.Add(PowerRedundancy.TwoN, new PowerRedundancyMenuItem(PowerRedundancy.TwoN));
                    s_powerRedundancyDictionary.Add(PowerRedundancy.TwoNPlusOne, new PowerRedundancyMenuItem(PowerRedundancy.TwoNPlusOne));
                }
                return s_powerRedundancyDictionary[powerRedundancy];
            }

            private PowerRedundancyMenuItem(PowerRedundancy powerRedundancy)
            {
                m_powerRedundancy = powerRedundancy;
                this.Text = PowerRedundancyToString(powerRedundancy);
            }

            public PowerRedundancy PowerRedundancy
            {
                get { return m_powerRedundancy; }
            }

            /// <summary>
            /// None falls to the default case and gets an empty caption.
            /// </summary>
            private static string PowerRedundancyToString(PowerRedundancy powerRedundancy)
            {
                switch (powerRedundancy)
                {
                    case PowerRedundancy.N: return "N";
                    case PowerRedundancy.NPlusOne: return "N+1";
                    case PowerRedundancy.TwoN: return "2N";
                    case PowerRedundancy.TwoNPlusOne: return "2N+1";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// InitializeComponent must run first, since every later step uses the controls. The
        /// redundancy items must be added before HandleRackEquipmentUpdated selects one of them.
        /// None is not offered as a choice.
        /// </summary>
        public PowerConsumerForm(RackEquipment rackEquipment, FloorEquipment parentFloorEquipment)
        {
            InitializeComponent();

            m_rackEquipment = rackEquipment;
            m_parentFloorEquipment = parentFloorEquipment;

            c_boxPowerRedundancy.Items.Add(PowerRedundancyMenuItem.GetInstance(PowerRedundancy.N));
            c_boxPowerRedundancy.Items.Add(PowerRedundancyMenuItem.GetInstance(PowerRedundancy.NPlusOne));
            c_boxPowerRedundancy.Items.Add(PowerRedundancyMenuItem.GetInstance(PowerRedundancy.TwoN));
            c_boxPowerRedundancy.Items.Add(PowerRedundancyMenuItem.GetInstance(PowerRedundancy.TwoNPlusOne));

            m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect(HandleRackEquipmentUpdated);
            m_rackEquipmentAddedToFloorEquipmentConnection = m_rackEquipment.OnAddedToFloorEquipment.Connect(HandleEquipmentAddedToRack);
            m_rackEquipmentRemovedFromFloorEquipmentConnection = m_rackEquipment.OnRemovedFromFloorEquipment.Connect(HandleEquipmentRemovedFromRack);
            m_rackEquipmentAddedToRoomConnection = m_rackEquipment.OnAddedToRoom.Connect(HandleEquipmentAddedToRoom);
            m_rackEquipmentConnectedToPowerCableConnection = m_rackEquipment.OnConnectedToPowerCable.Connect(HandleEquipmentPowerConnectionChanged);
            m_rackEquipmentDisconnectedFromPowerCableConnection = m_rackEquipment.OnDisconnectedFromPowerCable.Connect(HandleEquipmentPowerConnectionChanged);
            // Without a parent there are no distributors to watch, and the list can only show
            // cables as unknown rows.
            if (m_parentFloorEquipment != null)
            {
                m_rackEquipmentAddedToParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentAdded.Connect(HandleParentRackEquipmentListChanged);
                m_rackEquipmentRemovedFromParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentRemoved.Connect(HandleParentRackEquipmentListChanged);
            }

            // Called directly to fill the title and redundancy selection, which the event would
            // otherwise only do after the first model change.
            HandleRackEquipmentUpdated(m_rackEquipment);
            UpdatePowerList();
        }

        /// <summary>
        /// Releases the subscriptions of the items and of the form, so model events no longer reach
        /// a closed form.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);

            foreach (PowerSelectionListItem item in c_listPower.Items)
            {
                item.Dispose();
            }
            if (m_rackEquipmentUpdatedConnection != null)
                m_rackEquipmentUpdatedConnection.Dispose();
            if (m_rackEquipmentAddedToFloorEquipmentConnection != null)
                m_rackEquipmentAddedToFloorEquipmentConnection.Dispose();
            if (m_rackEquipmentRemovedFromFloorEquipmentConnection != null)
                m_rackEquipmentRemovedFromFloorEquipmentConnection.Dispose();
            if (m_rackEquipmentAddedToRoomConnection != null)
                m_rackEquipmentAddedToRoomConnection.Dispose();
            if (m_rackEquipmentConnectedToPowerCableConnection != null)
                m_rackEquipmentConnectedToPowerCableConnection.Dispose();
            if (m_rackEquipmentDisconnectedFromPowerCableConnection != null)
                m_rackEquipmentDisconnectedFromPowerCableConnection.Dispose();
            if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null)
                m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose();
            if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null)
                m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose();
        }

        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Runs on every update of the equipment, so it also overwrites an unsaved redundancy
        /// choice in the box with the model's value.
        /// </summary>
        private void HandleRackEquipmentUpdated(Equipment rackEquipment)
        {
            this.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrPowerFormat, m_rackEquipment.DisplayName);
            c_boxPowerRedundancy.SelectedItem = PowerRedundancyMenuItem.GetInstance(m_rackEquipment.PowerRedundancy);
        }

        /// <summary>
        /// The equipment moved under another floor equipment. The listening moves to the new
        /// parent's rack-equipment list, and the rows are rebuilt against its distributors.
        /// </summary>
        private void HandleEquipmentAddedToRack(FloorEquipment floorEquipment)
        {
            if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null)
                m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose();
            if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null)
                m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose();

            m_parentFloorEquipment = floorEquipment;
            if (m_parentFloorEquipment != null)
            {
                m_rackEquipmentAddedToParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentAdded.Connect(HandleParentRackEquipmentListChanged);
                m_rackEquipmentRemovedFromParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentRemoved.Connect(HandleParentRackEquipmentListChanged);
            }

            UpdatePowerList();
        }

        /// <summary>
        /// With the parent cleared, the rebuilt list holds only the equipment's cables, each shown
        /// as an unknown row.
        /// </summary>
        private void HandleEquipmentRemovedFromRack(FloorEquipment floorEquipment)
        {
            if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null)
                m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose();
            if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null)
                m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose();

            m_parentFloorEquipment = null;

            UpdatePowerList();
        }

        /// <summary>
        /// Moving into a room leaves no parent floor equipment, so the same clearing applies as for
        /// removal.
        /// </summary>
        private void HandleEquipmentAddedToRoom(Room room)
        {
            if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null)
                m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose();
            if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null)
                m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose();

            m_parentFloorEquipment = null;

            UpdatePowerList();
        }

        private void HandleEquipmentPowerConnectionChanged(PowerCable powerCable)
        {
            UpdatePowerList();
        }

        private void HandleParentRackEquipmentListChanged(RackEquipment rackEquipment)
        {
            UpdatePowerList();
        }

        /// <summary>
        /// Rebuilds the rows from the model. Distributors come sorted by display name, and each
        /// gets the first cable whose distributor identifier matches it. Leftover cables follow as
        /// unknown rows. Example: distributors A and B, with cable c1 to B and cable c2 to X. The
        /// rows are A (not connected), B (c1's phase), then c2 in red. Equipment that is not a
        /// power consumer gets an empty list.
        /// </summary>
        private void UpdatePowerList()
        {
            using (WaitCursor cursor = new WaitCursor())
            {
                // Old items are disposed before Clear, so their update subscriptions cannot
                // trigger a rebuild later.
                foreach (PowerSelectionListItem item in c_listPower.Items)
                {
                    item.Dispose();
                }
                c_listPower.BeginUpdate();
                c_listPower.Items.Clear();

                if (m_rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer)
                {
                    // A copy, so matched cables can be removed without touching the equipment's
                    // own collection. Each cable is then used by at most one row.
                    List<PowerCable> powerCables = new List<PowerCable>(m_rackEquipment.GetPowerCables());

                    if (m_parentFloorEquipment != null)
                    {
                        IList<RackEquipment> rackEquipmentList = m_parentFloorEquipment.FindAllPowerDistributors(new RackEquipmentSortByDisplayName());
                        foreach (RackEquipment rackEquipment in rackEquipmentList)
                        {
                            bool isFound = false;
                            foreach (PowerCable c in powerCables)
                            {
                                if (rackEquipment.Identifier == c.PowerDistributorIdentifier)
                                {
                                    c_listPower.Items.Add(new PowerSelectionListItem(rackEquipment, c, UpdatePowerList));
                                    // Removing from the list being enumerated is allowed only
                                    // because the break right after ends that enumeration.
                                    powerCables.Remove(c);
                                    isFound = true;
                                    break;
                                }
                            }

                            if (!isFound)
                            {
                                c_listPower.Items.Add(new PowerSelectionListItem(rackEquipment, null, UpdatePowerList));
                            }
                        }
                    }

                    // These cables point at a distributor that is not under the current parent, or
                    // there is no parent at all.
                    foreach (PowerCable c in powerCables)
                    {
                        c_listPower.Items.Add(new PowerSelectionListItem(null, c, UpdatePowerList));
                    }
                }

                c_listPower.EndUpdate();
            }
        }

        /// <summary>
        /// Only sets the pending phase on the focused row. Nothing reaches the model until OK.
        /// </summary>
        private void SetPowerPhase(PowerPhase powerPhase)
        {
            PowerSelectionListItem item = c_listPower.FocusedItem as PowerSelectionListItem;
            if (item != null)
                item.NewPowerPhase = powerPhase;
        }

        /// <summary>
        /// "Not connected" is offered for any focused row. A phase is offered only if the row has a
        /// distributor, the equipment can connect to it, and the distributor supplies that exact
        /// phase. Disabled entries are hidden, so an unknown-cable row offers only "Not connected".
        /// </summary>
        private void c_contextPhase_Popup(object sender, EventArgs e)
        {
            PowerSelectionListItem item = c_listPower.FocusedItem as PowerSelectionListItem;
            c_mnuNotConnected.Enabled = (item != null);

            if (item != null && item.PowerDistributor != null && m_rackEquipment.CanConnect(item.PowerDistributor))
            {
                c_mnuL1.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L1);
                c_mnuL2.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L2);
                c_mnuL3.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L3);
                c_mnuL1_L2.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L1_L2);
                c_mnuL1_L3.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L1_L3);
                c_mnuL2_L3.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L2_L3);
                c_mnuL1_L2_L3.Enabled = item.PowerDistributor.PowerPhases.Contains(PowerPhase.L1_L2_L3);
            }
            else
            {
                c_mnuL1.Enabled = false;
                c_mnuL2.Enabled = false;
                c_mnuL3.Enabled = false;
                c_mnuL1_L2.Enabled = false;
                c_mnuL1_L3.Enabled = false;
                c_mnuL2_L3.Enabled = false;
                c_mnuL1_L2_L3.Enabled = false;
            }
        }

        private void c_mnuNotConnected_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.None);
        }

        private void c_mnuL1_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L1);
        }

        private void c_mnuL2_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L2);
        }

        private void c_mnuL3_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L3);
        }

        private void c_mnuL1_L2_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L1_L2);
        }

        private void c_mnuL1_L3_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L1_L3);
        }

        private void c_mnuL2_L3_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L2_L3);
        }

        private void c_mnuL1_L2_L3_Click(object sender, EventArgs e)
        {
            SetPowerPhase(PowerPhase.L1_L2_L3);
        }

        /// <summary>
        /// The redundancy change is applied first, and only if it differs from the model. Equipment
        /// types other than the two handled ones are left unchanged. Then each row whose pending
        /// phase differs is re-wired.
        /// </summary>
        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            using (WaitCursor cursor = new WaitCursor())
            {
                PowerRedundancyMenuItem powerRedundancyMenuItem = c_boxPowerRedundancy.SelectedItem as PowerRedundancyMenuItem;
                if (powerRedundancyMenuItem != null && powerRedundancyMenuItem.PowerRedundancy != m_rackEquipment.PowerRedundancy)
                {
                    if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                    {
                        m_rackEquipment.UpdateEquipment(powerRedundancyMenuItem.PowerRedundancy);
                    }
                    else if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                    {
                        m_rackEquipment.UpdateRackEquipmentContainer(powerRedundancyMenuItem.PowerRedundancy);
                    }
                }

                // Works on a snapshot of the rows. The connect/disconnect events this loop causes
                // are wired to UpdatePowerList, which clears c_listPower.Items partway through.
                List<PowerSelectionListItem> items = new List<PowerSelectionListItem>();
                foreach (PowerSelectionListItem item in c_listPower.Items)
                    items.Add(item);
                foreach (PowerSelectionListItem item in items)
                {
                    // A change of phase is done as a disconnect followed by a connect. L1 to L2
                    // disconnects the cable, then connects with L2. L1 to None only disconnects.
                    // None to L3 on a distributor without a cable only connects.
                    if (item.NewPowerPhase != item.OriginalPowerPhase)
                    {
                        if (item.PowerCable != null)
                            item.PowerCable.DisconnectPowerConnection();
                        if (item.NewPowerPhase != PowerPhase.None)
                            m_rackEquipment.ConnectPowerConnection(item.PowerDistributor, item.NewPowerPhase);
                    }
                }

                // Setting DialogResult ends the form with OK, as the last step once all changes
                // are applied.
                DialogResult = DialogResult.OK;
            }
        }
    }
}
